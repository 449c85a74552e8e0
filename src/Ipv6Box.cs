/*
 * Holds one IPv6 interface configuration: manual or automatic addressing, address, prefix length,
 * gateway, DNS setting mode and primary DNS address. Every property reads and writes through the
 * inherited accessors under its own container ID; no instance fields are declared here.
 * Description renders a fixed-width text listing. DescriptionTag and DescriptionData build
 * parallel label and value lists, which include the manual-only rows and the DNS address only when
 * they apply. IsMatchBox compares all six stored values.
 */
using DotnetEdsNIFParse;

namespace CalsaRia
{
    [System.Serializable]
    public class Ipv6Box : AbsBox
    {
        /// <summary>
        /// 39 is the length of a fully written IPv6 address: eight groups of four hex digits plus
        /// seven colons (8*4 + 7).
        /// </summary>
        private static readonly int IPv6_ADR_MAX_LENGTH = 39;

        protected override string boxType
        {
            get { return "IPV6"; }
        }

        // constructor
        public Ipv6Box()
        {
            // New boxes start in automatic mode, with empty address strings, prefix length 1 and
            // the default DNS setting.
            this.containerId = NIFParseWrap.ContainerID.IPV6;
            Ivms = false;
            V6ad = "";
            V6pf = 1;
            V6gw = "";
            V6pd = "";
            _6dss = NIFParseWrap.NETWORK_DNS_SETTING_N.NSETING_DEFAULT;
        }
        public Ipv6Box(Ipv6Box source)
        {
            this.containerId = NIFParseWrap.ContainerID.IPV6;
            // Values are copied through the setters, so the length checks run again on the copied
            // strings.
            Ivms = source.Ivms;
            V6ad = source.V6ad;
            V6pf = source.V6pf;
            V6gw = source.V6gw;
            V6pd = source.V6pd;
            _6dss = source._6dss;
        }

        // properties
        public bool Ivms
        {
            get
            {
                return GetBoolData(NIFParseWrap.ContainerID.ICHK);
            }
            set
            {
                SetNewData(NIFParseWrap.ContainerID.ICHK, value);
            }
        }
        public string V6ad
        {
            get
            {
                return GetStringData(NIFParseWrap.ContainerID.V6ad);
            }
            set
            {
                // A longer string is rejected and the old value kept, with only a console line
                // reporting it. A null value throws at .Length.
                if (value.Length <= IPv6_ADR_MAX_LENGTH)
                {
                    SetNewData(NIFParseWrap.ContainerID.V6ad, value);
                }
                else
                {
                    System.Console.WriteLine("Error: V6ad is over size");
                }
            }
        }
        public uint V6pf
        {
            get
            {
                return GetUInt32Data(NIFParseWrap.ContainerID.V6pf);
            }
            set
            {
                SetNewData(NIFParseWrap.ContainerID.V6pf, value);
            }
        }
        public string V6gw
        {
            get
            {
                return GetStringData(NIFParseWrap.ContainerID.V6gw);
            }
            set
            {
                // Same 39-character rule as V6ad.
                if (value.Length <= IPv6_ADR_MAX_LENGTH)
                {
                    SetNewData(NIFParseWrap.ContainerID.V6gw, value);
                }
                else
                {
                    System.Console.WriteLine("Error: V6gw is over size");
                }
            }
        }
        public string V6pd
        {
            get
            {
                return GetStringData(NIFParseWrap.ContainerID.V6PD);
            }
            set
            {
                // Same 39-character rule as V6ad.
                if (value.Length <= IPv6_ADR_MAX_LENGTH)
                {
                    SetNewData(NIFParseWrap.ContainerID.V6PD, value);
                }
                else
                {
                    System.Console.WriteLine("Error: V6pd is over size");
                }
            }
        }
        public NIFParseWrap.NETWORK_DNS_SETTING_N _6dss
        {
            get
            {
                return (NIFParseWrap.NETWORK_DNS_SETTING_N)GetUInt32Data(NIFParseWrap.ContainerID.NDSS);
            }
            // Setting NSETING_ORDER here is what makes V6pd appear in the descriptions.
            set
            {
                SetNewData(NIFParseWrap.ContainerID.NDSS, (uint)value);
            }
        }

