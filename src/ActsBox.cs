/*
 * Models one named function setting whose communication mode decides which per-mode settings
 * apply. The name and mode are read and written through the inherited accessors, keyed by
 * container ID. The per-mode settings live in an ActsModeContainer stored under ACTEAMC. The
 * description properties combine this box's name and mode with the container's output, and
 * IsMatchBox compares two boxes through the combined DescriptionData string. AnmeSubName caches
 * the display form of the name: the Anme setter keeps it in step, and Anme_ForDisp fills it when
 * it is empty.
 */
using DotnetEdsNIFParse;

namespace CalsaRia
{
    [System.Serializable]
    public class ActsBox : AbsBox
    {
        public static int VERSION_ACTSBOX = 1;

        private int version = VERSION_ACTSBOX;
        private System.Guid id = System.Guid.NewGuid();
        public string AnmeSubName = "";

        public ActsBox()
        {
            this.containerId = NIFParseWrap.ContainerID.ACTS;

            // 新規時は通常動作で設定しておく
            Mode = NIFParseWrap.NETWORK_COMMUNICATION_MODE_N.COM_MODE_FTS;

            // 各コンテナ配下に各種ブロックを生成
            ActsModeContainer modeContainer = new ActsModeContainer(Mode);
            // The same container instance is passed for both ACTEAMC and ACTSAMC_FTPS.
            // CurrentActsModeContainer later reads only the ACTEAMC entry.
            SetNewData(NIFParseWrap.ContainerID.ACTEAMC, modeContainer);
            SetNewData(NIFParseWrap.ContainerID.ACTSAMC_FTPS, modeContainer);
        }
        public ActsBox(ActsBox source)
        {
            this.containerId = NIFParseWrap.ContainerID.ACTS;

            // The copy takes the source's Id, so both boxes report the same Guid. Version is not
            // copied and keeps its initializer value. Assigning through the Anme setter also
            // refreshes AnmeSubName.
            id = source.Id;
            Anme = source.Anme;
            // Mode must be set before the container is built, because it selects which sub-blocks
            // are copied.
            Mode = source.Mode;

            // 配下の設定値もコピー
            ActsModeContainer modeContainer = new ActsModeContainer(Mode, source.CurrentActsModeContainer);
            SetNewData(NIFParseWrap.ContainerID.ACTEAMC, modeContainer);
            SetNewData(NIFParseWrap.ContainerID.ACTSAMC_FTPS, modeContainer);
        }

        protected override string boxType
        {
            get { return "ACTS"; }
        }
        public int Version
        {
            set { version = value; }
            get { return version; }
        }

        public System.Guid Id
        {
            get { return id; }
            set { id = value; }
        }

        public string Anme
        {
            get
            {
                return GetStringData(NIFParseWrap.ContainerID.ANME);
            }
            set
            {
                // A null name is ignored, and neither the stored name nor AnmeSubName changes.
                if (value == null)
                {
                    return;
                }

                //名前が空白の場合は、再度名前が空のときの表示を使う。
                if (value.Equals(""))
                {
                    // An empty name is still stored as empty below. Only the display cache gets
                    // the no-name placeholder in parentheses.
                    AnmeSubName = "(" + Properties.Resources.COMMON_Picker_Setting_NoName + ")";
                }
                else
                {
                    AnmeSubName = value;
                }
                SetNewData(NIFParseWrap.ContainerID.ANME, value);
            }
        }

        public string Anme_ForDisp
        {
            get
            {
                // Handles a box whose name was never assigned, such as one from the parameterless
                // constructor, by filling the cache here. With the name "Office" the result is
                // "Office [" + mode text + "]".
                if (AnmeSubName.Equals(""))
                {
                    AnmeSubName = "(" + Properties.Resources.COMMON_Picker_Setting_NoName + ")";
                }
                return AnmeSubName + " [" + NetworkCommunication.ModeString(Mode) + "]";
            }
        }

        public NIFParseWrap.NETWORK_COMMUNICATION_MODE_N Mode
        {
            get
            {
                return (NIFParseWrap.NETWORK_COMMUNICATION_MODE_N)GetUInt32Data(NIFParseWrap.ContainerID.MODE);
            }
            set
            {
                SetNewData(NIFParseWrap.ContainerID.MODE, (uint)value);
            }
        }

