/*
 * Holds the settings that depend on an ActsBox's communication mode. The mode-taking constructors
 * create, or copy from a source, only the child boxes that mode uses, and record a box type
 * string. Description, DescriptionTag and DescriptionData branch on that string to decide which
 * children to render. Each child and the FTP sub-mode are stored through the inherited accessors
 * under their own container ID, and the description members read the children back by the same
 * IDs. The box type must be set before any description member is read, because each one calls
 * Equals on it.
 */
using DotnetEdsNIFParse;

namespace CalsaRia
{
    [System.Serializable]
    public class ActsModeContainer : AbsBox
    {
        /// <summary>
        /// Set by the mode constructors or by BoxType. It stays null after the parameterless
        /// constructor, or for a mode with no case below.
        /// </summary>
        private string _boxtype;

        /// <summary>
        /// Sets neither containerId nor the box type, so both must be assigned before the object is
        /// described.
        /// </summary>
        public ActsModeContainer()
        {
        }

        public ActsModeContainer(NIFParseWrap.NETWORK_COMMUNICATION_MODE_N mode)
        {
            // The container ID is ACTEAMC for every mode here; only the children and the box type
            // differ.
            this.containerId = NIFParseWrap.ContainerID.ACTEAMC;

            switch (mode)
            {
                case NIFParseWrap.NETWORK_COMMUNICATION_MODE_N.COM_MODE_FTS:
                    // FTS mode starts in FTP_Only and creates all three transfer blocks, so each
                    // FTP sub-mode already has its block present.
                    _boxtype = "FTST";
                    Ftpm = NIFParseWrap.NETWORK_FTPS_MODE_N.FTP_Only;
                    Ftfs = new FtfsBox();
                    Fsfs = new FsfsBox();
                    Sffs = new SffsBox();
                    break;
                case NIFParseWrap.NETWORK_COMMUNICATION_MODE_N.COM_MODE_PCL:
                    _boxtype = "PCST";
                    Pchi = new PchiBox();
                    break;
                case NIFParseWrap.NETWORK_COMMUNICATION_MODE_N.COM_MODE_SP:
                    _boxtype = "SPST";
                    Smhi = new SmhiBox();
                    Simg = new SimgBox();
                    break;
                case NIFParseWrap.NETWORK_COMMUNICATION_MODE_N.BROWSER_REMOTE:
                    // Browser remote has no child settings, so only the box type is recorded.
                    _boxtype = "BROWSER_REMOTE";
                    break;
            }
        }

        public ActsModeContainer(NIFParseWrap.NETWORK_COMMUNICATION_MODE_N mode, ActsModeContainer source)
        {
            // Unlike the other constructor, the ID comes from the source instead of being fixed to
            // ACTEAMC.
            this.containerId = source.containerId;

            // The mode argument, not source.BoxType, selects which children are copied. It should
            // be the mode the source was built for, since each copy reads the source's child by
            // container ID.
            switch (mode)
            {
                case NIFParseWrap.NETWORK_COMMUNICATION_MODE_N.COM_MODE_FTS:
                    _boxtype = "FTST";
                    Ftpm = source.Ftpm;
                    Ftfs = new FtfsBox(source.Ftfs);
                    Fsfs = new FsfsBox(source.Fsfs);
                    Sffs = new SffsBox(source.Sffs);
                    break;
                case NIFParseWrap.NETWORK_COMMUNICATION_MODE_N.COM_MODE_PCL:
                    _boxtype = "PCST";
                    Pchi = new PchiBox(source.Pchi);
                    break;
                case NIFParseWrap.NETWORK_COMMUNICATION_MODE_N.COM_MODE_SP:
                    _boxtype = "SPST";
                    Smhi = new SmhiBox(source.Smhi);
                    Simg = new SimgBox(source.Simg);
                    break;
                case NIFParseWrap.NETWORK_COMMUNICATION_MODE_N.BROWSER_REMOTE:
                    _boxtype = "BROWSER_REMOTE";
                    break;
            }
        }

        protected override string boxType
        {
            get { return _boxtype; }
        }

        public string BoxType
        {
            get { return _boxtype; }
            set { _boxtype = value; }
        }

