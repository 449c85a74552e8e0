// Stand-in for the native setting-file parser wrapper (DotnetEdsNIFParse), written from the app's callers:
// typed value access on containers, and the address helpers the boxes use.
using System;
using System.Globalization;
using System.Text;

namespace DotnetEdsNIFParse
{
    public static class NIFParseUtil
    {
        public static NIFParseWrap.ErrorCode SetBoolData(IntPtr c, NIFParseWrap.ContainerID id, bool v)
        {
            return SetValue(c, id, NIFParseWrap.EdsDataType.BOOL, v);
        }

        public static NIFParseWrap.ErrorCode SetUInt32Data(IntPtr c, NIFParseWrap.ContainerID id, uint v)
        {
            return SetValue(c, id, NIFParseWrap.EdsDataType.UINT_32, v);
        }

        public static NIFParseWrap.ErrorCode SetUInt64Data(IntPtr c, NIFParseWrap.ContainerID id, ulong v)
        {
            return SetValue(c, id, NIFParseWrap.EdsDataType.UINT_64, v);
        }

        /// <summary>null removes the value. The bytes are copied.</summary>
        public static NIFParseWrap.ErrorCode SetByteData(IntPtr c, NIFParseWrap.ContainerID id, byte[] v)
        {
            return SetValue(c, id, NIFParseWrap.EdsDataType.BYTE_ARRAY, v == null ? null : (byte[])v.Clone());
        }

        /// <summary>null removes the value.</summary>
        public static NIFParseWrap.ErrorCode SetStringData(IntPtr c, NIFParseWrap.ContainerID id, string v)
        {
            return SetValue(c, id, NIFParseWrap.EdsDataType.STRING, v);
        }

        public static NIFParseWrap.ErrorCode GetBoolData(IntPtr c, NIFParseWrap.ContainerID id, out bool v)
        {
            object o;
            var result = GetValue(c, id, NIFParseWrap.EdsDataType.BOOL, out o);
            v = o == null ? false : (bool)o;
            return result;
        }

        public static NIFParseWrap.ErrorCode GetUInt32Data(IntPtr c, NIFParseWrap.ContainerID id, out uint v)
        {
            object o;
            var result = GetValue(c, id, NIFParseWrap.EdsDataType.UINT_32, out o);
            v = o == null ? 0u : (uint)o;
            return result;
        }

        public static NIFParseWrap.ErrorCode GetUInt64Data(IntPtr c, NIFParseWrap.ContainerID id, out ulong v)
        {
            object o;
            var result = GetValue(c, id, NIFParseWrap.EdsDataType.UINT_64, out o);
            v = o == null ? 0ul : (ulong)o;
            return result;
        }

        /// <summary>Returns a copy of the stored bytes.</summary>
        public static NIFParseWrap.ErrorCode GetByteData(IntPtr c, NIFParseWrap.ContainerID id, out byte[] v)
        {
            object o;
            var result = GetValue(c, id, NIFParseWrap.EdsDataType.BYTE_ARRAY, out o);
            v = o == null ? null : (byte[])((byte[])o).Clone();
            return result;
        }

        public static NIFParseWrap.ErrorCode GetStringData(IntPtr c, NIFParseWrap.ContainerID id, out string v)
        {
            object o;
            var result = GetValue(c, id, NIFParseWrap.EdsDataType.STRING, out o);
            v = (string)o;
            return result;
        }

        static NIFParseWrap.ErrorCode FindValueSlot(NifNode node, NIFParseWrap.ContainerID id, NIFParseWrap.EdsDataType type)
        {
            if (node == null)
            {
                return NIFParseWrap.ErrorCode.ERR_INVALID_HANDLE;
            }
            NIFParseWrap.ContainerID slot;
            NIFParseWrap.EdsDataType schemaType;
            if (!NifSchema.FindSlot(node.Kind, id, out slot, out schemaType) || slot != id)
            {
                return NIFParseWrap.ErrorCode.ERR_INVALID_ID;
            }
            return schemaType == type ? NIFParseWrap.ErrorCode.NONE : NIFParseWrap.ErrorCode.ERR_TYPE_MISMATCH;
        }

