// SKELETON: to be implemented
namespace CalsaRia.CameraMacAddress
{
    public class CameraMacAddressViewModel
    {
        public string getMacAddress() { return ""; }
    }
}
