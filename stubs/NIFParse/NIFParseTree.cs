// Stand-in for the native setting-file parser wrapper (DotnetEdsNIFParse), written from the app's callers:
// the in-memory container tree, the fixed schema of each container kind, the handle table and the file codec.
using System;
using System.Collections.Generic;
using System.IO;
using static DotnetEdsNIFParse.NIFParseWrap;

namespace DotnetEdsNIFParse
{
    /// <summary>One container: its kind (which selects the schema) and the values stored under its ids.</summary>
    internal sealed class NifNode
    {
        public IntPtr Handle;
        public ContainerID Kind;
        // bool, uint, ulong, byte[], string, NifNode (CONTAINER) or List<NifNode> (CONTAINER_ARRAY).
        public readonly Dictionary<ContainerID, object> Values = new Dictionary<ContainerID, object>();

        public NifNode(ContainerID kind)
        {
            Kind = kind;
        }
    }

    /// <summary>The descriptor list of each container kind, in the order the app's boxes need.</summary>
    internal static class NifSchema
    {
        // Kind of the container made by EdsCfpCreateEmptyRef(0); not a ContainerID the app uses.
        public const ContainerID RootKind = (ContainerID)0xFFFFFFFFu;

        static readonly Dictionary<ContainerID, ContainerDesc[]> kinds = new Dictionary<ContainerID, ContainerDesc[]>();

        static NifSchema()
        {
            const EdsDataType B = EdsDataType.BOOL, U = EdsDataType.UINT_32, L = EdsDataType.UINT_64;
            const EdsDataType Y = EdsDataType.BYTE_ARRAY, S = EdsDataType.STRING;
            const EdsDataType C = EdsDataType.CONTAINER, A = EdsDataType.CONTAINER_ARRAY;

            Add(RootKind, ContainerID.HEAD, C, ContainerID.DATA, C);
            Add(ContainerID.HEAD, ContainerID.CTID_WFTUTIL_FVER, S, ContainerID.CTID_WFTUTIL_OFCN, U,
                ContainerID.CTID_WFTUTIL_OFCY, Y, ContainerID.CTID_WFTUTIL_MDID, S, ContainerID.CTID_WFTUTIL_CHSM, L);
            Add(ContainerID.DATA, ContainerID.NSET, C);
            Add(ContainerID.NSET, ContainerID.CTID_WFTUTIL_SNME, S, ContainerID.CTID_WFTUTIL_SMTD, U,
                ContainerID.NWST_NUMS, U, ContainerID.NWST, A, ContainerID.ACTS_NUMS, U, ContainerID.ACTS, A);
            Add(ContainerID.NWST, ContainerID.CID_NMME, S, ContainerID.CID_NMTD, U, ContainerID.CID_V6US, B,
                ContainerID.IPV4, C, ContainerID.IPV6, C, ContainerID.WSET, C);
            Add(ContainerID.IPV4, ContainerID.CID_IPV4_IPAT, U, ContainerID.CID_IPV4_IPAD, Y, ContainerID.CID_IPV4_SBNM, Y,
                ContainerID.CID_IPV4_GWAD, Y, ContainerID.CID_IPV4_PDNS, Y, ContainerID.CID_IPV4_DNSS, U);
            Add(ContainerID.IPV6, ContainerID.ICHK, B, ContainerID.V6ad, S, ContainerID.V6pf, U,
                ContainerID.V6gw, S, ContainerID.V6PD, S, ContainerID.NDSS, U);
            Add(ContainerID.WSET, ContainerID.CID_WSET_CTYP, U, ContainerID.CID_WSET_SSID, S, ContainerID.CID_WSET_NWCH, U,
                ContainerID.CID_WSET_WNAU, U, ContainerID.WNAB, C);
            Add(ContainerID.WNAB, ContainerID.WCPT, U, ContainerID.ECRT, U, ContainerID.EREF, U, ContainerID.EWKI, S);
            Add(ContainerID.ACTS, ContainerID.ANME, S, ContainerID.MODE, U, ContainerID.BROWSER, C);
            Add(ContainerID.BROWSER);
            Add(ContainerID.ACTSAMC_FTPS, ContainerID.FTPM, U, ContainerID.FTST, C, ContainerID.FSST, C, ContainerID.SFST, C);
            Add(ContainerID.ACTSAMC_PCL, ContainerID.PCST, C);
            Add(ContainerID.ACTSAMC_SPOOL, ContainerID.SPIO, C, ContainerID.SPIS, C);
            Add(ContainerID.FTFS, ContainerID.NETWORK_FTP_SERVER_NAME, S, ContainerID.NETWORK_FTP_USER_NAME, S,
                ContainerID.NETWORK_FTP_USER_PASS, S, ContainerID.NETWORK_FTP_FOLDER_PATH, S,
                ContainerID.NETWORK_FTP_PATH_OPTION, U, ContainerID.NETWORK_FTP_MODE, U, ContainerID.NETWORK_FTP_OPTION, U,
                ContainerID.NETWORK_FTP_SERVER_PORT, U, ContainerID.NETWORK_FTP_PROXY_SERVER, U,
                ContainerID.NETWORK_FTP_PROXY_SERVER_NAME, S, ContainerID.NETWORK_FTP_PROXY_SERVER_PORT, U);
            Add(ContainerID.FSFS, ContainerID.NETWORK_FTPS_TRUST, U, ContainerID.NETWORK_FTPS_DATA, U);
            Add(ContainerID.SFFS, ContainerID.NETWORK_SFTP_SSH_VERSION, U, ContainerID.NETWORK_SFTP_USER_NAME, S,
                ContainerID.NETWORK_SFTP_USER_PASS, S);
            Add(ContainerID.PCHI, ContainerID.NETWORK_SELECTIMAGE_UUID, Y, ContainerID.NETWORK_PSWE_DEVICEMAC, Y,
                ContainerID.NETWORK_PSWE_FRIENDLYNAME, Y);
            Add(ContainerID.SMHI, ContainerID.NETWORK_MOBILE_HISTORY_UUID, Y, ContainerID.NETWORK_MOBILE_HISTORY_FRIENDLYNAME, Y,
                ContainerID.NETWORK_MOBILE_HISTORY_DEVICEMAC, Y);
            Add(ContainerID.SIMG, ContainerID.NETWORK_SHOWIMAGE, U, ContainerID.NETWORK_SHOWIMAGE_RECINDAYS, U,
                ContainerID.NETWORK_SHOWIMAGE_RATING, U, ContainerID.NETWORK_SHOWIMAGE_HORVIMAGE, U,
                ContainerID.NETWORK_SHOWIMAGE_HORVIMGMOV, U);
            Add(ContainerID.PRHI);
            Add(ContainerID.PAHI);
            Add(ContainerID.ISIF);
            Add(ContainerID.NETWORK_SETTING_AFTER_TRANS);
            Add(ContainerID.NETWORK_PSWE_TRANSMISSION);
        }

