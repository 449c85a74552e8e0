// Stand-in for the camera SDK (simulated cameras from files), written from the app's callers:
// the set-list structures returned by EOSCamera.getBelrenoNetworkSetInfo/ActInfo/NetInfo.
namespace com.canon.eos.EDSDK
{
    /// <summary>
    /// One set slot of the camera. Table numbers are 1-based indexes into the act/net tables, 0 = unused.
    /// </summary>
    public struct EdsNetworkSetInfo
    {
        public uint isValid;
        public string setName;
        public uint actInfoNum1;
        public uint netInfoNum1;
        public uint actInfoNum2;
        public uint netInfoNum2;
    }

    /// <summary>
    /// The camera's current set number (1-based) and one entry per set slot, valid or not.
    /// </summary>
    public class EdsNetworkSetInfoArray
    {
        public uint currentNum;
        public EdsNetworkSetInfo[] arrayNetworkSetInfo = new EdsNetworkSetInfo[0];
    }

    /// <summary>
    /// One entry of the act table (ACTS communication mode) or net table (NWST interface).
    /// </summary>
    public struct EdsNetActInfo
    {
        public uint mode;
    }

    /// <summary>
    /// The act or net table: dataSetMaxNum entries.
    /// </summary>
    public class EdsNetActInfoArray
    {
        public uint dataSetMaxNum;
        public EdsNetActInfo[] arrayNetActInfo = new EdsNetActInfo[0];
    }
}
