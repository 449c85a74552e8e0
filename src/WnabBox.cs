/*
 * Holds wireless encryption settings: encryption type, WEP key number, key character format and
 * the key itself, each read and written through the inherited accessors under a container ID. The
 * tag and data builders take the authentication mode as an argument, because whether the key row
 * applies depends on it as well as on the encryption type. Description lists every value, while
 * GetDescriptionData replaces the key with a mask. IsMatchBox compares all four stored values.
 */
using DotnetEdsNIFParse;

namespace CalsaRia
{
    [System.Serializable]
    public class WnabBox : AbsBox
    {
        protected override string boxType
        {
            get { return "WNAB"; }
        }

        // constructor
        public WnabBox()
        {
            // Defaults are CKIP encryption, key number 1, ASCII key format and an empty key. The
            // container ID is WNAW, while boxType reports WNAB.
            this.containerId = NIFParseWrap.ContainerID.WNAW;
            Crtp = NIFParseWrap.NETWORK_ENCRYPTION_N.ENCRYPTION_CKIP;
            Ewki = 1;
            Ekct = NIFParseWrap.NETWORK_KEY_CHAR_TYPE_N.KEY_CHAR_TYPE_ASCII;
            Ekey = "";
        }
        public WnabBox(WnabBox source)
        {
            this.containerId = NIFParseWrap.ContainerID.WNAW;
            Crtp = source.Crtp;
            Ewki = source.Ewki;
            Ekct = source.Ekct;
            Ekey = source.Ekey;
        }

        // properties
        public NIFParseWrap.NETWORK_ENCRYPTION_N Crtp
        {
            get
            {
                return (NIFParseWrap.NETWORK_ENCRYPTION_N)GetUInt32Data(NIFParseWrap.ContainerID.WCPT);
            }
            set
            {
                SetNewData(NIFParseWrap.ContainerID.WCPT, (uint)value);
            }
        }
        public uint Ewki
        {
            get
            {
                // The key number is stored under ECRT and the key under EWKI; these IDs do not
                // follow the property names.
                return GetUInt32Data(NIFParseWrap.ContainerID.ECRT);
            }
            set
            {
                SetNewData(NIFParseWrap.ContainerID.ECRT, value);
            }
        }
        public NIFParseWrap.NETWORK_KEY_CHAR_TYPE_N Ekct
        {
            get
            {
                return (NIFParseWrap.NETWORK_KEY_CHAR_TYPE_N)GetUInt32Data(NIFParseWrap.ContainerID.EREF);
            }
            set
            {
                SetNewData(NIFParseWrap.ContainerID.EREF, (uint)value);
            }
        }
        public string Ekey
        {
            get
            {
                return GetStringData(NIFParseWrap.ContainerID.EWKI);
            }
            set
            {
                SetNewData(NIFParseWrap.ContainerID.EWKI, value);
            }
        }

        public override string Description
        {
            get
            {
                var list = new System.Collections.Generic.List<(string, string)>();

                //----- WnauContainer Description -----
                list.Add(("--- WnauContainer Description ---", null));
                list.Add(("BoxType", boxType));
                list.Add(("暗号種別", NetworkEncryption.ModeString(this.Crtp)));
                list.Add(("WEP Key 番号", this.Ewki.ToString()));
                list.Add(("暗号化キー書式", NetworkKeyFormat.ModeString(this.Ekct)));
                // Unlike GetDescriptionData, this lists the key as stored. It is also the only
                // output that includes Ekct.
                list.Add(("暗号化キー", Ekey));

                return ToString(list);
            }
        }

        // method
        public string GetDescriptionTag(NIFParseWrap.NETWORK_AUTHENTICATION_N inWnau)
        {
            var data = new System.Text.StringBuilder();
            var list = new System.Collections.Generic.List<string>();
            //----- 各項目の設定情報 -----
            // 暗号種別
            list.Add(Properties.Resources.Box_Label_Crtp);
            // The key number row appears only for WEP.
            if (this.Crtp == NIFParseWrap.NETWORK_ENCRYPTION_N.ENCRYPTION_WEP)
            {
                // WEP Key 番号
                list.Add(Properties.Resources.Box_Label_Ewki);
            }

            // The key row is added unless encryption is NONE or AUTO, or authentication is
            // EAP_FAST. GetDescriptionData uses the same test, so labels and values stay aligned.
            // For example, WEP with a non-EAP_FAST mode gives three labels.
            if (Crtp != NIFParseWrap.NETWORK_ENCRYPTION_N.ENCRYPTION_NONE &&
                Crtp != NIFParseWrap.NETWORK_ENCRYPTION_N.ENCRYPTION_AUTO &&
                inWnau != NIFParseWrap.NETWORK_AUTHENTICATION_N.AUTHMODE_EAP_FAST)
            {
                // 暗号化キー
                list.Add(Properties.Resources.Box_Label_Ekey);
            }
            data.Append(CommonDescriptionUtil.ConvertTagString(list, 3));

            return data.ToString();
        }

        public string GetDescriptionData(NIFParseWrap.NETWORK_AUTHENTICATION_N inWnau)
        {
            var data = new System.Text.StringBuilder();
            var list = new System.Collections.Generic.List<string>();

            //----- 各項目の設定情報 -----
            // 暗号種別
            list.Add(NetworkEncryption.ModeString(Crtp));
            if (this.Crtp == NIFParseWrap.NETWORK_ENCRYPTION_N.ENCRYPTION_WEP)
            {
                // WEP Key 番号
                list.Add(Ewki.ToString());
            }

            if (Crtp != NIFParseWrap.NETWORK_ENCRYPTION_N.ENCRYPTION_NONE &&
                Crtp != NIFParseWrap.NETWORK_ENCRYPTION_N.ENCRYPTION_AUTO &&
                inWnau != NIFParseWrap.NETWORK_AUTHENTICATION_N.AUTHMODE_EAP_FAST)
            {
                // The mask has a fixed length whatever the key length. A null or empty key shows
                // as empty, so the output only tells whether a key is set.
                var maskedKey = "***********";
                if (Ekey == null || Ekey == "")
                {
                    maskedKey = "";
                }
                // 暗号化キー
                list.Add(maskedKey);
            }
            data.Append(CommonDescriptionUtil.ConvertDataString(list));

            return data.ToString();
        }

        public static bool IsMatchBox(WnabBox box1, WnabBox box2)
        {
            // 暗号種別
            if (box1.Crtp != box2.Crtp)
            {
                return false;
            }

            // WEP Key 番号
            if (box1.Ewki != box2.Ewki)
            {
                return false;
            }
            // 暗号化キー書式
            if (box1.Ekct != box2.Ekct)
            {
                return false;
            }
            // 暗号化キー
            if (box1.Ekey != box2.Ekey)
            {
                return false;
            }

            return true;
        }
    }
}
