// Stand-in for the camera SDK (simulated cameras from files), written from the app's callers:
// the value-plus-error result of the EOSCamera get calls.
namespace com.canon.eos
{
    /// <summary>
    /// The result of an EOSCamera get call. Data is never null (empty when the call failed).
    /// </summary>
    public class EOSResult<T>
    {
        internal EOSResult(T data, EOSError error)
        {
            Data = data;
            Error = error;
        }

        public T Data { get; }

        public EOSError Error { get; }
    }
}