        static void Add(ContainerID kind, params object[] pairs)
        {
            var descs = new ContainerDesc[pairs.Length / 2];
            for (int i = 0; i < descs.Length; i++)
            {
                descs[i] = new ContainerDesc { id = (ContainerID)pairs[2 * i], type = (EdsDataType)pairs[2 * i + 1] };
            }
            kinds.Add(kind, descs);
        }

        public static ContainerDesc[] Of(ContainerID kind)
        {
            ContainerDesc[] descs;
            return kinds.TryGetValue(kind, out descs) ? descs : null;
        }

        /// <summary>The kinds that can fill an ACTS container's BROWSER slot.</summary>
        public static bool IsVariant(ContainerID kind)
        {
            return kind == ContainerID.BROWSER || kind == ContainerID.ACTSAMC_FTPS
                || kind == ContainerID.ACTSAMC_PCL || kind == ContainerID.ACTSAMC_SPOOL;
        }

        /// <summary>
        /// Finds the slot an id addresses in a container of the given kind. A variant sub-id (ACTSAMC_*)
        /// addresses the BROWSER slot.
        /// </summary>
        public static bool FindSlot(ContainerID kind, ContainerID id, out ContainerID slot, out EdsDataType type)
        {
            slot = id;
            type = 0;
            var descs = Of(kind);
            if (descs == null)
            {
                return false;
            }
            if (id != ContainerID.BROWSER && IsVariant(id))
            {
                slot = ContainerID.BROWSER;
            }
            foreach (var d in descs)
            {
                if (d.id == slot)
                {
                    type = d.type;
                    return true;
                }
            }
            return false;
        }

        /// <summary>Whether a container of the given kind may be stored in the slot.</summary>
        public static bool Accepts(ContainerID slot, ContainerID kind)
        {
            return slot == ContainerID.BROWSER ? IsVariant(kind) : kind == slot;
        }
    }

    /// <summary>Managed handles: non-zero keys into a table. Nothing is ever freed except by Clear.</summary>
    internal static class NifTable
    {
        public static readonly object Sync = new object();
        static readonly Dictionary<long, NifNode> nodes = new Dictionary<long, NifNode>();
        static long next = 0x1000;