        /// <summary>
        /// The FTP sub-mode decides which extra transfer block DescriptionTag and DescriptionData
        /// render after the Ftfs block.
        /// </summary>
        public NIFParseWrap.NETWORK_FTPS_MODE_N Ftpm
        {
            get
            {
                return (NIFParseWrap.NETWORK_FTPS_MODE_N)GetUInt32Data(NIFParseWrap.ContainerID.FTPM);
            }
            // Stored as its uint value under FTPM and cast back on read, so a stored number with
            // no enum member still comes back as an unnamed enum value.
            set
            {
                SetNewData(NIFParseWrap.ContainerID.FTPM, (uint)value);
            }
        }
        public FtfsBox Ftfs
        {
            get
            {
                // Stored under FTST, the same text this container uses as its box type in FTS
                // mode.
                return (FtfsBox)GetDeserializedData(NIFParseWrap.ContainerID.FTST,typeof(FtfsBox));
            }
            set
            {
                SetNewData(NIFParseWrap.ContainerID.FTST, value);
            }
        }
        public FsfsBox Fsfs
        {
            get
            {
                return (FsfsBox)GetDeserializedData(NIFParseWrap.ContainerID.FSST, typeof(FsfsBox));
            }
            set
            {
                SetNewData(NIFParseWrap.ContainerID.FSST, value);
            }
        }
        public SffsBox Sffs
        {
            get
            {
                return (SffsBox)GetDeserializedData(NIFParseWrap.ContainerID.SFST, typeof(SffsBox));
            }
            set
            {
                SetNewData(NIFParseWrap.ContainerID.SFST, value);
            }
        }
        public PchiBox Pchi
        {
            get
            {
                return (PchiBox)GetDeserializedData(NIFParseWrap.ContainerID.PCST, typeof(PchiBox));
            }
            set
            {
                SetNewData(NIFParseWrap.ContainerID.PCST, value);
            }
        }
        public SmhiBox Smhi
        {
            get
            {
                // Smhi is kept under SPIO and Simg under SPIS. The description members read these
                // IDs directly, so any change must be made in both places.
                return (SmhiBox)GetDeserializedData(NIFParseWrap.ContainerID.SPIO, typeof(SmhiBox));
            }
            set
            {
                SetNewData(NIFParseWrap.ContainerID.SPIO, value);
            }
        }
        public SimgBox Simg
        {
            get
            {
                return (SimgBox)GetDeserializedData(NIFParseWrap.ContainerID.SPIS, typeof(SimgBox));
            }
            set
            {
                SetNewData(NIFParseWrap.ContainerID.SPIS, value);
            }
        }

