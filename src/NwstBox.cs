/*
 * Represents one named communication setting that owns three child boxes (IPv4, IPv6 and
 * wireless), stored as entries in its AbsBox container alongside the name, interface type and IPv6
 * flag. The constructors create or copy those children and store them with SetNewData; the Ipv4,
 * Ipv6 and Wset properties read them back through GetDeserializedData on every access. The text
 * properties walk down this tree. Description gathers each child's Description, while the Tag and
 * Data properties append the children's matching label and value text, including IPv6 only when
 * V6us is set and wireless only for the WIFI or PWIFI interfaces. IsMatchBox compares two settings
 * by their DescriptionData text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DotnetEdsNIFParse;
using static DotnetEdsNIFParse.NIFParseWrap;

namespace CalsaRia
{
    /// <summary>
    /// Version and Id are plain fields kept outside the container, unlike the other settings.
    /// </summary>
    [Serializable]
    public class NwstBox : AbsBox
    {
        protected override string boxType { get => "NWST"; }

        /// <summary>
        /// Public, static and writable; each new box takes whatever value it holds at creation,
        /// through the initializer of the version field.
        /// </summary>
        public static int VERSION_NWSTBOX = 1;

        /** Nwstバージョン:ツールの入力フォームには表示されない */
        private int version = VERSION_NWSTBOX;
        public int Version { get => version; set => version = value; }

        /// <summary>
        /// Every new box gets a fresh Guid, but the copy constructor replaces it with the source's
        /// Id, so a copy and its source share one Id.
        /// </summary>
        private Guid id = Guid.NewGuid();
        public Guid Id { get => id; set => id = value; }


        /// <summary>
        /// Setting Nmme to "" also fills NmmeSubName with the no-name placeholder through the
        /// setter. A default child box of each kind is stored, so each child ID has an entry from
        /// the start.
        /// </summary>
        public NwstBox()
        {
            containerId = ContainerID.CID_NWST;

            V6us = false;
            Nmme = "";
            Nmtd = NETWORK_AVAILABLE_TRANS_METHOD_N.NETWORK_AVAILABLE_TRANS_METHOD_LAN;

            // NwstBox下層用: IPv4ボックスセット
            SetNewData(ContainerID.CID_IPV4, new Ipv4Box());

            // NwstBox下層用: IPv6ボックスセット
            SetNewData(ContainerID.CID_IPV6, new Ipv6Box());

            // NwstBox下層用: WsetBoxセット
            SetNewData(ContainerID.CID_WSET, new WsetBox());

        }

        /// <summary>
        /// Each child is built with that child's own copy constructor from the source's
        /// deserialized child. A source child that reads back as null reaches the child
        /// constructor, which reads its properties and so throws. Nmme passes through the setter,
        /// so NmmeSubName is recomputed from the copied name.
        /// </summary>
        public NwstBox(NwstBox source)
        {
            containerId = ContainerID.CID_NWST;

            this.id = source.Id;

            this.Nmme = source.Nmme;
            this.Nmtd = source.Nmtd;
            this.V6us = source.V6us;


            // NwstBox下層用: IPv4ボックスセット
            SetNewData(ContainerID.CID_IPV4, new Ipv4Box(source.Ipv4));

            // NwstBox下層用: IPv6ボックスセット
            SetNewData(ContainerID.CID_IPV6, new Ipv6Box(source.Ipv6));

            // NwstBox下層用: WsetBoxセット
            SetNewData(ContainerID.CID_WSET, new WsetBox(source.Wset));

        }


        /** 通信設定名 UI->INPUT_CONFIG_NAME  */
        public string NmmeSubName = "";
        /// <summary>
        /// Keeps the stored name and NmmeSubName in step. Null is ignored and changes neither; ""
        /// is stored as is but sets the display name to the bracketed no-name resource text; any
        /// other value is used for both.
        /// </summary>
        public string Nmme {
            get
            {
                return GetStringData(ContainerID.CID_NMME);
            }
            set
            {
                if (value == null)
                {
                    return;
                }

                if (value.Equals(""))
                {
                    NmmeSubName = "(" + Properties.Resources.COMMON_Picker_Setting_NoName + ")";
                }
                else
                {
                    NmmeSubName = value;
                }

                SetNewData(ContainerID.CID_NMME, value);
            }
        }

        /** 通信設定名（表示用） */
        public string Nmme_ForDisp
        {
            get
            {
                // Also covers a NmmeSubName that is still empty, for instance after a direct
                // assignment to the public field, and writes the placeholder back into it. For a
                // name "Office", the result is "Office [x]", where x is the NetworkIFString text
                // for Nmtd.
                if (this.NmmeSubName.Equals(""))
                {
                    this.NmmeSubName = "(" + Properties.Resources.COMMON_Picker_Setting_NoName + ")";
                }

                return this.NmmeSubName + " [" + NetworkInterface.NetworkIFString(this.Nmtd) + "]";
            }
        }

        /** 使用可能なIF */
        public NETWORK_AVAILABLE_TRANS_METHOD_N Nmtd
        {
            get
            {
                // Interface kind stored as UInt32 and cast back; DescriptionTag and
                // DescriptionData use it to decide whether the wireless part is included.
                return (NETWORK_AVAILABLE_TRANS_METHOD_N)GetUInt32Data(ContainerID.CID_NMTD);
            }
            set
            {
                SetNewData(ContainerID.CID_NMTD, (UInt32)value);
            }
        }


        /** IPv6使用にするかどうか */
        public bool V6us
        {
            get
            {
                // Only the Tcpip Tag and Data properties consult this flag when adding IPv6 labels
                // and values; Description and TcpipDescription include the IPv6 box regardless.
                return GetBoolData(ContainerID.CID_V6US);
            }
            set
            {
                SetNewData(ContainerID.CID_V6US, value);
            }
        }

        public Ipv4Box Ipv4
        {
            get
            {
                // Each get deserializes the CID_IPV4 entry again; the description code checks the
                // result for null before use.
                return (Ipv4Box)GetDeserializedData(ContainerID.CID_IPV4, typeof(Ipv4Box));
            }
            set
            {
                SetNewData(ContainerID.CID_IPV4, value);
            }
        }

        /** IPAddress */
        public Ipv6Box Ipv6
        {
            get
            {
                return (Ipv6Box)GetDeserializedData(ContainerID.CID_IPV6, typeof(Ipv6Box));
            }
            set
            {
                SetNewData(ContainerID.CID_IPV6, value);
            }
        }

        /** WSET */
        public WsetBox Wset
        {
            get
            {
                return (WsetBox)GetDeserializedData(ContainerID.CID_WSET, typeof(WsetBox));
            }
            set
            {
                SetNewData(ContainerID.CID_WSET, value);
            }
        }



        /// <summary>
        /// Collects tag/value pairs for the inherited ToString. The top fields are read straight
        /// from the container rather than through the properties. Each present child contributes
        /// its whole Description as a tag with a null value, framed by dashed lines and a heading.
        /// </summary>
        public override string Description {

            get {
                var datas = new List<(string Tag, string Value)>();

                // --- NwstBox Description ---
                // Nmme: NwstBox->NMME
                datas.Add(("通信設定名", GetStringData(ContainerID.CID_NMME)));

                // Nmtd: NwstBox->NMTD
                datas.Add(("使用可能なIF", NetworkInterface.NetworkIFString((NETWORK_AVAILABLE_TRANS_METHOD_N)GetUInt32Data(ContainerID.CID_NMTD))));

                // V6us: NwstBox->V6US
                datas.Add(("IPv6有効 / 無効", GetBoolData(ContainerID.CID_V6US).ToString()));

                // --- WsetBox Description ---
                // Wset: NwstBox->WSET
                WsetBox wsetBox = (WsetBox)GetDeserializedData(ContainerID.CID_WSET, typeof(WsetBox));
                // A child whose entry deserializes to null is simply left out of the text.
                if (wsetBox != null)
                {
                    datas.Add(("----------", null));
                    datas.Add(("無線設定", null));
                    datas.Add((wsetBox.Description, null));
                    datas.Add(("----------", null));
                }

                // --- Ipv4Box Description ---
                // Ipv4: NwstBox->IPV4
                Ipv4Box ipv4Box = (Ipv4Box)GetDeserializedData(ContainerID.CID_IPV4, typeof(Ipv4Box));
                if (ipv4Box != null)
                {
                    datas.Add(("----------", null));
                    datas.Add(("IPv4設定", null));
                    datas.Add((ipv4Box.Description, null));
                    datas.Add(("----------", null));
                }

                // --- Ipv6Box Description ---
                // Ipv6: NwstBox->IPV6
                Ipv6Box ipv6Box = (Ipv6Box)GetDeserializedData(ContainerID.CID_IPV6, typeof(Ipv6Box));
                if (ipv6Box != null)
                {
                    datas.Add(("----------", null));
                    datas.Add(("IPv6設定", null));
                    datas.Add((ipv6Box.Description, null));
                    datas.Add(("----------", null));
                }

                return ToString(datas);
            }

        }


        /// <summary>
        /// Emits the name and interface labels, then the TCP/IP labels, then a line break and the
        /// wireless labels for the WIFI or PWIFI interfaces only. DescriptionData follows the same
        /// order and conditions.
        /// </summary>
        public string DescriptionTag
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                var tags = new List<string>();

                tags.Add(Properties.Resources.Box_Label_Nmme);
                tags.Add(Properties.Resources.Box_Label_Nmtd);

                // Passes 1 here, whereas the child label lists are built with 3.
                sb.Append(CommonDescriptionUtil.ConvertTagString(tags,1));


                // TCP/IP
                sb.Append(this.TcpipDescriptionTag);

                // 無線
                if( (this.Nmtd == NETWORK_AVAILABLE_TRANS_METHOD_N.NETWORK_AVAILABLE_TRANS_METHOD_WIFI)
                 || (this.Nmtd == NETWORK_AVAILABLE_TRANS_METHOD_N.NETWORK_AVAILABLE_TRANS_METHOD_PWIFI) )
                {
                    // The empty AppendLine starts the wireless section on a new line;
                    // DescriptionData does the same, so both outputs keep the same line structure.
                    sb.AppendLine("");
                    sb.Append(this.WirelessDescriptionTag);
                }

                return sb.ToString();
            }
        }


        public string DescriptionData
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                var data = new List<string>();

                // Uses the stored name rather than NmmeSubName, so an unnamed setting contributes
                // an empty value here.
                data.Add(Nmme);
                data.Add(NetworkInterface.NetworkIFString(Nmtd));

                sb.Append(CommonDescriptionUtil.ConvertDataString(data));

                // TCP/IP
                sb.Append(this.TcpipDescriptionData);

                // 無線
                if ((this.Nmtd == NETWORK_AVAILABLE_TRANS_METHOD_N.NETWORK_AVAILABLE_TRANS_METHOD_WIFI)
                 || (this.Nmtd == NETWORK_AVAILABLE_TRANS_METHOD_N.NETWORK_AVAILABLE_TRANS_METHOD_PWIFI) )
                {
                    sb.AppendLine("");
                    sb.Append(this.WirelessDescriptionData);
                }

                return sb.ToString();

            }

        }

        /// <summary>
        /// Plain-text dump of the IPv4 and IPv6 child descriptions under "IPV4 -----" and "IPV6
        /// -----" headers, including IPv6 whatever V6us is. Each Ipv4 or Ipv6 access re-reads the
        /// entry, so each child is deserialized twice here.
        /// </summary>
        public string TcpipDescription
        {

            get
            {
                // --- TcpipBox Description ---
                string des = "";

                des += "IPV4 -----\n";
                if (Ipv4 != null)
                {
                    des += Ipv4.Description;
                }
                des += "\n";

                des += "IPV6 -----\n";
                if (Ipv6 != null)
                {
                    des += Ipv6.Description; 
                }

                return des;

            }

        }


        public string TcpipDescriptionTag
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                var tags = new List<string>();


                // The IPv6 on/off label always comes first, matching the mode string that
                // TcpipDescriptionData puts first.
                tags.Add(Properties.Resources.Box_Label_V6us);

                sb.Append(CommonDescriptionUtil.ConvertTagString(tags,3));

                // Ipv4 ラベル
                if (Ipv4 != null)
                {
                    sb.Append(Ipv4.DescriptionTag);
                }

                // Ipv6 ラベル
                if (V6us && Ipv6 != null)
                {
                    sb.Append(Ipv6.DescriptionTag);
                }

                return sb.ToString();
            }
        }

        public string TcpipDescriptionData
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                var data = new List<string>();

                // Ipv6UseSetting turns the flag into its display text.
                data.Add(Ipv6UseSetting.ModeString(this.V6us));

                sb.Append(CommonDescriptionUtil.ConvertDataString(data));

                // Ipv4 データ
                if (Ipv4 != null)
                {
                    sb.Append(Ipv4.DescriptionData);
                }

                // Ipv6 データ
                if (V6us && Ipv6 != null)
                {
                    sb.Append(Ipv6.DescriptionData);
                }

                return sb.ToString();
            }
        }


        public string WirelessDescription
        {
            get
            {
                WsetBox wset = (WsetBox)GetDeserializedData(ContainerID.CID_WSET, typeof(WsetBox));
                // Returns the literal "無効" when no wireless child can be read, rather than an
                // empty string.
                if (wset == null)
                {
                    return "無効";
                }

                return wset.Description;
            }
        }

        /// <summary>
        /// Empty when no wireless child is present; DescriptionTag calls this only for WIFI or
        /// PWIFI interfaces.
        /// </summary>
        public string WirelessDescriptionTag
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                WsetBox wset = (WsetBox)GetDeserializedData(ContainerID.CID_WSET, typeof(WsetBox));
                if (wset != null)
                {
                    sb.Append(wset.DescriptionTag);
                }

                return sb.ToString();
            }
        }

        public string WirelessDescriptionData
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                WsetBox wset = (WsetBox)GetDeserializedData(ContainerID.CID_WSET, typeof(WsetBox));
                if (wset != null)
                {
                    sb.Append(wset.DescriptionData);
                }

                return sb.ToString();
            }
        }


        /// <summary>
        /// A null argument throws here, since DescriptionData is read on both boxes.
        /// </summary>
        public static bool IsMatchBox(NwstBox box1, NwstBox box2)
        {

            // Compares the rendered value text, so only what DescriptionData shows counts. Id and
            // Version, IPv6 settings while V6us is false, wireless settings on other interfaces,
            // and values hidden by the child boxes' modes are all ignored.
            string data1 = box1.DescriptionData;
            string data2 = box2.DescriptionData;

            bool ret = false;

            if(data1 == data2)
            {
                ret = true;
            }

            return ret;
        }



    }
}