        /// <summary>Call with Sync held.</summary>
        public static NifNode Create(ContainerID kind)
        {
            var node = new NifNode(kind);
            Register(node);
            return node;
        }

        /// <summary>Call with Sync held.</summary>
        public static void Register(NifNode node)
        {
            next++;
            node.Handle = new IntPtr(next);
            nodes[next] = node;
        }

        /// <summary>Call with Sync held.</summary>
        public static NifNode Get(IntPtr handle)
        {
            NifNode node;
            return nodes.TryGetValue(handle.ToInt64(), out node) ? node : null;
        }

        public static void Clear()
        {
            lock (Sync)
            {
                nodes.Clear();
            }
        }
    }

    /// <summary>
    /// File format: ASCII "NIF1", then one record for the top container. A record is id (uint32 LE),
    /// type (byte, EdsDataType), payload length (uint32 LE), payload. A container payload is its kind
    /// (uint32 LE) followed by its value records in schema order; an array payload is the element count
    /// (uint32 LE) followed by one container record per element.
    /// </summary>
    internal static class NifCodec
    {
        static readonly byte[] Magic = { (byte)'N', (byte)'I', (byte)'F', (byte)'1' };
        const int RecordHeader = 9;

        sealed class BadFile : Exception
        {
        }

        public static byte[] Write(NifNode top)
        {
            var ms = new MemoryStream();
            ms.Write(Magic, 0, Magic.Length);
            WriteRecord(ms, top.Kind, EdsDataType.CONTAINER, ContainerBody(top));
            return ms.ToArray();
        }

        static byte[] ContainerBody(NifNode node)
        {
            var ms = new MemoryStream();
            WriteUInt32(ms, (uint)node.Kind);
            foreach (var d in NifSchema.Of(node.Kind))
            {
                object v;
                if (!node.Values.TryGetValue(d.id, out v) || v == null)
                {
                    continue;
                }
                WriteRecord(ms, d.id, d.type, ValuePayload(d.id, d.type, v));
            }
            return ms.ToArray();
        }

        static byte[] ValuePayload(ContainerID id, EdsDataType type, object v)
        {
            switch (type)
            {
                case EdsDataType.BOOL:
                    return new[] { (byte)((bool)v ? 1 : 0) };
                case EdsDataType.UINT_32:
                    return LittleEndian((uint)v, 4);
                case EdsDataType.UINT_64:
                    return LittleEndian((ulong)v, 8);
                case EdsDataType.BYTE_ARRAY:
                    return (byte[])v;
                case EdsDataType.STRING:
                    {
                        // UTF-16LE code units, copied as they are, so any .NET string round-trips.
                        var s = (string)v;
                        var b = new byte[s.Length * 2];
                        for (int i = 0; i < s.Length; i++)
                        {
                            b[2 * i] = (byte)s[i];
                            b[2 * i + 1] = (byte)(s[i] >> 8);
                        }
                        return b;
                    }
                case EdsDataType.CONTAINER:
                    return ContainerBody((NifNode)v);
                default:
                    {
                        var list = (List<NifNode>)v;
                        var ms = new MemoryStream();
                        WriteUInt32(ms, (uint)list.Count);
                        foreach (var element in list)
                        {
                            WriteRecord(ms, id, EdsDataType.CONTAINER, ContainerBody(element));
                        }
                        return ms.ToArray();
                    }
            }
        }

        static byte[] LittleEndian(ulong v, int size)
        {
            var b = new byte[size];
            for (int i = 0; i < size; i++)
            {
                b[i] = (byte)(v >> (8 * i));
            }
            return b;
        }

        static void WriteUInt32(Stream s, uint v)
        {
            s.Write(LittleEndian(v, 4), 0, 4);
        }

        static void WriteRecord(Stream s, ContainerID id, EdsDataType type, byte[] payload)
        {
            WriteUInt32(s, (uint)id);
            s.WriteByte((byte)type);
            WriteUInt32(s, (uint)payload.Length);
            s.Write(payload, 0, payload.Length);
        }

        /// <summary>Returns null for anything that is not a complete, well-formed file. Nodes are not registered.</summary>
        public static NifNode Read(byte[] data)
        {
            try
            {
                if (data == null || data.Length < Magic.Length)
                {
                    return null;
                }
                for (int i = 0; i < Magic.Length; i++)
                {
                    if (data[i] != Magic[i])
                    {
                        return null;
                    }
                }
                int pos = Magic.Length;
                ContainerID id;
                EdsDataType type;
                int start, end;
                ReadRecordHeader(data, ref pos, data.Length, out id, out type, out start, out end);
                if (type != EdsDataType.CONTAINER || end != data.Length || NifSchema.Of(id) == null)
                {
                    return null;
                }
                return ReadContainer(data, start, end, id);
            }
            catch (Exception)
            {
                return null;
            }
        }

