// Stand-in for the camera SDK (simulated cameras from files), written from the app's callers:
// a connected camera. Every call re-reads the camera's file and writes changes back to it; when the
// file is gone the call returns a non-zero error (and empty data).
using System;
using System.Text.RegularExpressions;
using com.canon.eos.EDSDK;

namespace com.canon.eos
{
    /// <summary>
    /// A simulated camera. Set numbers are 1-based.
    /// </summary>
    public class EOSCamera
    {
        private static readonly Regex MacPattern = new Regex("^[0-9A-Fa-f]{2}(:[0-9A-Fa-f]{2}){5}$");

        private readonly string path;
        private uint modelId;
        private string macAddress = "";

        internal EOSCamera(string path, uint modelId)
        {
            this.path = path;
            this.modelId = modelId;
        }

        /// <summary>
        /// The flag last given to UILock.
        /// </summary>
        public bool IsUILocked { get; private set; }

        public uint getModelId()
        {
            SimulatedCameraFile file = SimulatedCameraFile.Load(path);
            if (file != null)
            {
                modelId = file.ModelId;
            }
            return modelId;
        }

        public void UILock(bool locked)
        {
            IsUILocked = locked;
        }

        /// <summary>
        /// Fetches the camera's MAC address; the callback runs on the calling thread before this
        /// returns. ErrorID 0 when the file has a MAC "XX:XX:XX:XX:XX:XX".
        /// </summary>
        public void requestMacAddress(uint kind, bool option, Action<EOSError> callback)
        {
            EOSError error;
            SimulatedCameraFile file = SimulatedCameraFile.Load(path);
            if (file == null)
            {
                error = new EOSError(EOSError.ERR_DEVICE_NOT_FOUND);
            }
            else if (file.MacAddress == null || !MacPattern.IsMatch(file.MacAddress))
            {
                error = new EOSError(EOSError.ERR_INTERNAL);
            }
            else
            {
                macAddress = file.MacAddress.ToUpperInvariant();
                error = new EOSError(EOSError.OK);
            }
            callback?.Invoke(error);
        }

        /// <summary>
        /// The MAC address from the last successful requestMacAddress, or "".
        /// </summary>
        public string getMacAddress()
        {
            return macAddress;
        }

        /// <summary>
        /// The current set number and one entry per set slot, derived from the stored bytes.
        /// </summary>
        public EOSResult<EdsNetworkSetInfoArray> getBelrenoNetworkSetInfo()
        {
            SimulatedCameraFile file = SimulatedCameraFile.Load(path);
            if (file == null)
            {
                return new EOSResult<EdsNetworkSetInfoArray>(new EdsNetworkSetInfoArray(), new EOSError(EOSError.ERR_DEVICE_NOT_FOUND));
            }
            return new EOSResult<EdsNetworkSetInfoArray>(NetworkSetTables.SetInfo(file), new EOSError(EOSError.OK));
        }

        /// <summary>
        /// The act table (ACTS communication modes): slots 2n-1 and 2n belong to set n.
        /// </summary>
        public EOSResult<EdsNetActInfoArray> getBelrenoActInfo()
        {
            return Table(false);
        }

        /// <summary>
        /// The net table (NWST interfaces): slots 2n-1 and 2n belong to set n.
        /// </summary>
        public EOSResult<EdsNetActInfoArray> getBelrenoNetInfo()
        {
            return Table(true);
        }

        /// <summary>
        /// The setting-file bytes stored in the set (empty when the set is empty).
        /// </summary>
        public EOSResult<byte[]> getBelrenoNetworkSetData(uint setNumber)
        {
            SimulatedCameraFile file = SimulatedCameraFile.Load(path);
            if (file == null)
            {
                return new EOSResult<byte[]>(new byte[0], new EOSError(EOSError.ERR_DEVICE_NOT_FOUND));
            }
            if (setNumber < 1 || setNumber > file.SetCount)
            {
                return new EOSResult<byte[]>(new byte[0], new EOSError(EOSError.ERR_INVALID_INDEX));
            }
            return new EOSResult<byte[]>((byte[])file.Sets[(int)setNumber - 1].Clone(), new EOSError(EOSError.OK));
        }

        /// <summary>
        /// Stores the setting-file bytes in the set and writes the camera file.
        /// </summary>
        public EOSError setBelrenoNetworkSetData(uint setNumber, byte[] data)
        {
            if (data == null || data.Length == 0)
            {
                return new EOSError(EOSError.ERR_INVALID_PARAMETER);
            }
            return StoreSet(setNumber, (byte[])data.Clone());
        }

        /// <summary>
        /// Empties the set and writes the camera file; the set then reads back as invalid.
        /// </summary>
        public EOSError deleteBelrenoNetworkSetData(uint setNumber)
        {
            return StoreSet(setNumber, new byte[0]);
        }

        private EOSError StoreSet(uint setNumber, byte[] data)
        {
            SimulatedCameraFile file = SimulatedCameraFile.Load(path);
            if (file == null)
            {
                return new EOSError(EOSError.ERR_DEVICE_NOT_FOUND);
            }
            if (setNumber < 1 || setNumber > file.SetCount)
            {
                return new EOSError(EOSError.ERR_INVALID_INDEX);
            }
            file.Sets[(int)setNumber - 1] = data;
            if (!file.Save(path))
            {
                return new EOSError(EOSError.ERR_INTERNAL);
            }
            return new EOSError(EOSError.OK);
        }

        private EOSResult<EdsNetActInfoArray> Table(bool net)
        {
            SimulatedCameraFile file = SimulatedCameraFile.Load(path);
            if (file == null)
            {
                return new EOSResult<EdsNetActInfoArray>(new EdsNetActInfoArray(), new EOSError(EOSError.ERR_DEVICE_NOT_FOUND));
            }
            return new EOSResult<EdsNetActInfoArray>(NetworkSetTables.Table(file, net), new EOSError(EOSError.OK));
        }
    }
}
