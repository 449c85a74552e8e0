/*
 * Holds three values for a box of type SMHI under NETWORK_MOBILE_HISTORY: a UUID and a display
 * name as raw bytes, and a MAC address handled as text but stored as bytes through NIFParseUtil.
 * It follows the same pattern as PchiBox, but both the name and the MAC appear on screen.
 * IsMatchBox compares all three values.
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
    public class SmhiBox : AbsBox
    {
        protected override string boxType
        {
            get { return "SMHI"; }
        }


        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public SmhiBox()
        {
            // 親クラスに対応するタグ値を設定
            this.containerId = ContainerID.NETWORK_MOBILE_HISTORY;
        }

		/// <summary>
		/// コピーコンストラクタ
		/// </summary>
		public SmhiBox(SmhiBox source)
		{
			// 親クラスに対応するタグ値を設定
			this.containerId = ContainerID.NETWORK_MOBILE_HISTORY;

			// The default constructor seeds no values, but the copy sets all three through the
			// setters, so the MAC passes back through text conversion.
			this.Suid = source.Suid;
			this.Sfnm = source.Sfnm;
			this.Sdma = source.Sdma;
		}

		#region Property

		public Byte[] Suid
        {
            get { return GetBytesData(ContainerID.NETWORK_MOBILE_HISTORY_UUID); }
            set { SetNewData(ContainerID.NETWORK_MOBILE_HISTORY_UUID, value); }
        }

        /// <summary>
        /// 表示名
        /// </summary>
        public byte[] Sfnm
        {
            get { return GetBytesData(ContainerID.NETWORK_MOBILE_HISTORY_FRIENDLYNAME); }
            set { SetNewData(ContainerID.NETWORK_MOBILE_HISTORY_FRIENDLYNAME, value); }

        }

        /// <summary>
        /// 最終接続 MACアドレス
        /// </summary>
        public string Sdma
        {
            get
            {
                string mac;
                // The helper's return code is ignored, and the getter returns whatever string the
                // helper writes to mac.
                NIFParseUtil.ByteToMacAddress(GetBytesData(ContainerID.NETWORK_MOBILE_HISTORY_DEVICEMAC), out mac);
                return mac;
            }
            set
            {
                Byte[] mac;

                // A string the helper fails to convert is dropped without an error, and the
                // previous MAC stays stored.
                if (NIFParseUtil.MacAddressToBytes(value, out mac) == ErrorCode.ERR_SUCCESS)
                {
                    SetNewData(ContainerID.NETWORK_MOBILE_HISTORY_DEVICEMAC, mac);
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
                // The labels come in the order name, then MAC, and DescriptionData must add its
                // values in this same order.
                TagList.Add(Box_Label_Sfnm);
                TagList.Add(Box_Label_Sdma);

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
                // NetworkCommonUtil turns the byte name into text; the MAC is already a formatted
                // string.
                DataList.Add(NetworkCommonUtil.ConvertFriendlyNameToStr(Sfnm));
                DataList.Add(Sdma);

                SB.Append(CommonDescriptionUtil.ConvertDataString(DataList));

                return SB.ToString();
            }
        }

        /// <summary>
        /// The UUID and name are compared by content through IsMatchByte and the MAC as text; the
        /// first mismatch returns false.
        /// </summary>
        public static bool IsMatchBox(SmhiBox box1, SmhiBox box2)
        {
            // NETWORK_MOBILE_HISTORY_UUID
            if (!NetworkCommonUtil.IsMatchByte(box1.Suid, box2.Suid))
                return false;
            // NETWORK_MOBILE_HISTORY_FRIENDLYNAME
            if (!NetworkCommonUtil.IsMatchByte(box1.Sfnm, box2.Sfnm))
                return false;
            // NETWORK_MOBILE_HISTORY_DEVICEMAC
            if (box1.Sdma != box2.Sdma)
                return false;
            return true;
        }

    }
}
