/*
 * Holds the wireless part of a communication setting as container entries: connection type, SSID,
 * channel and authentication kind, plus one WnabBox child under CID_WNAB. The Tag and Data
 * properties build matching label and value lists, showing the channel only for ad hoc
 * connections. They then append the child's text, chosen by the current authentication kind.
 * IsMatchBox compares the four fields and then delegates to WnabBox.IsMatchBox.
 */
using System;
using System.Collections.Generic;
using System.Text;
using static DotnetEdsNIFParse.NIFParseWrap;

namespace CalsaRia
{
    /// <summary>
    /// NwstBox stores an instance under CID_WSET and reads it back with this type.
    /// </summary>
    [Serializable]
    public class WsetBox : AbsBox
    {
        protected override string boxType { get => "WSET"; }

        /// <summary>
        /// Defaults to infrastructure mode, an empty SSID, channel 0 and the WPA2AUTO kind, and
        /// stores a new WnabBox child.
        /// </summary>
        public WsetBox()
        {
            containerId = ContainerID.CID_WSET;

            // CTYP
            Ctyp = NETWORK_WIRELESS_CONNECTION_N.NETWORK_WIRELESS_CONNECTION_INFRASTRUCTURE;

            // SSID
            SSID = "";

            // NWCH
            Nwch = 0;

            // WNAU
            Wnau = NETWORK_AUTHENTICATION_N.NETWORK_AUTHENTICATION_WPA2AUTO;

            // WnabBoxセット
            SetNewData(ContainerID.CID_WNAB, new WnabBox());
        }

        /// <summary>
        /// Passes each source value through this box's setters and builds the child with WnabBox's
        /// copy constructor.
        /// </summary>
        public WsetBox(WsetBox source)
        {
            containerId = ContainerID.CID_WSET;

            Ctyp = source.Ctyp;
            SSID = source.SSID;
            Nwch = source.Nwch;
            Wnau = source.Wnau;

            // WnabBoxセット
            SetNewData(ContainerID.CID_WNAB, new WnabBox(source.Wnab));
        }

        /** Ctyp: UI->入力IDなし */
        public NETWORK_WIRELESS_CONNECTION_N Ctyp
        {
            get
            {
                return (NETWORK_WIRELESS_CONNECTION_N)GetUInt32Data(ContainerID.CID_WSET_CTYP);
            }
            set
            {
                SetNewData(ContainerID.CID_WSET_CTYP, (UInt32)value);
            }
        }

        /** SSID: UI->INPUT_SSID */
        public string SSID
        {
            get
            {
                return GetStringData(ContainerID.CID_WSET_SSID);
            }
            set
            {
                SetNewData(ContainerID.CID_WSET_SSID, value);
            }
        }

        /** NWCH: UI->入力IDなし */
        public UInt32 Nwch
        {
            get
            {
                // Any UInt32 is stored as given; in DescriptionTag and DescriptionData the channel
                // shows only for ad hoc connections.
                return GetUInt32Data(ContainerID.CID_WSET_NWCH);
            }
            set
            {
                SetNewData(ContainerID.CID_WSET_NWCH, value);
            }
        }


        /** WNAU: UI->入力ID不明 SELECT_NW_AUTH */
        public NETWORK_AUTHENTICATION_N Wnau
        {
            get
            {
                return (NETWORK_AUTHENTICATION_N)GetUInt32Data(ContainerID.CID_WSET_WNAU);
            }
            set
            {
                // Assigning the value already held is skipped, so SetNewData runs only on a
                // change.
                if (value == this.Wnau)
                {
                    return;
                }

                SetNewData(ContainerID.CID_WSET_WNAU, (UInt32)value);
            }
        }

        public WnabBox Wnab
        {
            get
            {
                // Re-deserialized on each access, so each text property reads the child twice:
                // once for its null check and once for use.
                return (WnabBox)GetDeserializedData(ContainerID.CID_WNAB, typeof(WnabBox));
            }
            set
            {
                SetNewData(ContainerID.CID_WNAB, value);
            }
        }



