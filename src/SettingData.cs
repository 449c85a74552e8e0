/*
 * Pairs a setting's parsed NifBox with its file bytes and path. NifData is the editable tree,
 * while Binary holds the bytes written to disk and is refreshed only by UpdateBinary or the Binary
 * setter. XML serialization covers only Version, Path and Binary. Setting Binary re-decodes the
 * tree, so a round trip restores NifData from the bytes.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using static DotnetEdsNIFParse.NIFParseWrap;

namespace CalsaRia
{
    /// <summary>
    /// 設定データ（1 つの設定ファイル／カメラのセット）
    /// </summary>
    [Serializable]
    public class SettingData : IStoreData
    {
        public static int VERSION_SETTING_DATA = 1;

        private byte[] binary;

        /// <summary>
        /// 新規作成の設定（空の NSET）
        /// </summary>
        public SettingData()
        {
            NifData = new NifBox();
        }

        /// <summary>
        /// 設定ファイルのバイト列から作る
        /// </summary>
        public SettingData(NifBox inNifData, byte[] inBinary, string inPath)
        {
            NifData = inNifData;
            binary = inBinary;
            Path = inPath;
        }

        public int Version { get; set; } = VERSION_SETTING_DATA;

        /// <summary>
        /// 最後に読み書きしたファイルのパス
        /// </summary>
        public string Path { get; set; }

        /// <summary>
        /// 設定ファイルのバイト列（未保存の新規設定は null）
        /// </summary>
        public byte[] Binary
        {
            get { return binary; }
            set
            {
                binary = value;
                // Bytes that do not decode keep the previous tree, so NifData is not replaced by
                // null here; for example, a null value keeps the tree made by the constructor.
                NifData = NifBox.Decode(value) ?? NifData;
            }
        }

        [XmlIgnore]
        public NifBox NifData { get; private set; }

        [XmlIgnore]
        public string Name
        {
            get { return NifData.Data.Nset.Snme; }
            set { NifData.Data.Nset.Snme = value; }
        }

        [XmlIgnore]
        public string Name_ForDisp
        {
            get { return NifData.Data.Nset.Snme_ForDisp; }
        }

        /// <summary>
        /// FTP モード以外の ACTS を持つ設定か
        /// </summary>
        [XmlIgnore]
        public bool isNotFtpData
        {
            get
            {
                var acts = NifData.Data.Nset.ActsBox;
                // A null list, or one with only COM_MODE_FTS entries, gives false; a single entry
                // with another mode gives true.
                return acts != null && acts.Any(box => box.Mode != NETWORK_COMMUNICATION_MODE_N.COM_MODE_FTS);
            }
        }

        [XmlIgnore]
        public string DescriptionTag
        {
            get { return NifData.Data.DescriptionTag; }
        }

        [XmlIgnore]
        public string DescriptionData
        {
            get { return NifData.Data.DescriptionData; }
        }

        /// <summary>
        /// NSET の変更をバイト列に反映する
        /// </summary>
        public void UpdateBinary()
        {
            // Must run after editing NifData and before writing a file, since both write methods
            // use Binary.
            binary = NifData.Encode();
        }

        /// <summary>
        /// 読み込んだファイルに書き戻す
        /// </summary>
        public void ResaveFile()
        {
            // Writes the bytes as last encoded or loaded, not the current state of the tree.
            File.WriteAllBytes(Path, Binary);
        }

        /// <summary>
        /// 新しいパスに書き出す
        /// </summary>
        public void SaveToFile(string inPath)
        {
            File.WriteAllBytes(inPath, Binary);
            // Path changes only after the write returns, so a write that throws leaves the old
            // path.
            Path = inPath;
        }
    }
}
