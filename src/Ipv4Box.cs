/*
 * Holds one IPv4 network configuration as typed entries in the container inherited from AbsBox.
 * Each property reads or writes its value under its own ContainerID. The configuration is rendered
 * as text in three forms: Description builds a padded label-and-value listing, while
 * DescriptionTag and DescriptionData build a matching pair of label and value sequences through
 * CommonDescriptionUtil. The addressing mode Ipat and the DNS mode Dnss decide which addresses
 * appear in each form, so stored addresses can be present but not shown. IsMatchBox compares two
 * boxes field by field.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DotnetEdsNIFParse;
using static DotnetEdsNIFParse.NIFParseWrap;

namespace CalsaRia
{
    /// <summary>
    /// Marked Serializable; NwstBox stores an instance under CID_IPV4 and reads it back through
    /// GetDeserializedData with this type.
    /// </summary>
    [Serializable]
    public class Ipv4Box : AbsBox
    {
        /// <summary>
        /// Four-letter type code supplied to AbsBox through this override.
        /// </summary>
        protected override string boxType { get => "IPV4"; }

        /// <summary>
        /// Every field gets a default: DHCP addressing and dynamic DNS. The preset addresses below
        /// are stored but only appear in the text forms once those modes are changed.
        /// </summary>
        public Ipv4Box()
        {
            this.containerId = ContainerID.CID_IPV4;

            Ipat = NETWORK_IP_ADDRESSING_N.NETWORK_IP_ADDRESSING_DHCP;
            // Each address is stored as the byte form that NetworkCommonUtil converts from dotted
            // text.
            Ipad = NetworkCommonUtil.ConvertIPv4StrToByte("192.168.0.20");
            Sbnm = NetworkCommonUtil.ConvertIPv4StrToByte("255.255.255.0");
            Gwad = NetworkCommonUtil.ConvertIPv4StrToByte("192.168.0.1");
            Dnss = NETWORK_DNS_SETTING_N.NETWORK_DNS_SETTING_DYNAMIC;
            Pdns = NetworkCommonUtil.ConvertIPv4StrToByte("8.8.8.8");
        }

        /// <summary>
        /// Reads each property of source and passes the value through this box's own setter, so the
        /// new box holds entries with the same values under the same IDs.
        /// </summary>
        public Ipv4Box(Ipv4Box source)
        {
            containerId = ContainerID.CID_IPV4;

            Ipat = source.Ipat;
            Ipad = source.Ipad;
            Sbnm = source.Sbnm;
            Gwad = source.Gwad;
            Pdns = source.Pdns;
            Dnss = source.Dnss;
        }

        /** Ipat: ツール上入力なし */
        public NETWORK_IP_ADDRESSING_N Ipat {
            get {
                // The mode is kept as a UInt32 entry and cast back to the enum on each read; the
                // setter casts the other way.
                return (NETWORK_IP_ADDRESSING_N)GetUInt32Data(ContainerID.CID_IPV4_IPAT);
            }
            set {
                SetNewData(ContainerID.CID_IPV4_IPAT, (UInt32)value);
            }
        }

        /** Ipad: ツール上入力あり */
        public byte[] Ipad
        {
            get
            {
                // Returns the bytes stored under CID_IPV4_IPAD. Sbnm, Gwad and Pdns use the same
                // GetBytesData/SetNewData pairing, each under its own ID.
                return GetBytesData(ContainerID.CID_IPV4_IPAD);
            }

            set
            {
                SetNewData(ContainerID.CID_IPV4_IPAD, value);
            }
        }

        /** Sbnm: ツール上入力あり */
        public byte[] Sbnm
        {
            get
            {
                return GetBytesData(ContainerID.CID_IPV4_SBNM);
            }

            set
            {
                SetNewData(ContainerID.CID_IPV4_SBNM, value);
            }
        }

        /** Gwad: ツール上入力あり */
        public byte[] Gwad
        {
            get
            {
                return GetBytesData(ContainerID.CID_IPV4_GWAD);
            }

            set
            {
                SetNewData(ContainerID.CID_IPV4_GWAD, value);
            }
        }

        /// <summary>
        /// Primary DNS server address. It has no label of its own in DescriptionTag and appears in
        /// DescriptionData only inside the DNS entry, in parentheses, when Dnss is static.
        /// </summary>
        public byte[] Pdns {
            get
            {
                return GetBytesData(ContainerID.CID_IPV4_PDNS);
            }

            set
            {
                SetNewData(ContainerID.CID_IPV4_PDNS, value);
            }
        }

        /** Dnss: ツール上入力あり */
        public NETWORK_DNS_SETTING_N Dnss {

            get {
                // Same UInt32 storage and cast as Ipat.
                return (NETWORK_DNS_SETTING_N)GetUInt32Data(ContainerID.CID_IPV4_DNSS);
            }

            set {
                SetNewData(ContainerID.CID_IPV4_DNSS, (UInt32)value);
            }
        }


        /// <summary>
        /// Builds one line per shown setting: the label padded to 50 characters, then ": " and the
        /// value. The IP, mask and gateway lines are added only for fixed addressing, and the
        /// primary DNS line only for static DNS.
        /// </summary>
        public override string Description
        {

            get {

                StringBuilder sb = new StringBuilder();

                string pre;

                // IDあり
                pre = "IPアドレッシング設定";
                sb.Append(pre);
                // Pads with spaces from the label's length up to 50, counting UTF-16 characters.
                // "IPアドレッシング設定" has length 11 and gets 39 spaces, so every value starts after
                // column 52; a label of 50 or more characters gets no padding.
                for (int i = pre.Length; i < 50; i++)
                {
                    sb.Append(" ");
                }
                sb.Append(": ");
                // NetworkIpSetting turns the addressing mode into its display text.
                sb.AppendLine(NetworkIpSetting.ModeString(Ipat));

                // IPアドレス、サブネットマスク、ゲートウェイ：固定時にデータを返す。
                if (Ipat == NETWORK_IP_ADDRESSING_N.NETWORK_IP_ADDRESSING_FIXED)
                {
                    // IPアドレス
                    pre = "IPアドレス";
                    sb.Append(pre);
                    for (int i = pre.Length; i < 50; i++)
                    {
                        sb.Append(" ");
                    }
                    sb.Append(": ");
                    // NIFParseUtil formats the stored address bytes as text; the mask and gateway
                    // lines below use it the same way.
                    sb.AppendLine(NIFParseUtil.V4addressString(Ipad));

                    // サブネットマスク
                    pre = "サブネットマスク";
                    sb.Append(pre);
                    for (int i = pre.Length; i < 50; i++)
                    {
                        sb.Append(" ");
                    }
                    sb.Append(": ");
                    sb.AppendLine(NIFParseUtil.V4addressString(Sbnm));

                    // ゲートウェイ
                    pre = "ゲートウェイアドレス";
                    sb.Append(pre);
                    for (int i = pre.Length; i < 50; i++)
                    {
                        sb.Append(" ");
                    }
                    sb.Append(": ");
                    sb.AppendLine(NIFParseUtil.V4addressString(Gwad));
                }

                // IDなし
                pre = "DNS設定";
                sb.Append(pre);
                for (int i = pre.Length; i < 50; i++)
                {
                    sb.Append(" ");
                }
                sb.Append(": ");
                // Printed whatever the DNS mode, unlike the address lines above it.
                sb.AppendLine(NetworkDnsSetting.ModeString(Dnss));

                // IDあり
                // DNS設定 > DNSアドレス 時にデータを返す。
                if (Dnss == NETWORK_DNS_SETTING_N.NETWORK_DNS_SETTING_STATIC)
                {

                    // プライマリDNSサーバのIPアドレス
                    pre = "プライマリDNSサーバアドレス";
                    sb.Append(pre);
                    for (int i = pre.Length; i < 50; i++)
                    {
                        sb.Append(" ");
                    }
                    sb.Append(": ");
                    sb.AppendLine(NIFParseUtil.V4addressString(Pdns));
                }


                return sb.ToString();

            }

        }

        /// <summary>
        /// Lists the labels that pair with DescriptionData: the addressing mode, then address, mask
        /// and gateway when Ipat is fixed or EX, then the DNS mode. DescriptionData adds its values
        /// under the same conditions and in the same order.
        /// </summary>
        public string DescriptionTag
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                var tags = new List<string>();

                tags.Add(Properties.Resources.Box_Label_Ipat); // IDあり

                // Unlike Description, which prints addresses only for fixed mode, both fixed and
                // EX add the address labels here.
                if( (Ipat == NETWORK_IP_ADDRESSING_N.NETWORK_IP_ADDRESSING_FIXED) 
                 || (Ipat == NETWORK_IP_ADDRESSING_N.NETWORK_IP_ADDRESSING_EX) )
                {
                    tags.Add(Properties.Resources.Box_Label_Ipad); // IDあり
                    tags.Add(Properties.Resources.Box_Label_Sbnm); // IDあり
                    tags.Add(Properties.Resources.Box_Label_Gwad); // IDあり
                }

                tags.Add(Properties.Resources.Box_Label_Dnss); // IDなし

                sb.Append(CommonDescriptionUtil.ConvertTagString(tags,3));
                return sb.ToString();

            }
        }


        /// <summary>
        /// Builds the value list in DescriptionTag's order: mode text, the three formatted
        /// addresses under the same fixed-or-EX condition, then one DNS entry.
        /// </summary>
        public string DescriptionData
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                var datas = new List<string>();

                datas.Add(NetworkIpSetting.ModeString(Ipat));

                if ((Ipat == NETWORK_IP_ADDRESSING_N.NETWORK_IP_ADDRESSING_FIXED )
                 || (Ipat == NETWORK_IP_ADDRESSING_N.NETWORK_IP_ADDRESSING_EX) )
                {
                    datas.Add(NIFParseUtil.V4addressString(Ipad));
                    datas.Add(NIFParseUtil.V4addressString(Sbnm));
                    datas.Add(NIFParseUtil.V4addressString(Gwad));
                }


                // TCP/IPボックスのみ
                StringBuilder dns = new StringBuilder();
                // The DNS mode and, when static, the primary server address are merged into a
                // single entry of the form "mode(address)", so the single DNS label in
                // DescriptionTag covers both.
                dns.Append(NetworkDnsSetting.ModeString(Dnss));

                // DNS設定 > DNSアドレス 時にデータを返す。
                if (Dnss == NETWORK_DNS_SETTING_N.NETWORK_DNS_SETTING_STATIC)
                {
                    dns.Append("(");
                    dns.Append(NIFParseUtil.V4addressString(Pdns));
                    dns.Append(")");
                }

                datas.Add(dns.ToString());

                sb.Append(CommonDescriptionUtil.ConvertDataString(datas));
                return sb.ToString();
            }
        }


        /// <summary>
        /// Returns false at the first differing field, with byte arrays compared through
        /// NetworkCommonUtil.IsMatchByte. All six stored values are checked, including addresses
        /// and Pdns that the current modes hide in the text forms, so two boxes that print the same
        /// can still differ here.
        /// </summary>
        public static bool IsMatchBox(Ipv4Box box1, Ipv4Box box2)
        {
            if(box1.Ipat != box2.Ipat)
            {
                return false;
            }

            if (!NetworkCommonUtil.IsMatchByte(box1.Ipad, box2.Ipad))
            {
                return false;
            }

            if (!NetworkCommonUtil.IsMatchByte(box1.Sbnm, box2.Sbnm))
            {
                return false;
            }

            if (!NetworkCommonUtil.IsMatchByte(box1.Gwad, box2.Gwad))
            {
                return false;
            }

            if (!NetworkCommonUtil.IsMatchByte(box1.Pdns, box2.Pdns))
            {
                return false;
            }

            if(box1.Dnss != box2.Dnss)
            {
                return false;
            }



            // Reached only when all six checks agree.
            return true;

        }

    }
}