        public override string Description
        {
            get
            {
                var sb = new System.Text.StringBuilder();
                var tag = "IPv6手動設定有効/無効";
                sb.Append(tag);
                // Pads each label with spaces up to 50 characters before the colon. For example,
                // the 8-character label IPv6アドレス gets 42 spaces, and a label of 50 or more gets
                // none. Padding counts UTF-16 characters, not display width.
                for (int i = tag.Length; i < 50; i++) { sb.Append(" "); }
                sb.Append(": ");
                if (Ivms == true)
                {
                    sb.AppendLine("手動設定");
                }
                else
                {
                    sb.AppendLine("自動取得");
                }
                // The address, prefix and gateway rows appear only in manual mode.
                if (Ivms == true)
                {
                    //[IPv6アドレス]
                    tag = "IPv6アドレス";
                    sb.Append(tag);
                    for (int i = tag.Length; i < 50; i++) { sb.Append(" "); }
                    sb.Append(": ");
                    sb.AppendLine(this.V6ad);
                    //[IPアドレスプレフィックス]
                    var prefixLength = GetUInt32Data(NIFParseWrap.ContainerID.V6pf);
                    tag = "IPアドレスプレフィックス";
                    sb.Append(tag);
                    for (int i = tag.Length; i < 50; i++) { sb.Append(" "); }
                    sb.Append(": ");
                    sb.AppendLine(prefixLength.ToString());
                    //[IPv6ゲートウェイアドレス]
                    tag = "IPv6ゲートウェイアドレス";
                    sb.Append(tag);
                    for (int i = tag.Length; i < 50; i++) { sb.Append(" "); }
                    sb.Append(": ");
                    sb.AppendLine(this.V6gw);
                }
                //[Pv6 DNS設定]
                var dnsSetting = (NIFParseWrap.NETWORK_DNS_SETTING_N)GetUInt32Data(NIFParseWrap.ContainerID.NDSS);
                tag = "Pv6 DNS設定";
                sb.Append(tag);
                for (int i = tag.Length; i < 50; i++) { sb.Append(" "); }
                sb.Append(": ");
                sb.AppendLine(NetworkDnsSetting.ModeString(dnsSetting));
                // The primary DNS row appears only for NSETING_ORDER.
                if (dnsSetting == NIFParseWrap.NETWORK_DNS_SETTING_N.NSETING_ORDER)
                {
                    //[IPv6プライマリDNSサーバアドレス]
                    tag = "IPv6プライマリDNSサーバアドレス";
                    sb.Append(tag);
                    for (int i = tag.Length; i < 50; i++) { sb.Append(" "); }
                    sb.Append(": ");
                    sb.AppendLine(V6pd);
                }
                return sb.ToString();
            }
        }

        public string DescriptionTag
        {
            get
            {
                var data = new System.Text.StringBuilder();
                var list = new System.Collections.Generic.List<string>();
                //----- 各項目の設定情報 -----
                list.Add(Properties.Resources.Box_Label_Ivms);
                if (Ivms == true)
                {
                    // IPv6アドレス
                    list.Add(Properties.Resources.Box_Label_V6ad);
                    // IPアドレスプレフィックス
                    list.Add(Properties.Resources.Box_Label_V6pf);
                    // IPv6ゲートウェイアドレス
                    list.Add(Properties.Resources.Box_Label_V6gw);
                }
                list.Add(Properties.Resources.Box_Label_6dss);
                // Label order must match the value order DescriptionData builds: the manual flag,
                // the three manual rows when manual, then one DNS entry.
                data.Append(CommonDescriptionUtil.ConvertTagString(list, 3));

                return data.ToString();
            }
        }

        public string DescriptionData
        {
            get
            {
                var data = new System.Text.StringBuilder();
                var list = new System.Collections.Generic.List<string>();

                //----- 各項目の設定情報 -----
                // 手動設定有効/無効
                if (Ivms == true)
                {
                    list.Add(Properties.Resources.COMMON_Picker_Choise_Manual);
                }
                else
                {
                    list.Add(Properties.Resources.COMMON_Picker_Choise_Auto);
                }

                // IPv6情報
                if (Ivms == true)
                {
                    // IPv6アドレス
                    list.Add(V6ad);
                    // IPアドレスプレフィックス
                    list.Add(V6pf.ToString());
                    // IPv6ゲートウェイアドレス
                    list.Add(V6gw);
                }

                // IPv6 DNS設定
                System.Text.StringBuilder dns = new System.Text.StringBuilder();
                // The DNS mode and address are merged into one value so that it pairs with the
                // single Box_Label_6dss tag. For example, ordered mode with V6pd 2001:db8::1 gives
                // the mode text followed by (2001:db8::1).
                dns.Append(NetworkDnsSetting.ModeString(_6dss));
                if (_6dss == NIFParseWrap.NETWORK_DNS_SETTING_N.NSETING_ORDER)
                {
                    dns.Append("(");
                    dns.Append(V6pd);
                    dns.Append(")");
                }
                list.Add(dns.ToString());
                data.Append(CommonDescriptionUtil.ConvertDataString(list));

                return data.ToString();
            }
        }

        // method
        public static bool IsMatchBox(Ipv6Box box1, Ipv6Box box2)
        {
            // 手動設定有効/無効
            if (box1.Ivms != box2.Ivms)
            {
                return false;
            }

            // IPv6アドレス
            if (box1.V6ad != box2.V6ad)
            {
                // The address, gateway and DNS address are compared even when manual mode or
                // ordered DNS is off. Values that no description shows can therefore still make
                // two boxes differ.
                return false;
            }
            // IPアドレスプレフィックス
            if (box1.V6pf != box2.V6pf)
            {
                return false;
            }
            // IPv6ゲートウェイアドレス
            if (box1.V6gw != box2.V6gw)
            {
                return false;
            }

            // IPv6プライマリDNSサーバアドレス
            if (box1.V6pd != box2.V6pd)
            {
                return false;
            }

            // Pv6 DNS設定
            if (box1._6dss != box2._6dss)
            {
                return false;
            }

            // Reached only when all six values are equal; the string comparisons are by value.
            return true;
        }
    }
}