        public override string Description
        {
            get
            {
                var list = new System.Collections.Generic.List<(string, string)>();
                var net_mode = GetUInt32Data(NIFParseWrap.ContainerID.MODE);
                // Each entry is a label and value pair. The container's description is added as a
                // label with a null value.
                list.Add(("機能設定名", GetStringData(NIFParseWrap.ContainerID.ANME)));
                list.Add(("通信モード", NetworkCommunication.ModeString((NIFParseWrap.NETWORK_COMMUNICATION_MODE_N)net_mode)));

                ActsModeContainer modeContainer = CurrentActsModeContainer;
                if (modeContainer != null)
                {
                    list.Add((modeContainer.Description, null));
                }
               
                return ToString(list);
            }
        }

        public string DescriptionTag
        {
            get
            {
                var data = new System.Text.StringBuilder();
                var list = new System.Collections.Generic.List<string>();
                list.Add(Properties.Resources.Box_Label_Anme);
                list.Add(Properties.Resources.Box_Label_Mode);
                // The two labels match the first two values DescriptionData emits, name then mode.
                // The container's tags then follow in the same order as its data.
                data.Append(CommonDescriptionUtil.ConvertTagString(list, 1));

                ActsModeContainer modeContainer = CurrentActsModeContainer;
                if (modeContainer != null)
                {
                    data.Append(modeContainer.DescriptionTag);
                }

                return data.ToString();
            }
        }

        public string DescriptionData
        {
            get
            {
                var data = new System.Text.StringBuilder();
                var list = new System.Collections.Generic.List<string>();
                list.Add(Anme);
                list.Add(NetworkCommunication.ModeString(Mode));
                data.Append(CommonDescriptionUtil.ConvertDataString(list));

                ActsModeContainer modeContainer = CurrentActsModeContainer;
                if (modeContainer != null)
                {
                    data.Append(modeContainer.DescriptionData);
                }

                return data.ToString();
            }
        }

        public ActsModeContainer CurrentActsModeContainer
        {
            get
            {
                // Only the ACTEAMC entry is read and written. The ACTSAMC_FTPS entry set by the
                // constructors is not touched.
                return (ActsModeContainer)GetDeserializedData(NIFParseWrap.ContainerID.ACTEAMC,typeof(ActsModeContainer));
            }
            set
            {
                SetNewData(NIFParseWrap.ContainerID.ACTEAMC, value);
            }
        }

        public NIFParseWrap.ContainerID SubContainerId
        {
            get
            {
                // UNIXCODE is the result for BROWSER_REMOTE and for any mode without a case below.
                NIFParseWrap.ContainerID subId = NIFParseWrap.ContainerID.UNIXCODE;

                // 通信モード
                switch (Mode)
                {
                    case NIFParseWrap.NETWORK_COMMUNICATION_MODE_N.COM_MODE_FTS:
                        subId = NIFParseWrap.ContainerID.ACTSAMC_FTPS;
                        break;
                    case NIFParseWrap.NETWORK_COMMUNICATION_MODE_N.BROWSER_REMOTE:
                        subId = NIFParseWrap.ContainerID.UNIXCODE;
                        break;
                    case NIFParseWrap.NETWORK_COMMUNICATION_MODE_N.COM_MODE_PCL:
                        subId = NIFParseWrap.ContainerID.ACTSAMC_PCL;
                        break;
                    case NIFParseWrap.NETWORK_COMMUNICATION_MODE_N.COM_MODE_SP:
                        subId = NIFParseWrap.ContainerID.ACTSAMC_SPOOL;
                        break;
                    default:
                        break;
                }

                return subId;
            }
        }

        public static bool IsMatchBox(ActsBox box1, ActsBox box2)
        {
            // Equality rests on the rendered DescriptionData. Id, Version and any setting the
            // rendering leaves out, such as transfer blocks not selected by the FTP mode, do not
            // affect the result.
            string data1 = box1.DescriptionData;
            string data2 = box2.DescriptionData;

            bool bRet = false;
            if (data1 == data2)
            {
                bRet = true;
            }

            return bRet;
        }
    }
}