        static NIFParseWrap.ErrorCode SetValue(IntPtr c, NIFParseWrap.ContainerID id, NIFParseWrap.EdsDataType type, object v)
        {
            lock (NifTable.Sync)
            {
                var node = NifTable.Get(c);
                var result = FindValueSlot(node, id, type);
                if (result == NIFParseWrap.ErrorCode.NONE)
                {
                    if (v == null)
                    {
                        node.Values.Remove(id);
                    }
                    else
                    {
                        node.Values[id] = v;
                    }
                }
                return result;
            }
        }

        /// <summary>A schema id with no stored value gives NONE and null.</summary>
        static NIFParseWrap.ErrorCode GetValue(IntPtr c, NIFParseWrap.ContainerID id, NIFParseWrap.EdsDataType type, out object v)
        {
            v = null;
            lock (NifTable.Sync)
            {
                var node = NifTable.Get(c);
                var result = FindValueSlot(node, id, type);
                if (result == NIFParseWrap.ErrorCode.NONE)
                {
                    node.Values.TryGetValue(id, out v);
                }
                return result;
            }
        }

        /// <summary>"a.b.c.d" for a 4-byte address, "" otherwise.</summary>
        public static string V4addressString(byte[] addr)
        {
            if (addr == null || addr.Length != 4)
            {
                return "";
            }
            return addr[0] + "." + addr[1] + "." + addr[2] + "." + addr[3];
        }

        /// <summary>
        /// "XX:XX:XX:XX:XX:XX" or "XX-XX-XX-XX-XX-XX" (hex, any case) to 6 bytes; "" gives 6 zero bytes.
        /// Anything else gives ERR_INVALID_DATA and null.
        /// </summary>
        public static NIFParseWrap.ErrorCode MacAddressToBytes(string mac, out byte[] bytes)
        {
            bytes = null;
            if (mac == null)
            {
                return NIFParseWrap.ErrorCode.ERR_INVALID_DATA;
            }
            if (mac.Length == 0)
            {
                bytes = new byte[6];
                return NIFParseWrap.ErrorCode.ERR_SUCCESS;
            }
            if (mac.Length != 17 || (mac[2] != ':' && mac[2] != '-'))
            {
                return NIFParseWrap.ErrorCode.ERR_INVALID_DATA;
            }
            var result = new byte[6];
            for (int i = 0; i < 6; i++)
            {
                int p = i * 3;
                if (i < 5 && mac[p + 2] != mac[2])
                {
                    return NIFParseWrap.ErrorCode.ERR_INVALID_DATA;
                }
                int high = HexValue(mac[p]);
                int low = HexValue(mac[p + 1]);
                if (high < 0 || low < 0)
                {
                    return NIFParseWrap.ErrorCode.ERR_INVALID_DATA;
                }
                result[i] = (byte)(high << 4 | low);
            }
            bytes = result;
            return NIFParseWrap.ErrorCode.ERR_SUCCESS;
        }

        static int HexValue(char ch)
        {
            if (ch >= '0' && ch <= '9')
            {
                return ch - '0';
            }
            if (ch >= 'A' && ch <= 'F')
            {
                return ch - 'A' + 10;
            }
            if (ch >= 'a' && ch <= 'f')
            {
                return ch - 'a' + 10;
            }
            return -1;
        }

        /// <summary>6 bytes to "XX:XX:XX:XX:XX:XX" (upper-case hex). null gives "" and NONE; another length gives "" and ERR_INVALID_DATA.</summary>
        public static NIFParseWrap.ErrorCode ByteToMacAddress(byte[] bytes, out string mac)
        {
            mac = "";
            if (bytes == null)
            {
                return NIFParseWrap.ErrorCode.NONE;
            }
            if (bytes.Length != 6)
            {
                return NIFParseWrap.ErrorCode.ERR_INVALID_DATA;
            }
            var sb = new StringBuilder(17);
            for (int i = 0; i < 6; i++)
            {
                if (i > 0)
                {
                    sb.Append(':');
                }
                sb.Append(bytes[i].ToString("X2", CultureInfo.InvariantCulture));
            }
            mac = sb.ToString();
            return NIFParseWrap.ErrorCode.NONE;
        }
    }
}
