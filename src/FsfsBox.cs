/*
 * Holds FTPS transfer settings for a box of type FSFS under the NETWORK_FTP container: a
 * server-trust value and a data-encryption value. Neither property has a backing field; each reads
 * and writes the base class's data store keyed by its ContainerID, so the constructors seed that
 * store. The class also renders the settings as a text description and as matching tag and data
 * strings for the screen image, and IsMatchBox compares two boxes field by field.
 */
using System;
using System.Collections.Generic;
using System.Text;
using static DotnetEdsNIFParse.NIFParseWrap;
using static CalsaRia.Properties.Resources;

namespace CalsaRia
{
    [Serializable]
    public class FsfsBox : AbsBox
    {
        protected override string boxType
        {
            get { return "FSFS"; }
        }

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public FsfsBox()
        {
            // 親クラスに対応するタグ値を設定
            this.containerId = ContainerID.NETWORK_FTP;

            // The defaults are an untrusted server and no data-channel encryption, so a new box
            // holds a value under both keys.
            this.Fsts = NETWORK_FTPS_TRUST_N.NETWORK_FTPS_TRUST_UNTRUST;
            this.Fsdc = NETWORK_FTPS_DATA_N.NETWORK_FTPS_DATA_NOT;
        }

        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        public FsfsBox(FsfsBox source)
        {
            // 親クラスに対応するタグ値を設定
            this.containerId = ContainerID.NETWORK_FTP;

            // Reads each value through the source's getters and writes it into this box's own
            // store.
            this.Fsts = source.Fsts;
            this.Fsdc = source.Fsdc;
        }

        #region Property

        /// <summary>
        /// FTPSサーバ信頼情報
        /// </summary>
        public NETWORK_FTPS_TRUST_N Fsts
        {
            // The stored unsigned value is cast straight back to the enum; no range check is made
            // here.
            get { return (NETWORK_FTPS_TRUST_N)GetUInt32Data(ContainerID.NETWORK_FTPS_TRUST); }
            set { SetNewData(ContainerID.NETWORK_FTPS_TRUST, (UInt32)value); }
        }

        /// <summary>
        /// FTPSデータ通信暗号化有無
        /// </summary>
        public NETWORK_FTPS_DATA_N Fsdc
        {
            get { return (NETWORK_FTPS_DATA_N)GetUInt32Data(ContainerID.NETWORK_FTPS_DATA); }
            set { SetNewData(ContainerID.NETWORK_FTPS_DATA, (UInt32)value); }
        }
        #endregion

        public override string Description
        {
            get
            {
                List<(string label, string value)> labelValuePairs = new List<(string label, string value)>();

                labelValuePairs.Add(("--- FsfsBox (FTPS転送設定) Description ---", null));
                labelValuePairs.Add(("FTPSサーバー信頼情報", Fsts.ToString()));
                labelValuePairs.Add(("FTPSデータ通信暗号化有無", Fsdc.ToString()));

                return ToString(labelValuePairs);
            }
        }

        /// <summary>
        /// 画面イメージ用フォーマットを返す
        /// </summary>
        public string DescriptionTag
        {
            get
            {
                StringBuilder SB = new StringBuilder();
                List<string> TagList = new List<string>();
                // Only the trust setting appears on screen and the encryption setting is left out;
                // DescriptionData must list its values in the same order as these tags.
                TagList.Add(Box_Label_Fsts);

                SB.Append(CommonDescriptionUtil.ConvertTagString(TagList, 3));

                return SB.ToString();
            }
        }

        /// <summary>
        /// 画面イメージ用フォーマットを返す
        /// </summary>
        public string DescriptionData
        {
            get
            {
                StringBuilder SB = new StringBuilder();
                List<string> DataList = new List<string>();
                DataList.Add(FtpsTrust.FtpsTrustString(Fsts));
                SB.Append(CommonDescriptionUtil.ConvertDataString(DataList));

                return SB.ToString();
            }
        }

        /// <summary>
        /// Returns false at the first differing field. Both arguments must be non-null because
        /// their properties are read directly.
        /// </summary>
        public static bool IsMatchBox(FsfsBox box1, FsfsBox box2)
        {
            // NETWORK_FTPS_TRUST
            if (box1.Fsts != box2.Fsts)
                return false;
            // NETWORK_FTPS_DATA
            if (box1.Fsdc != box2.Fsdc)
                return false;

            return true;
        }
    }
}