        /// <summary>
        /// Builds tag/value pairs for the inherited ToString. Unlike the Tag and Data forms, it
        /// lists the channel in every connection mode; the child's Description goes in as a tag
        /// with a null value.
        /// </summary>
        public override string Description
        {
            get
            {
                var datas = new List<(string Tag, string Value)>();

                // --- WsetBox Description ---
                datas.Add(("--- WsetBox Description ---", null));

                // Ctyp: WsetBox->CTYP
                datas.Add(("接続形態", NetworkWirelessConnection.ModeString(Ctyp)));

                // Ssid: WsetBox->SSID
                datas.Add(("ESSID", SSID));

                // Nwch: WsetBox->ネットワーク通信チャネル
                datas.Add(("通信チャンネル", new NetworkWirelessChannel((int)Nwch, true).Name));

                // Wnau: WsetBox->WNAU
                datas.Add(("ネットワーク認証種別", NetworkAuthentication.ModeString(Wnau)));

                // WnabBox Description
                if( Wnab != null)
                {
                    datas.Add((Wnab.Description, null));
                }

                return ToString(datas);

            }

        }

        public string DescriptionTag
        {

            get {

                StringBuilder sb = new StringBuilder();

                var tags = new List<string>();

                tags.Add(Properties.Resources.Box_Label_Ctyp);
                tags.Add(Properties.Resources.Box_Label_SSID);

                // The channel label is added only for ad hoc, matching the condition in
                // DescriptionData, so labels and values keep the same order.
                if (Ctyp == NETWORK_WIRELESS_CONNECTION_N.NETWORK_WIRELESS_CONNECTION_ADHOC)
                {
                    tags.Add(Properties.Resources.Box_Label_Nwch);
                }
                tags.Add(Properties.Resources.Box_Label_Wnau);
                sb.Append(CommonDescriptionUtil.ConvertTagString(tags,3));

                // 認証情報
                if(Wnab != null)
                {
                    // The child picks its labels from the current Wnau; DescriptionData passes the
                    // same Wnau for the values.
                    sb.Append(Wnab.GetDescriptionTag(Wnau));
                }


                return sb.ToString();
            }

        }


        public string DescriptionData
        {
            get
            {
                StringBuilder sb = new StringBuilder();

                var datas = new List<string>();

                datas.Add(NetworkWirelessConnection.ModeString(Ctyp));
                datas.Add(SSID);

                if (Ctyp == NETWORK_WIRELESS_CONNECTION_N.NETWORK_WIRELESS_CONNECTION_ADHOC)
                {
                    datas.Add(new NetworkWirelessChannel((int)Nwch, true).Name);
                }

                // WNAU
                datas.Add(NetworkAuthentication.ModeString(Wnau));

                sb.Append(CommonDescriptionUtil.ConvertDataString(datas));


                // 認証情報
                if (Wnab != null)
                {
                    sb.Append(Wnab.GetDescriptionData(Wnau));
                }

                return sb.ToString();

            }

        }


        /// <summary>
        /// Returns false at the first differing field and checks the channel even when not ad hoc.
        /// Both boxes' properties are read directly, and the two Wnab children are handed to
        /// WnabBox.IsMatchBox as read, null or not.
        /// </summary>
        public static bool IsMatchBox(WsetBox box1, WsetBox box2)
        {
            if(box1.Ctyp != box2.Ctyp)
            {
                return false;
            }

            if(box1.SSID != box2.SSID)
            {
                return false;
            }

            if (box1.Nwch != box2.Nwch)
            {
                return false;
            }

            if (box1.Wnau != box2.Wnau)
            {
                return false;
            }

            if (!WnabBox.IsMatchBox(box1.Wnab, box2.Wnab))
            {
                return false;
            }

            return true;
        }


    }
}
