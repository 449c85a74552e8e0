/*
 * Wraps the root container of a setting file: a HEAD part and a DATA part whose NSET holds the
 * NWST and ACTS lists. The public constructor builds a fresh setting with an empty NSET. Encode
 * turns the tree into file bytes through the base Serialize. Decode parses bytes through
 * NIFParseWrap and rebuilds the tree, returning null on any failure.
 */
using System;
using System.Collections.Generic;
using DotnetEdsNIFParse;
using static DotnetEdsNIFParse.NIFParseWrap;

namespace CalsaRia
{
    /// <summary>
    /// 設定ファイルのルート：HEAD と DATA（NSET を持つ）を保持し、ファイルのバイト列と相互変換する
    /// </summary>
    [Serializable]
    public class NifBox : AbsBox
    {
        protected override string boxType
        {
            get
            {
                return "NIF";
            }
        }

        /// <summary>
        /// 空の NSET を持つ新しい設定
        /// </summary>
        public NifBox()
        {
            // Empty name, the LAN method, and empty NWST and ACTS lists with their counts at 0, so
            // each count agrees with its list.
            var nset = new NsetBox();
            nset.Snme = "";
            nset.Smtd = NETWORK_AVAILABLE_TRANS_METHOD_N.NETWORK_AVAILABLE_TRANS_METHOD_LAN;
            nset.NwstBox = new List<NwstBox>();
            nset.Nwnm = 0;
            nset.ActsBox = new List<ActsBox>();
            nset.Acnm = 0;

            var data = new DataBox();
            data.Nset = nset;

            SetNewData(ContainerID.HEAD, new HeadBox());
            SetNewData(ContainerID.DATA, data);
        }

        /// <summary>
        /// Leaves both containers unset so that Decode can fill them from parsed data; the flag
        /// only separates this overload from the public constructor.
        /// </summary>
        private NifBox(bool isEmpty)
        {
        }

        public HeadBox Head
        {
            get
            {
                return (HeadBox)GetDeserializedData(ContainerID.HEAD, typeof(HeadBox));
            }
        }

        public DataBox Data
        {
            get
            {
                return (DataBox)GetDeserializedData(ContainerID.DATA, typeof(DataBox));
            }
        }

        /// <summary>
        /// 設定ファイルのバイト列を作る（失敗時は null）
        /// </summary>
        public byte[] Encode()
        {
            var result = Serialize(out byte[] buffer);
            // Any error code other than NONE gives null, so callers must check the result before
            // writing it.
            return result == ErrorCode.NONE ? buffer : null;
        }

        /// <summary>
        /// 設定ファイルのバイト列を読む（設定ファイルでなければ null）
        /// </summary>
        public static NifBox Decode(byte[] inBinary)
        {
            // Null input and a failed parse both give null.
            if (inBinary == null || NIFParseWrap.Deserialize(inBinary, out IntPtr root) != ErrorCode.NONE)
            {
                return null;
            }
            var box = new NifBox(true);
            // A parse that succeeds but lacks DATA or NSET is also rejected, so a returned box
            // always has Data.Nset.
            if (box.Deserialize(root) != ErrorCode.NONE || box.Data == null || box.Data.Nset == null)
            {
                return null;
            }
            return box;
        }
    }
}
