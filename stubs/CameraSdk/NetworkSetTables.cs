// Stand-in for the camera SDK (simulated cameras from files), written from the app's callers:
// derives the set list and the act/net tables from the stored setting-file bytes with the
// setting-file parser (DotnetEdsNIFParse): root -> DATA -> NSET -> SNME, NWST[i].CID_NMTD, ACTS[i].MODE.
using System;
using System.Collections.Generic;
using com.canon.eos.EDSDK;
using DotnetEdsNIFParse;
using static DotnetEdsNIFParse.NIFParseWrap;

namespace com.canon.eos
{
    /// <summary>
    /// Set n owns slots 2n-1 and 2n of each table, so each table has 2 x SetCount slots.
    /// </summary>
    internal static class NetworkSetTables
    {
        private const int SlotsPerSet = 2;

        private class DecodedSet
        {
            public string Name = "";
            public readonly List<uint> NetModes = new List<uint>();
            public readonly List<uint> ActModes = new List<uint>();
        }

        internal static EdsNetworkSetInfoArray SetInfo(SimulatedCameraFile file)
        {
            EdsNetworkSetInfoArray info = new EdsNetworkSetInfoArray();
            info.currentNum = file.CurrentSet;
            info.arrayNetworkSetInfo = new EdsNetworkSetInfo[file.SetCount];
            for (uint n = 1; n <= file.SetCount; n++)
            {
                EdsNetworkSetInfo set = new EdsNetworkSetInfo();
                set.setName = "";
                DecodedSet decoded = Decode(file.Sets[(int)n - 1]);
                if (decoded != null)
                {
                    set.isValid = 1;
                    set.setName = decoded.Name;
                    set.netInfoNum1 = decoded.NetModes.Count >= 1 ? SlotsPerSet * n - 1 : 0;
                    set.netInfoNum2 = decoded.NetModes.Count >= 2 ? SlotsPerSet * n : 0;
                    set.actInfoNum1 = decoded.ActModes.Count >= 1 ? SlotsPerSet * n - 1 : 0;
                    set.actInfoNum2 = decoded.ActModes.Count >= 2 ? SlotsPerSet * n : 0;
                }
                info.arrayNetworkSetInfo[n - 1] = set;
            }
            return info;
        }

        internal static EdsNetActInfoArray Table(SimulatedCameraFile file, bool net)
        {
            EdsNetActInfoArray table = new EdsNetActInfoArray();
            table.dataSetMaxNum = SlotsPerSet * file.SetCount;
            table.arrayNetActInfo = new EdsNetActInfo[table.dataSetMaxNum];
            for (int n = 1; n <= file.SetCount; n++)
            {
                DecodedSet decoded = Decode(file.Sets[n - 1]);
                if (decoded == null)
                {
                    continue;
                }
                List<uint> modes = net ? decoded.NetModes : decoded.ActModes;
                for (int i = 0; i < modes.Count; i++)
                {
                    table.arrayNetActInfo[SlotsPerSet * (n - 1) + i].mode = modes[i];
                }
            }
            return table;
        }

        /// <summary>
        /// Null when the slot is empty or its bytes do not decode to DATA/NSET. At most two
        /// NWST and two ACTS entries are read (the set's two table slots).
        /// </summary>
        private static DecodedSet Decode(byte[] bytes)
        {
            if (bytes == null || bytes.Length == 0)
            {
                return null;
            }
            if (Deserialize(bytes, out IntPtr root) != ErrorCode.NONE)
            {
                return null;
            }
            if (EdsCfpGetContainer(root, ContainerID.DATA, out IntPtr data) != ErrorCode.NONE || data == IntPtr.Zero)
            {
                return null;
            }
            if (EdsCfpGetContainer(data, ContainerID.NSET, out IntPtr nset) != ErrorCode.NONE || nset == IntPtr.Zero)
            {
                return null;
            }
            DecodedSet decoded = new DecodedSet();
            if (NIFParseUtil.GetStringData(nset, ContainerID.CTID_WFTUTIL_SNME, out string name) == ErrorCode.NONE && name != null)
            {
                decoded.Name = name;
            }
            ReadModes(nset, ContainerID.NWST_NUMS, ContainerID.NWST, ContainerID.CID_NMTD, decoded.NetModes);
            ReadModes(nset, ContainerID.ACTS_NUMS, ContainerID.ACTS, ContainerID.MODE, decoded.ActModes);
            return decoded;
        }

        private static void ReadModes(IntPtr nset, ContainerID countId, ContainerID arrayId, ContainerID modeId, List<uint> modes)
        {
            if (NIFParseUtil.GetUInt32Data(nset, countId, out uint count) != ErrorCode.NONE)
            {
                return;
            }
            for (int i = 0; i < count && i < SlotsPerSet; i++)
            {
                IntPtr element = IntPtr.Zero;
                if (EdsCfpGetContainerAtIndex(nset, arrayId, i, ref element) != ErrorCode.NONE)
                {
                    break;
                }
                NIFParseUtil.GetUInt32Data(element, modeId, out uint mode);
                modes.Add(mode);
            }
        }
    }
}
