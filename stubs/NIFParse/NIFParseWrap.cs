// Stand-in for the native setting-file parser wrapper (DotnetEdsNIFParse), written from the app's callers:
// containers, descriptors, the BROWSER variant slot, container arrays, encode/decode and the store key.
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;

namespace DotnetEdsNIFParse
{
    public struct ContainerDesc
    {
        public NIFParseWrap.ContainerID id;
        public NIFParseWrap.EdsDataType type;
    }

    public static partial class NIFParseWrap
    {
        // The AES key and IV are derived from this constant, so they are the same on every call and run.
        const string AesKeySeed = "DotnetEdsNIFParse stand-in: CalsaRia setting store key, version 1";

        public static ErrorCode EdsCfpInitialize()
        {
            return ErrorCode.NONE;
        }

        /// <summary>Drops every handle. GetAESKey still works afterwards.</summary>
        public static ErrorCode EdsCfpTerminate()
        {
            NifTable.Clear();
            return ErrorCode.NONE;
        }

        /// <summary>A fixed 16-byte AES key and 16-byte IV: the two halves of SHA-256 of a constant.</summary>
        public static ErrorCode GetAESKey(out byte[] key, out byte[] iv)
        {
            byte[] hash;
            using (var sha = SHA256.Create())
            {
                hash = sha.ComputeHash(Encoding.UTF8.GetBytes(AesKeySeed));
            }
            key = new byte[16];
            iv = new byte[16];
            Buffer.BlockCopy(hash, 0, key, 0, 16);
            Buffer.BlockCopy(hash, 16, iv, 0, 16);
            return ErrorCode.NONE;
        }

        /// <summary>kind 0 creates an empty root, whose schema is {HEAD, DATA}.</summary>
        public static ErrorCode EdsCfpCreateEmptyRef(uint kind, out IntPtr outRef)
        {
            outRef = IntPtr.Zero;
            if (kind != 0)
            {
                return ErrorCode.ERR_INVALID_ID;
            }
            lock (NifTable.Sync)
            {
                outRef = NifTable.Create(NifSchema.RootKind).Handle;
            }
            return ErrorCode.NONE;
        }

        /// <summary>The number of descriptors in the schema of the container's kind, whatever is stored.</summary>
        public static ErrorCode EdsCfpGetContainerDescCount(IntPtr container, out uint count)
        {
            count = 0;
            lock (NifTable.Sync)
            {
                var node = NifTable.Get(container);
                if (node == null)
                {
                    return ErrorCode.ERR_INVALID_HANDLE;
                }
                count = (uint)NifSchema.Of(node.Kind).Length;
            }
            return ErrorCode.NONE;
        }

        /// <summary>The first count descriptors of the schema, in order. descs is never null.</summary>
        public static ErrorCode GetContainerDesc(IntPtr container, uint count, out ContainerDesc[] descs)
        {
            descs = new ContainerDesc[0];
            lock (NifTable.Sync)
            {
                var node = NifTable.Get(container);
                if (node == null)
                {
                    return ErrorCode.ERR_INVALID_HANDLE;
                }
                var schema = NifSchema.Of(node.Kind);
                if (count > schema.Length)
                {
                    return ErrorCode.ERR_INVALID_INDEX;
                }
                descs = new ContainerDesc[count];
                Array.Copy(schema, descs, (int)count);
            }
            return ErrorCode.NONE;
        }

        /// <summary>
        /// Creates a detached, empty child of kind id, which must be a container or array id of the parent.
        /// For an array id the child is one element.
        /// </summary>
        public static ErrorCode EdsCfpCreateContainer(IntPtr parent, ContainerID id, out IntPtr child)
        {
            return CreateChild(parent, id, id, out child);
        }

        /// <summary>Creates a detached, empty BROWSER variant whose schema is chosen by subId (NONE: empty schema).</summary>
        public static ErrorCode EdsCfpCreateContainerWithSubID(IntPtr parent, ContainerID id, out IntPtr child, ContainerID subId)
        {
            var kind = subId == ContainerID.NONE ? ContainerID.BROWSER : subId;
            child = IntPtr.Zero;
            if (!NifSchema.IsVariant(kind))
            {
                return ErrorCode.ERR_INVALID_ID;
            }
            return CreateChild(parent, id, kind, out child);
        }

        /// <summary>
        /// The parent's node and the schema slot of id (call under the table lock): an unknown handle, an id the
        /// parent's schema lacks, or a slot of another type than the call takes give an error.
        /// </summary>
        static ErrorCode FindSlot(IntPtr parent, ContainerID id, out NifNode node, out ContainerID slot, params EdsDataType[] types)
        {
            slot = id;
            node = NifTable.Get(parent);
            if (node == null)
            {
                return ErrorCode.ERR_INVALID_HANDLE;
            }
            EdsDataType type;
            if (!NifSchema.FindSlot(node.Kind, id, out slot, out type))
            {
                return ErrorCode.ERR_INVALID_ID;
            }
            return Array.IndexOf(types, type) >= 0 ? ErrorCode.NONE : ErrorCode.ERR_TYPE_MISMATCH;
        }

