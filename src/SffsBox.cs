/*
 * Holds SFTP settings for a box of type SFFS under NETWORK_SFTP: SSH version, user name and
 * password, each read and written through the base class's store by ContainerID. The version
 * setter accepts only the 2.0 value, so only that value can be stored through this class.
 * Description lists all three values, the tag and data strings for the screen show the user and a
 * masked password, and IsMatchBox compares the boxes field by field.
 */
using System;
using System.Collections.Generic;
using System.Text;
using static DotnetEdsNIFParse.NIFParseWrap;
using static CalsaRia.Properties.Resources;

namespace CalsaRia
{
    [Serializable]
    public class SffsBox : AbsBox
    {
        protected override string boxType
        {
            get { return "SFFS"; }
        }

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public SffsBox()
        {
            // 親クラスに対応するタグ値を設定
            this.containerId = ContainerID.NETWORK_SFTP;

            // Version 2.0 is set here because the setter drops every other version value.
            this.Sfvr = NETWORK_SFTP_SSH_VERSION_N.NETWORK_SFTP_SSH_VERSION_2_0;
            this.Sfun = "";
            this.Sfpw = "";
        }

        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        public SffsBox(SffsBox source)
        {
            // 親クラスに対応するタグ値を設定
            this.containerId = ContainerID.NETWORK_SFTP;

            // Copying the version goes through the same filter. It passes whenever the source's
            // version was set through this property.
            this.Sfvr = source.Sfvr;
            this.Sfun = source.Sfun;
            this.Sfpw = source.Sfpw;
        }

        #region Property

        public NETWORK_SFTP_SSH_VERSION_N Sfvr
        {
            get { return (NETWORK_SFTP_SSH_VERSION_N)GetUInt32Data(ContainerID.NETWORK_SFTP_SSH_VERSION); }
            set {
                // Any other value returns early and leaves the stored version as it was.
                if (value != NETWORK_SFTP_SSH_VERSION_N.NETWORK_SFTP_SSH_VERSION_2_0) {
                    return;
                }
                SetNewData(ContainerID.NETWORK_SFTP_SSH_VERSION, (UInt32)value);
            }
        }

        /// <summary>
        /// SFTP 接続先ユーザー名
        /// </summary>
        public string Sfun
        {
            get { return GetStringData(ContainerID.NETWORK_SFTP_USER_NAME); }
            set { SetNewData(ContainerID.NETWORK_SFTP_USER_NAME, value); }
        }

        /// <summary>
        /// SFTP 接続先パスワード
        /// </summary>
        public string Sfpw
        {
            get { return GetStringData(ContainerID.NETWORK_SFTP_USER_PASS); }
            set { SetNewData(ContainerID.NETWORK_SFTP_USER_PASS, value); }
        }
        #endregion

        public override string Description
        {
            get
            {
                List<(string label, string value)> labelValuePairs = new List<(string label, string value)>();

                labelValuePairs.Add(("--- SffsBox (SFTP転送設定) Description ---", null));
                labelValuePairs.Add(("SFTPバージョン", Sfvr.ToString()));
                labelValuePairs.Add(("SFTP 接続先ユーザー名", Sfun));
                labelValuePairs.Add(("SFTP 接続先パスワード", Sfpw));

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
                // Only the user and password are labelled; the SSH version doesn't appear on
                // screen.
                TagList.Add(Box_Label_Sfun);
                TagList.Add(Box_Label_Sfpw);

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
                // Values follow the tag order: user first, then password.
                DataList.Add(Sfun);
                // An empty or null password shows as an empty cell. Any other password shows as
                // the same fixed run of asterisks, so its length isn't revealed.
                string passwd = "***********";
                if (Sfpw == null || Sfpw == "")
                {
                    passwd = "";
                }
                else
                {
                    passwd = "***********";
                }

                DataList.Add(passwd);
                SB.Append(CommonDescriptionUtil.ConvertDataString(DataList));

                return SB.ToString();
            }
        }

        /// <summary>
        /// Strings are compared by value with ==. The first difference returns false, and both
        /// boxes must be non-null.
        /// </summary>
        public static bool IsMatchBox(SffsBox box1, SffsBox box2)
        {
            // NETWORK_SFTP_SSH_VERSION
            if (box1.Sfvr != box2.Sfvr)
                return false;
            // NETWORK_SFTP_USER_NAME
            if (box1.Sfun != box2.Sfun)
                return false;
            // NETWORK_SFTP_USER_PASS
            if (box1.Sfpw != box2.Sfpw)
                return false;

            return true;
        }
    }
}
