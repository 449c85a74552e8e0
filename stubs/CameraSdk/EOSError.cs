// Stand-in for the camera SDK (simulated cameras from files), written from the app's callers:
// the error value handed back by EOSCore and EOSCamera calls.
namespace com.canon.eos
{
    /// <summary>
    /// Result code of a camera SDK call. ErrorID 0 means success.
    /// </summary>
    public class EOSError
    {
        internal const uint OK = 0x00000000;
        internal const uint ERR_INTERNAL = 0x00000002;
        internal const uint ERR_NOT_INITIALIZED = 0x00000007;
        internal const uint ERR_INVALID_PARAMETER = 0x00000060;
        internal const uint ERR_INVALID_INDEX = 0x00000062;
        internal const uint ERR_DEVICE_NOT_FOUND = 0x00000080;

        internal EOSError(uint errorId)
        {
            ErrorID = errorId;
        }

        public uint ErrorID { get; }

        public override string ToString()
        {
            return "EOSError(0x" + ErrorID.ToString("X8") + ")";
        }
    }
}