        static ErrorCode CreateChild(IntPtr parent, ContainerID id, ContainerID kind, out IntPtr child)
        {
            child = IntPtr.Zero;
            lock (NifTable.Sync)
            {
                NifNode node;
                ContainerID slot;
                var result = FindSlot(parent, id, out node, out slot, EdsDataType.CONTAINER, EdsDataType.CONTAINER_ARRAY);
                if (result != ErrorCode.NONE)
                {
                    return result;
                }
                if (!NifSchema.Accepts(slot, kind))
                {
                    return ErrorCode.ERR_INVALID_ID;
                }
                child = NifTable.Create(kind).Handle;
            }
            return ErrorCode.NONE;
        }

        /// <summary>
        /// Attaches or replaces the child under id. A sub-id (ACTSAMC_*) fills the BROWSER slot with a
        /// variant of that sub-id; BROWSER itself takes any variant.
        /// </summary>
        public static ErrorCode EdsCfpSetContainer(IntPtr parent, ContainerID id, IntPtr child)
        {
            lock (NifTable.Sync)
            {
                var childNode = NifTable.Get(child);
                if (childNode == null)
                {
                    return ErrorCode.ERR_INVALID_HANDLE;
                }
                NifNode node;
                ContainerID slot;
                var result = FindSlot(parent, id, out node, out slot, EdsDataType.CONTAINER);
                if (result != ErrorCode.NONE)
                {
                    return result;
                }
                bool fits = slot == id ? NifSchema.Accepts(slot, childNode.Kind) : childNode.Kind == id;
                if (!fits)
                {
                    return ErrorCode.ERR_INVALID_ID;
                }
                node.Values[slot] = childNode;
            }
            return ErrorCode.NONE;
        }

        /// <summary>Puts the element at index of array id, replacing it; the array grows with empty elements as needed.</summary>
        public static ErrorCode EdsCfpSetContainerAtIndex(IntPtr parent, ContainerID id, int index, IntPtr child)
        {
            lock (NifTable.Sync)
            {
                var childNode = NifTable.Get(child);
                if (childNode == null)
                {
                    return ErrorCode.ERR_INVALID_HANDLE;
                }
                NifNode node;
                ContainerID slot;
                var result = FindSlot(parent, id, out node, out slot, EdsDataType.CONTAINER_ARRAY);
                if (result != ErrorCode.NONE)
                {
                    return result;
                }
                if (childNode.Kind != id)
                {
                    return ErrorCode.ERR_INVALID_ID;
                }
                if (index < 0)
                {
                    return ErrorCode.ERR_INVALID_INDEX;
                }
                object v;
                List<NifNode> list;
                if (node.Values.TryGetValue(id, out v))
                {
                    list = (List<NifNode>)v;
                }
                else
                {
                    list = new List<NifNode>();
                    node.Values[id] = list;
                }
                while (list.Count <= index)
                {
                    list.Add(list.Count == index ? childNode : NifTable.Create(id));
                }
                list[index] = childNode;
            }
            return ErrorCode.NONE;
        }

        /// <summary>
        /// The child stored under id; NONE with IntPtr.Zero when none is stored. BROWSER returns whichever
        /// variant is attached; a sub-id returns the variant only if it is of that sub-id.
        /// </summary>
        public static ErrorCode EdsCfpGetContainer(IntPtr parent, ContainerID id, out IntPtr child)
        {
            child = IntPtr.Zero;
            lock (NifTable.Sync)
            {
                NifNode node;
                ContainerID slot;
                var result = FindSlot(parent, id, out node, out slot, EdsDataType.CONTAINER);
                if (result != ErrorCode.NONE)
                {
                    return result;
                }
                object v;
                if (node.Values.TryGetValue(slot, out v))
                {
                    var childNode = (NifNode)v;
                    if (slot == id || childNode.Kind == id)
                    {
                        child = childNode.Handle;
                    }
                }
            }
            return ErrorCode.NONE;
        }

        /// <summary>Element index of array id. child is left as it was on failure; out of range is ERR_INVALID_INDEX.</summary>
        public static ErrorCode EdsCfpGetContainerAtIndex(IntPtr parent, ContainerID id, int index, ref IntPtr child)
        {
            lock (NifTable.Sync)
            {
                NifNode node;
                ContainerID slot;
                var result = FindSlot(parent, id, out node, out slot, EdsDataType.CONTAINER_ARRAY);
                if (result != ErrorCode.NONE)
                {
                    return result;
                }
                object v;
                var list = node.Values.TryGetValue(id, out v) ? (List<NifNode>)v : null;
                if (list == null || index < 0 || index >= list.Count)
                {
                    return ErrorCode.ERR_INVALID_INDEX;
                }
                child = list[index].Handle;
            }
            return ErrorCode.NONE;
        }

        /// <summary>Assigns buffer a new array holding the whole tree under root (left as it was on failure).</summary>
        public static ErrorCode Serialize(IntPtr root, ref byte[] buffer)
        {
            lock (NifTable.Sync)
            {
                var node = NifTable.Get(root);
                if (node == null)
                {
                    return ErrorCode.ERR_INVALID_HANDLE;
                }
                buffer = NifCodec.Write(node);
            }
            return ErrorCode.NONE;
        }

        /// <summary>Parses setting-file bytes into a new root container.</summary>
        public static ErrorCode Deserialize(byte[] data, out IntPtr root)
        {
            root = IntPtr.Zero;
            var node = NifCodec.Read(data);
            if (node == null)
            {
                return ErrorCode.ERR_INVALID_DATA;
            }
            lock (NifTable.Sync)
            {
                NifCodec.RegisterTree(node);
                root = node.Handle;
            }
            return ErrorCode.NONE;
        }
    }
}