        static void Check(bool ok)
        {
            if (!ok)
            {
                throw new BadFile();
            }
        }

        static uint ReadUInt32(byte[] d, ref int pos, int end)
        {
            Check(end - pos >= 4);
            uint v = (uint)(d[pos] | d[pos + 1] << 8 | d[pos + 2] << 16 | d[pos + 3] << 24);
            pos += 4;
            return v;
        }

        static void ReadRecordHeader(byte[] d, ref int pos, int end, out ContainerID id, out EdsDataType type, out int start, out int recordEnd)
        {
            id = (ContainerID)ReadUInt32(d, ref pos, end);
            Check(end - pos >= 1);
            type = (EdsDataType)d[pos++];
            uint length = ReadUInt32(d, ref pos, end);
            Check(type >= EdsDataType.BOOL && type <= EdsDataType.CONTAINER_ARRAY);
            Check(length <= (uint)(end - pos));
            start = pos;
            recordEnd = pos + (int)length;
            pos = recordEnd;
        }

        /// <summary>Reads a container payload that must fit the given slot (or be the top container).</summary>
        static NifNode ReadContainer(byte[] d, int pos, int end, ContainerID slot)
        {
            var kind = (ContainerID)ReadUInt32(d, ref pos, end);
            Check(NifSchema.Of(kind) != null && (kind == slot || NifSchema.Accepts(slot, kind)));
            var node = new NifNode(kind);
            while (pos < end)
            {
                ContainerID id, slotId;
                EdsDataType type, schemaType;
                int start, recordEnd;
                ReadRecordHeader(d, ref pos, end, out id, out type, out start, out recordEnd);
                Check(NifSchema.FindSlot(kind, id, out slotId, out schemaType) && slotId == id && schemaType == type);
                Check(!node.Values.ContainsKey(id));
                node.Values[id] = ReadValue(d, start, recordEnd, id, type);
            }
            return node;
        }

        static object ReadValue(byte[] d, int start, int end, ContainerID id, EdsDataType type)
        {
            int length = end - start;
            switch (type)
            {
                case EdsDataType.BOOL:
                    Check(length == 1 && d[start] <= 1);
                    return d[start] == 1;
                case EdsDataType.UINT_32:
                    Check(length == 4);
                    return ReadUInt32(d, ref start, end);
                case EdsDataType.UINT_64:
                    {
                        Check(length == 8);
                        ulong low = ReadUInt32(d, ref start, end);
                        ulong high = ReadUInt32(d, ref start, end);
                        return low | high << 32;
                    }
                case EdsDataType.BYTE_ARRAY:
                    {
                        var b = new byte[length];
                        Buffer.BlockCopy(d, start, b, 0, length);
                        return b;
                    }
                case EdsDataType.STRING:
                    {
                        Check(length % 2 == 0);
                        var chars = new char[length / 2];
                        for (int i = 0; i < chars.Length; i++)
                        {
                            chars[i] = (char)(d[start + 2 * i] | d[start + 2 * i + 1] << 8);
                        }
                        return new string(chars);
                    }
                case EdsDataType.CONTAINER:
                    return ReadContainer(d, start, end, id);
                default:
                    {
                        uint count = ReadUInt32(d, ref start, end);
                        Check(count <= (uint)((end - start) / RecordHeader));
                        var list = new List<NifNode>((int)count);
                        for (uint i = 0; i < count; i++)
                        {
                            ContainerID elementId;
                            EdsDataType elementType;
                            int elementStart, elementEnd;
                            ReadRecordHeader(d, ref start, end, out elementId, out elementType, out elementStart, out elementEnd);
                            Check(elementId == id && elementType == EdsDataType.CONTAINER);
                            list.Add(ReadContainer(d, elementStart, elementEnd, id));
                        }
                        Check(start == end);
                        return list;
                    }
            }
        }

        /// <summary>Gives handles to a freshly read tree. Call with NifTable.Sync held.</summary>
        public static void RegisterTree(NifNode node)
        {
            NifTable.Register(node);
            foreach (var v in node.Values.Values)
            {
                var child = v as NifNode;
                if (child != null)
                {
                    RegisterTree(child);
                }
                var list = v as List<NifNode>;
                if (list != null)
                {
                    foreach (var element in list)
                    {
                        RegisterTree(element);
                    }
                }
            }
        }
    }
}
