// SKELETON: to be implemented
using System.Collections.Generic;

namespace CalsaRia.CameraBelrenoDatas
{
    public class CameraBelrenoDatasViewModel
    {
        public enum BelrenoDataActionType { Read, Write, Delete }
        public CameraBelrenoDatasViewModel(int currentSetNumber, List<BelrenoCameraData> sets, BelrenoDataActionType action) { }
    }
}
