/*
 * Holds three values for a box of type PCHI under NETWORK_SELECTIMAGE: a UUID and a display name
 * as raw bytes, and a MAC address handled as text. The MAC is kept as bytes in the base store, and
 * NIFParseUtil converts it to and from a string on each access. The screen strings show only the
 * display name, while IsMatchBox compares all three values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DotnetEdsNIFParse;
using static DotnetEdsNIFParse.NIFParseWrap;
using static CalsaRia.Properties.Resources;

namespace CalsaRia
{
    [Serializable]
    public class PchiBox : AbsBox
    {
        protected override string boxType
        {
            get { return "PCHI"; }
        }


        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public PchiBox()
        {
            // 親クラスに対応するタグ値を設定
            this.containerId = ContainerID.NETWORK_SELECTIMAGE;

            // The default arrays are 16 and 64 bytes long. NetworkCommonUtil turns the display
            // name bytes into text when the screen string is built.
            this.Uuid = new Byte[16];
            this.Fdnm = new byte[64];
            this.Dmad = "";
        }

        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        public PchiBox(PchiBox source)
        {
            // 親クラスに対応するタグ値を設定
            this.containerId = ContainerID.NETWORK_SELECTIMAGE;

            this.Uuid = source.Uuid;
            this.Fdnm = source.Fdnm;
            this.Dmad = source.Dmad;
        }

        #region Property

        public Byte[] Uuid
        {
            get { return GetBytesData(ContainerID.NETWORK_SELECTIMAGE_UUID); }
            set { SetNewData(ContainerID.NETWORK_SELECTIMAGE_UUID, value); }
        }

        /// <summary>
        /// 表示名
        /// </summary>
        public byte[] Fdnm
        {
            get { return GetBytesData(ContainerID.NETWORK_PSWE_FRIENDLYNAME); }
            set { SetNewData(ContainerID.NETWORK_PSWE_FRIENDLYNAME, value); }

        }

        /// <summary>
        /// 最終接続 MACアドレス
        /// </summary>
        public string Dmad
        {
            get
            {
                string mac;
                // The helper's return code is ignored, so the result is whatever string it leaves
                // in its out parameter.
                NIFParseUtil.ByteToMacAddress(GetBytesData(ContainerID.NETWORK_PSWE_DEVICEMAC), out mac);
                return mac;
            }
            set
            {
                Byte[] mac;

                // Text the helper can't convert leaves the stored MAC unchanged and raises no
                // error.
                if (NIFParseUtil.MacAddressToBytes(value, out mac) == ErrorCode.ERR_SUCCESS)
                {
                    SetNewData(ContainerID.NETWORK_PSWE_DEVICEMAC, mac);
                }
            }
        }

        #endregion

        /// <summary>
        /// 画面イメージ用フォーマットを返す
        /// </summary>
        public string DescriptionTag
        {
            get
            {
                StringBuilder SB = new StringBuilder();
                List<string> TagList = new List<string>();
                TagList.Add(Box_Label_Fdnm);

                SB.Append(CommonDescriptionUtil.ConvertTagString(TagList, 1));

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
                // The byte name is converted to text before display and pairs with the single Fdnm
                // tag.
                DataList.Add(NetworkCommonUtil.ConvertFriendlyNameToStr(Fdnm));

                SB.Append(CommonDescriptionUtil.ConvertDataString(DataList));

                return SB.ToString();
            }
        }

        /// <summary>
        /// The byte arrays are compared by content through IsMatchByte, since == would compare
        /// references. The MAC is compared as its formatted string.
        /// </summary>
        public static bool IsMatchBox(PchiBox box1, PchiBox box2)
        {
            // NETWORK_SELECTIMAGE_UUID
            if (!NetworkCommonUtil.IsMatchByte(box1.Uuid, box2.Uuid))
                return false;
            // NETWORK_PSWE_FRIENDLYNAME
            if (!NetworkCommonUtil.IsMatchByte(box1.Fdnm, box2.Fdnm))
                return false;
            // NETWORK_PSWE_DEVICEMAC
            if (box1.Dmad != box2.Dmad)
                return false;

            return true;
        }

    }
}