        // Description プロパティ
        public override string Description
        {
            get
            {
                var list = new System.Collections.Generic.List<(string, string)>();

                // Only FTST and BROWSER_REMOTE add rows. For PCST and SPST, ToString receives an
                // empty list.
                if (boxType.Equals("FTST"))
                {
                    //---- FTP設定 ---- //
                    list.Add(("------- FTP設定 --------", null));
                    list.Add(("FTPモード", FtpMode.FtpsModeString(Ftpm)));

                    // Every FTP transfer block that is present is listed, whatever Ftpm is, each
                    // framed by separator rows. DescriptionTag and DescriptionData instead pick
                    // blocks by Ftpm.
                    FtfsBox WkFtfsBox = (FtfsBox)GetDeserializedData(NIFParseWrap.ContainerID.FTST, typeof(FtfsBox));
                    if (WkFtfsBox != null)
                    {
                        list.Add(("----------", null));
                        list.Add(("FTP転送設定", null));
                        list.Add((WkFtfsBox.Description, null));
                        list.Add(("----------", null));
                    }

                    FsfsBox WkFsfsBox = (FsfsBox)GetDeserializedData(NIFParseWrap.ContainerID.FSST, typeof(FsfsBox));
                    if (WkFsfsBox != null)
                    {
                        list.Add(("----------", null));
                        list.Add(("FTPS転送設定", null));
                        list.Add((WkFsfsBox.Description, null));
                        list.Add(("----------", null));
                    }

                    // SFTPSブロック
                    SffsBox WkSffsBox = (SffsBox)GetDeserializedData(NIFParseWrap.ContainerID.SFST, typeof(SffsBox));
                    if (WkSffsBox != null)
                    {
                        list.Add(("----------", null));
                        list.Add(("SFTP転送設定", null));
                        list.Add((WkSffsBox.Description, null));
                        list.Add(("----------", null));
                    }

                }
                else if (boxType.Equals("BROWSER_REMOTE"))
                {
                    list.Add(("------- ブラウザリモート設定 --------", null));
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

                // Keep these branches, and the order of the appended parts, in step with
                // DescriptionData, which emits the matching values.
                if (boxType.Equals("FTST"))
                {
                    //----- 各項目の設定情報 -----
                    list.Add(Properties.Resources.Box_Label_Ftpm);
                    data.Append(CommonDescriptionUtil.ConvertTagString(list, 1));

                    FtfsBox WkFtfsBox = (FtfsBox)GetDeserializedData(NIFParseWrap.ContainerID.FTST, typeof(FtfsBox));
                    if (WkFtfsBox != null)
                    {
                        // Ftfs receives Ftpm so its tags can vary with the sub-mode. For example,
                        // with FTPS2 the output is the Ftpm label, the Ftfs tags for FTPS2, then
                        // the Fsfs tags, and Sffs is skipped.
                        data.Append(WkFtfsBox.GetDescriptionTag(this.Ftpm));
                    }

                    // Fsfs tags are added only for FTPS2 and Sffs tags only for SFTP_Only.
                    // FTP_Only and any other sub-mode add only the Ftfs part.
                    if (this.Ftpm == NIFParseWrap.NETWORK_FTPS_MODE_N.FTPS2)
                    {
                        FsfsBox WkFsfsBox = (FsfsBox)GetDeserializedData(NIFParseWrap.ContainerID.FSST, typeof(FsfsBox));
                        if (WkFsfsBox != null)
                        {
                            data.Append(WkFsfsBox.DescriptionTag);
                        }
                    }
                    if (this.Ftpm == NIFParseWrap.NETWORK_FTPS_MODE_N.SFTP_Only)
                    {
                        SffsBox WkSffsBox = (SffsBox)GetDeserializedData(NIFParseWrap.ContainerID.SFST, typeof(SffsBox));
                        if (WkSffsBox != null)
                        {
                            data.Append(WkSffsBox.DescriptionTag);
                        }
                    }
                }
                else if (boxType.Equals("BROWSER_REMOTE"))
                {
                    // 項目がないので表示しない
                }
                else if (boxType.Equals("SPST"))
                {
                    SmhiBox WkSmhiBox = (SmhiBox)GetDeserializedData(NIFParseWrap.ContainerID.SPIO, typeof(SmhiBox));
                    if (WkSmhiBox != null)
                    {
                        data.Append(WkSmhiBox.DescriptionTag);
                    }

                    SimgBox WkSimgBox = (SimgBox)GetDeserializedData(NIFParseWrap.ContainerID.SPIS, typeof(SimgBox));
                    if (WkSimgBox != null)
                    {
                        data.Append(WkSimgBox.DescriptionTag);
                    }
                }
                else if (boxType.Equals("PCST"))
                {
                    PchiBox WkPchiBox = (PchiBox)GetDeserializedData(NIFParseWrap.ContainerID.PCST, typeof(PchiBox));
                    if (WkPchiBox != null)
                    {
                        data.Append(WkPchiBox.DescriptionTag);
                    }

                }
                // BROWSER_REMOTE and any box type not listed produce an empty string.
                return data.ToString();
            }
        }

        public string DescriptionData
        {
            get
            {
                var data = new System.Text.StringBuilder();
                var list = new System.Collections.Generic.List<string>();

                if (boxType.Equals("FTST"))
                {
                    //----- 各項目の設定情報 -----
                    list.Add(FtpMode.FtpsModeString(Ftpm));
                    // A single value, the sub-mode text, pairs with the single Ftpm label that
                    // DescriptionTag passes to ConvertTagString.
                    data.Append(CommonDescriptionUtil.ConvertDataString(list));

                    FtfsBox WkFtfsBox = (FtfsBox)GetDeserializedData(NIFParseWrap.ContainerID.FTST, typeof(FtfsBox));
                    if (WkFtfsBox != null)
                    {
                        // Ftfs receives the same Ftpm as in DescriptionTag, so its values line up
                        // with its labels.
                        data.Append(WkFtfsBox.GetDescriptionData(this.Ftpm));
                    }

                    if (this.Ftpm == NIFParseWrap.NETWORK_FTPS_MODE_N.FTPS2)
                    {
                        FsfsBox WkFsfsBox = (FsfsBox)GetDeserializedData(NIFParseWrap.ContainerID.FSST, typeof(FsfsBox));
                        if (WkFsfsBox != null)
                        {
                            data.Append(WkFsfsBox.DescriptionData);
                        }
                    }
                    if (this.Ftpm == NIFParseWrap.NETWORK_FTPS_MODE_N.SFTP_Only)
                    {
                        SffsBox WkSffsBox = (SffsBox)GetDeserializedData(NIFParseWrap.ContainerID.SFST, typeof(SffsBox));
                        if (WkSffsBox != null)
                        {
                            data.Append(WkSffsBox.DescriptionData);
                        }
                    }

                }
                else if (boxType.Equals("BROWSER_REMOTE"))
                {
                    // 項目がないので表示しない
                }
                else if (boxType.Equals("SPST"))
                {
                    //----- 各項目の設定情報 -----
                    SmhiBox WkSmhiBox = (SmhiBox)GetDeserializedData(NIFParseWrap.ContainerID.SPIO, typeof(SmhiBox));
                    if (WkSmhiBox != null)
                    {
                        data.Append(WkSmhiBox.DescriptionData);
                    }

                    SimgBox WkSimgBox = (SimgBox)GetDeserializedData(NIFParseWrap.ContainerID.SPIS, typeof(SimgBox));
                    if (WkSimgBox != null)
                    {
                        data.Append(WkSimgBox.DescriptionData);
                    }
                }
                else if (boxType.Equals("PCST"))
                {
                    //----- 各項目の設定情報 -----
                    PchiBox WkPchiBox = (PchiBox)GetDeserializedData(NIFParseWrap.ContainerID.PCST, typeof(PchiBox));
                    if (WkPchiBox != null)
                    {
                        data.Append(WkPchiBox.DescriptionData);
                    }

                }
                // As in DescriptionTag, the SPST parts come Smhi first, then Simg, and PCST yields
                // only the Pchi part.
                return data.ToString();
            }
        }
    }
}
