/*
 * Edits the FTP-family settings of one ActsModeContainer: the transfer mode, the FTPS trust, the
 * FTP fields in Ftfs and the SFTP login in Sffs. The constructor copies the container's values
 * into picker selections and into a dictionary of text inputs keyed by property name, so every
 * input property shares SetInput and its notification. Each CheckAndSet method validates one
 * input, may replace it with a normalized form, and records an error message that the matching
 * message property returns. CheckData runs the checks for the visible fields, and Save copies
 * every selection and input back into the container, whatever mode is selected.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using static DotnetEdsNIFParse.NIFParseWrap;
using AppResources = CalsaRia.Properties.Resources;

namespace CalsaRia.FTPSetting
{
    /// <summary>
    /// FTP 設定（FTP/FTPS/SFTP）のバインドクラス。モードのコンテナ（Ftpm, Ftfs, Fsfs, Sffs）を編集し、Save で書き込む
    /// </summary>
    class FtpSettingViewModel : INotifyPropertyChanged
    {
        #region INotifyPropertyChangedメンバ
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string inName)
        {
            PropertyChangedEventArgs e = new PropertyChangedEventArgs(inName);
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
        #endregion

        /// <summary>
        /// 匿名ログインのユーザー名（FtfsBox の初期値）
        /// </summary>
        private const string ANONYMOUS_USER = "anonymous";
        /// <summary>
        /// FTP サーバー名の最大文字数（FtfsBox.Ftsn）
        /// </summary>
        private const int MAX_FTP_SERVER_NAME_SIZE = 39;

        /// <summary>
        /// The container being edited; nothing reaches it until Save.
        /// </summary>
        private ActsModeContainer container;
        private FtpMode _selectedFtpm;
        private FtpsTrust _selectedFsts;
        private PassiveMode _selectedFttm;
        private FtpOption _selectedFtop;
        private PathOption _selectedFpop;
        private CommonPickerListName _selectedLoginMethod;
        private ProxyOption _selectedFpss;
        private string _certFilePath;
        /// <summary>
        /// Text inputs keyed by their property names; the constructor fills all nine keys, so the
        /// getters always find their entry.
        /// </summary>
        private Dictionary<string, string> inputs = new Dictionary<string, string>();
        /// <summary>
        /// Error messages keyed by message property name; a key appears only after its check has
        /// run.
        /// </summary>
        private Dictionary<string, string> messages = new Dictionary<string, string>();

        public FtpSettingViewModel(ActsModeContainer inContainer)
        {
            container = inContainer;
            FtfsBox ftfs = container.Ftfs;
            // Each selection is the list entry whose value matches the stored one; a stored value
            // not in the list leaves that selection null.
            _selectedFtpm = FtpmList.FirstOrDefault(item => item.Value == container.Ftpm);
            _selectedFsts = FstsList.FirstOrDefault(item => item.Value == container.Fsfs.Fsts);
            _selectedFttm = FttmList.FirstOrDefault(item => item.Value == ftfs.Fttm);
            _selectedFtop = FtopList.FirstOrDefault(item => item.Value == ftfs.Ftop);
            _selectedFpop = FpopList.FirstOrDefault(item => item.Value == ftfs.Fpop);
            _selectedFpss = FpssList.FirstOrDefault(item => item.Value == ftfs.Fpss);
            // Anonymous is chosen exactly when the stored user name is the anonymous name. Entry 0
            // is anonymous and entry 1 is login with password, and taking both from
            // LoginMethodList lets IsAnonymous compare with entry 0.
            _selectedLoginMethod = ftfs.Ftun == ANONYMOUS_USER ? LoginMethodList[0] : LoginMethodList[1];

            // Null strings become empty so that the checks work on text; the two port fields are
            // copied as stored.
            inputs[nameof(InputSFTPUserName)] = container.Sffs.Sfun ?? "";
            inputs[nameof(InputSFTPUserPassword)] = container.Sffs.Sfpw ?? "";
            inputs[nameof(InputFTPServerName)] = ftfs.Ftsn ?? "";
            inputs[nameof(InputFTPServerPort)] = ftfs.Ftsp;
            inputs[nameof(InputFtpFolderPath)] = ftfs.Ftfp ?? "";
            inputs[nameof(InputFtpUserName)] = ftfs.Ftun ?? "";
            inputs[nameof(InputFtpUserPass)] = ftfs.Ftup ?? "";
            inputs[nameof(InputFTPProxyServerName)] = ftfs.Fpsn ?? "";
            inputs[nameof(InputFTPProxyServerPort)] = ftfs.Fpsp;
        }

        #region 選択肢
        public List<FtpMode> FtpmList { get; } = new List<FtpMode>
        {
            new FtpMode(NETWORK_FTPS_MODE_N.NETWORK_FTPS_MODE_FTP),
            new FtpMode(NETWORK_FTPS_MODE_N.NETWORK_FTPS_MODE_FTPS),
            new FtpMode(NETWORK_FTPS_MODE_N.NETWORK_FTPS_MODE_SFTP),
        };
        public List<FtpsTrust> FstsList { get; } = new List<FtpsTrust>
        {
            new FtpsTrust(NETWORK_FTPS_TRUST_N.NETWORK_FTPS_TRUST_NOT_AIRE_SERVER),
            new FtpsTrust(NETWORK_FTPS_TRUST_N.NETWORK_FTPS_TRUST_AIRE_SERVER),
        };
        public List<PassiveMode> FttmList { get; } = new List<PassiveMode>
        {
            new PassiveMode(NETWORK_FTP_MODE_N.NETWORK_FTP_MODE_NONE_USE),
            new PassiveMode(NETWORK_FTP_MODE_N.NETWORK_FTP_MODE_USE),
        };
        public List<FtpOption> FtopList { get; } = new List<FtpOption>
        {
            new FtpOption(NETWORK_FTP_OPTION_N.NETWORK_FTP_OPTION_NONE_OVERWRITE),
            new FtpOption(NETWORK_FTP_OPTION_N.NETWORK_FTP_OPTION_OVERWRITE),
        };
        public List<PathOption> FpopList { get; } = new List<PathOption>
        {
            new PathOption(NETWORK_FTP_PATH_OPTION_N.NETWORK_FTP_PATH_OPTION_NODATETIME),
            new PathOption(NETWORK_FTP_PATH_OPTION_N.NETWORK_FTP_PATH_OPTION_DATETIME),
        };
        /// <summary>
        /// 匿名 / ユーザー名とパスワード
        /// </summary>
        public List<CommonPickerListName> LoginMethodList { get; } = new List<CommonPickerListName>
        {
            new CommonPickerListName(AppResources.FTPSetting_Choice_Annonymous),
            new CommonPickerListName(AppResources.FTPSetting_Choice_LoginPassword),
        };
        public List<ProxyOption> FpssList { get; } = new List<ProxyOption>
        {
            new ProxyOption(NETWORK_PROXY_SERVER_N.NETWORK_PROXY_SERVER_NONE_USE),
            new ProxyOption(NETWORK_PROXY_SERVER_N.NETWORK_PROXY_SERVER_USE),
        };
        #endregion

        #region 選択
        /// <summary>
        /// Each picker setter ignores null and keeps the previous choice; any other value is stored
        /// and announced.
        /// </summary>
        public FtpMode SelectedFtpm
        {
            get { return _selectedFtpm; }
            set { if (value != null) { _selectedFtpm = value; NotifyPropertyChanged(nameof(SelectedFtpm)); } }
        }
        public FtpsTrust SelectedFsts
        {
            get { return _selectedFsts; }
            set { if (value != null) { _selectedFsts = value; NotifyPropertyChanged(nameof(SelectedFsts)); } }
        }
        public PassiveMode SelectedFttm
        {
            get { return _selectedFttm; }
            set { if (value != null) { _selectedFttm = value; NotifyPropertyChanged(nameof(SelectedFttm)); } }
        }
        public FtpOption SelectedFtop
        {
            get { return _selectedFtop; }
            set { if (value != null) { _selectedFtop = value; NotifyPropertyChanged(nameof(SelectedFtop)); } }
        }
        public PathOption SelectedFpop
        {
            get { return _selectedFpop; }
            set { if (value != null) { _selectedFpop = value; NotifyPropertyChanged(nameof(SelectedFpop)); } }
        }
        public ProxyOption SelectedFpss
        {
            get { return _selectedFpss; }
            set { if (value != null) { _selectedFpss = value; NotifyPropertyChanged(nameof(SelectedFpss)); } }
        }

        /// <summary>
        /// 匿名にするとユーザー名・パスワードを匿名用の値に、匿名から戻すと空にする
        /// </summary>
        public CommonPickerListName SelectedLoginMethod
        {
            get { return _selectedLoginMethod; }
            set
            {
                if (value == null || value == _selectedLoginMethod)
                {
                    return;
                }
                // Stored before the IsAnonymous check below, which reads the new value.
                _selectedLoginMethod = value;
                if (IsAnonymous)
                {
                    InputFtpUserName = ANONYMOUS_USER;
                    // The password comes from a freshly constructed FtfsBox, so it is the box's
                    // initial value.
                    InputFtpUserPass = new FtfsBox().Ftup;
                }
                else if (InputFtpUserName == ANONYMOUS_USER)
                {
                    // Reached only when leaving anonymous with the anonymous name still in place;
                    // any other name and its password are kept.
                    InputFtpUserName = "";
                    InputFtpUserPass = "";
                }
                // Raised after the input notifications, so the user fields already show their new
                // values.
                NotifyPropertyChanged(nameof(SelectedLoginMethod));
            }
        }

        /// <summary>
        /// These flags read the current selections and need them to be non-null.
        /// </summary>
        public bool IsFtp { get { return SelectedFtpm.Value == NETWORK_FTPS_MODE_N.NETWORK_FTPS_MODE_FTP; } }
        public bool IsFtps { get { return SelectedFtpm.Value == NETWORK_FTPS_MODE_N.NETWORK_FTPS_MODE_FTPS; } }
        public bool IsSftp { get { return SelectedFtpm.Value == NETWORK_FTPS_MODE_N.NETWORK_FTPS_MODE_SFTP; } }
        /// <summary>
        /// サーバーを信頼する場合に、その証明書ファイルを指定する
        /// </summary>
        public bool IsCertFileNeeded { get { return IsFtps && SelectedFsts.Value == NETWORK_FTPS_TRUST_N.NETWORK_FTPS_TRUST_AIRE_SERVER; } }
        /// <summary>
        /// Compares with the first list entry, the one that the constructor or the picker stores
        /// for anonymous login.
        /// </summary>
        public bool IsAnonymous { get { return SelectedLoginMethod == LoginMethodList[0]; } }
        public bool IsProxyEnabled { get { return SelectedFpss.Value == NETWORK_PROXY_SERVER_N.NETWORK_PROXY_ENABLE; } }
        public bool IsPassive { get { return SelectedFttm.Value == NETWORK_FTP_MODE_N.NETWORK_FTP_MODE_USE; } }
        #endregion

        #region 入力
        /// <summary>
        /// 証明書ファイルの場所（表示のみ。ボックスに項目はない）
        /// </summary>
        public string CertFilePath
        {
            // Without a chosen file, the getter returns the not-selected text and never null; Save
            // does not write this value.
            get { return _certFilePath ?? AppResources.FTPSetting_Msg_CertFileNotSelected; }
            set { _certFilePath = value; NotifyPropertyChanged(nameof(CertFilePath)); }
        }

        public string InputSFTPUserName { get { return inputs[nameof(InputSFTPUserName)]; } set { SetInput(nameof(InputSFTPUserName), value); } }
        public string InputSFTPUserPassword { get { return inputs[nameof(InputSFTPUserPassword)]; } set { SetInput(nameof(InputSFTPUserPassword), value); } }
        public string InputFTPServerName { get { return inputs[nameof(InputFTPServerName)]; } set { SetInput(nameof(InputFTPServerName), value); } }
        public string InputFTPServerPort { get { return inputs[nameof(InputFTPServerPort)]; } set { SetInput(nameof(InputFTPServerPort), value); } }
        public string InputFtpFolderPath { get { return inputs[nameof(InputFtpFolderPath)]; } set { SetInput(nameof(InputFtpFolderPath), value); } }
        public string InputFtpUserName { get { return inputs[nameof(InputFtpUserName)]; } set { SetInput(nameof(InputFtpUserName), value); } }
        public string InputFtpUserPass { get { return inputs[nameof(InputFtpUserPass)]; } set { SetInput(nameof(InputFtpUserPass), value); } }
        public string InputFTPProxyServerName { get { return inputs[nameof(InputFTPProxyServerName)]; } set { SetInput(nameof(InputFTPProxyServerName), value); } }
        public string InputFTPProxyServerPort { get { return inputs[nameof(InputFTPProxyServerPort)]; } set { SetInput(nameof(InputFTPProxyServerPort), value); } }

        private void SetInput(string inName, string inValue)
        {
            // A null from a binding is stored as empty, so the checks that read Length never see
            // null.
            inputs[inName] = inValue ?? "";
            // The key is also the property name, so the notification refreshes the matching
            // binding.
            NotifyPropertyChanged(inName);
        }
        #endregion

        #region エラーメッセージ
        /// <summary>
        /// Each message property reads the messages dictionary under its own name, the same name
        /// that SetMessage stores and notifies.
        /// </summary>
        public string SFTPUserNameInvalidMsg { get { return Message(nameof(SFTPUserNameInvalidMsg)); } }
        public string SFTPUserPassInvalidMsg { get { return Message(nameof(SFTPUserPassInvalidMsg)); } }
        public string FTPServerNameInvalidMsg { get { return Message(nameof(FTPServerNameInvalidMsg)); } }
        public string FTPServerPortInvalidMsg { get { return Message(nameof(FTPServerPortInvalidMsg)); } }
        public string FTPFolderPathInvalidMsg { get { return Message(nameof(FTPFolderPathInvalidMsg)); } }
        public string FTPUserNameInvalidMsg { get { return Message(nameof(FTPUserNameInvalidMsg)); } }
        public string FTPUserPassInvalidMsg { get { return Message(nameof(FTPUserPassInvalidMsg)); } }
        public string FTPProxyServerNameInvalidMsg { get { return Message(nameof(FTPProxyServerNameInvalidMsg)); } }
        public string FTPProxyServerPortInvalidMsg { get { return Message(nameof(FTPProxyServerPortInvalidMsg)); } }

        private string Message(string inName)
        {
            // Before any check has run, every message is empty.
            return messages.TryGetValue(inName, out string msg) ? msg : "";
        }

        /// <summary>
        /// チェック結果のメッセージを設定し、結果を返す
        /// </summary>
        private bool SetMessage(string inName, bool isValid, string inMessage)
        {
            // An empty message means valid, and returning isValid lets callers combine checks with
            // &.
            messages[inName] = isValid ? "" : inMessage;
            NotifyPropertyChanged(inName);
            return isValid;
        }
        #endregion

        #region 入力チェック
        public bool CheckAndSetSFTPUserName()
        {
            return SetMessage(nameof(SFTPUserNameInvalidMsg), NetworkCommonUtil.CheckAsciiNormalStrNoSpace(InputSFTPUserName), AppResources.COMMON_Msg_Invalid_Input);
        }

        public bool CheckAndSetSFTPUserPass()
        {
            return SetMessage(nameof(SFTPUserPassInvalidMsg), NetworkCommonUtil.IsOneByteChar(InputSFTPUserPassword), AppResources.COMMON_Msg_Error_InputPassword_2byte_short);
        }

        /// <summary>
        /// SFTP は IPv4 アドレス（クラス A～C）のみ、FTP/FTPS はスペースなしの半角 39 文字まで
        /// </summary>
        public bool CheckAndSetServerName()
        {
            if (IsSftp)
            {
                // An empty result means the address was rejected; otherwise the returned form
                // replaces the input, which raises its change notification.
                string ip = NetworkCommonUtil.CheckAndParseIPv4StrForSFTP(InputFTPServerName);
                if (ip != "")
                {
                    InputFTPServerName = ip;
                }
                // The message follows the same test, so an accepted address also clears an earlier
                // error.
                return SetMessage(nameof(FTPServerNameInvalidMsg), ip != "", AppResources.COMMON_Msg_Invalid_Input);
            }
            // For FTP and FTPS, a 40-character name fails on length alone, while a 39-character
            // name still has to pass the no-space ASCII check.
            return SetMessage(nameof(FTPServerNameInvalidMsg),
                InputFTPServerName.Length <= MAX_FTP_SERVER_NAME_SIZE && NetworkCommonUtil.CheckAsciiNormalStrNoSpace(InputFTPServerName),
                AppResources.COMMON_Msg_Invalid_Input);
        }

        public bool CheckAndSetServerPort()
        {
            // A null result marks an invalid port; a valid one is written back in the form the
            // helper returns.
            string port = NetworkCommonUtil.CheckPortNumberStr(InputFTPServerPort);
            if (port != null)
            {
                InputFTPServerPort = port;
            }
            return SetMessage(nameof(FTPServerPortInvalidMsg), port != null, AppResources.FTPSetting_Msg_InvalidPortNumber);
        }

        /// <summary>
        /// 空はフォルダ指定なし（FtfsBox の初期値）
        /// </summary>
        public bool CheckAndSetFolderPath()
        {
            // The empty test comes first, so an empty path never reaches CheckFolderPath.
            return SetMessage(nameof(FTPFolderPathInvalidMsg), InputFtpFolderPath == "" || NetworkCommonUtil.CheckFolderPath(InputFtpFolderPath), AppResources.FTPSetting_Msg_InvalidFolderPath);
        }

        public bool CheckAndSetFtpUserName()
        {
            return SetMessage(nameof(FTPUserNameInvalidMsg), NetworkCommonUtil.CheckAsciiNormalStrNoSpace(InputFtpUserName), AppResources.COMMON_Msg_Invalid_Input);
        }

        public bool CheckAndSetFtpUserPass()
        {
            return SetMessage(nameof(FTPUserPassInvalidMsg), NetworkCommonUtil.IsOneByteChar(InputFtpUserPass), AppResources.COMMON_Msg_Error_InputPassword_2byte_short);
        }

        /// <summary>
        /// Same rules as the FTP server name, including the 39-character limit.
        /// </summary>
        public bool CheckAndSetProxyServerName()
        {
            return SetMessage(nameof(FTPProxyServerNameInvalidMsg),
                InputFTPProxyServerName.Length <= MAX_FTP_SERVER_NAME_SIZE && NetworkCommonUtil.CheckAsciiNormalStrNoSpace(InputFTPProxyServerName),
                AppResources.COMMON_Msg_Invalid_Input);
        }

        public bool CheckAndSetProxyServerPort()
        {
            string port = NetworkCommonUtil.CheckPortNumberStr(InputFTPProxyServerPort);
            if (port != null)
            {
                InputFTPProxyServerPort = port;
            }
            return SetMessage(nameof(FTPProxyServerPortInvalidMsg), port != null, AppResources.FTPSetting_Msg_InvalidPortNumber);
        }

        /// <summary>
        /// 表示中の項目をすべてチェックする（全項目のメッセージを出すため途中で止めない）
        /// </summary>
        public bool CheckData()
        {
            // The non-short-circuit & runs every check so each field gets its message. For
            // example, a bad server name and a bad port both show their errors, and the result is
            // false.
            bool isValid = CheckAndSetServerName() & CheckAndSetServerPort() & CheckAndSetFolderPath();
            // SFTP checks its own login pair. FTP and FTPS check the user pair only for
            // non-anonymous login, because anonymous login fills fixed values.
            if (IsSftp)
            {
                isValid &= CheckAndSetSFTPUserName() & CheckAndSetSFTPUserPass();
            }
            else if (!IsAnonymous)
            {
                isValid &= CheckAndSetFtpUserName() & CheckAndSetFtpUserPass();
            }
            // Proxy fields are checked only for plain FTP with the proxy flag on.
            if (IsFtp && IsProxyEnabled)
            {
                isValid &= CheckAndSetProxyServerName() & CheckAndSetProxyServerPort();
            }
            return isValid;
        }
        #endregion

        /// <summary>
        /// 入力をモードのコンテナに書き込む
        /// </summary>
        public void Save()
        {
            // Save runs no checks; it writes the current selections and inputs as they are.
            container.Ftpm = SelectedFtpm.Value;
            container.Fsfs.Fsts = SelectedFsts.Value;

            FtfsBox ftfs = container.Ftfs;
            ftfs.Ftsn = InputFTPServerName;
            // Ports are stored as strings, either as typed or as normalized by the port checks.
            ftfs.Ftsp = InputFTPServerPort;
            ftfs.Fttm = SelectedFttm.Value;
            ftfs.Ftfp = InputFtpFolderPath;
            ftfs.Ftop = SelectedFtop.Value;
            ftfs.Fpop = SelectedFpop.Value;
            ftfs.Ftun = InputFtpUserName;
            ftfs.Ftup = InputFtpUserPass;
            // Proxy and SFTP fields are written in every mode, so values entered for another mode
            // are kept in the container as well.
            ftfs.Fpss = SelectedFpss.Value;
            ftfs.Fpsn = InputFTPProxyServerName;
            ftfs.Fpsp = InputFTPProxyServerPort;

            container.Sffs.Sfun = InputSFTPUserName;
            container.Sffs.Sfpw = InputSFTPUserPassword;
        }
    }
}
