/*
 * Builds an FTP, FTPS and SFTP settings form in code and binds each picker, entry and message
 * label by path to an FtpSettingViewModel set as BindingContext. Whenever a new context arrives or
 * the mode, trust, login-method or proxy picker changes, UpdateForms re-reads the view model's
 * flags and shows or hides the matching rows. Leaving an entry runs that field's view-model check,
 * which fills the bound error label. The server refer button runs a dialog loop that walks the
 * server's folders, can create new ones, and writes the chosen path back into the view model.
 */
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using AppResources = CalsaRia.Properties.Resources;

namespace CalsaRia.FTPSetting
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FTPSettingMainView : ContentView
    {
        /// <summary>
        /// These fields hold the rows and controls that UpdateForms toggles and Entry_Unfocused
        /// compares against. They are only assigned in InitializeComponent, so that method must run
        /// before any handler or UpdateForms uses them.
        /// </summary>
        private StackLayout FTPS_TrustConfirm_Form;
        private Button FTPS_CertReferButton;
        private StackLayout FTPS_CertFileName;
        private StackLayout SFTP_UserName_Form;
        private Entry SFTPUserName_Entry;
        private StackLayout SFTP_UserPass_Form;
        private Entry SFTPUserPass_Entry;
        private Entry FTPServerName_Entry;
        private Entry FTPServerPort_Entry;
        private StackLayout FTP_PassiveMode_Form;
        private Entry FTPFolderPath_Entry;
        private Button FTP_Refer_Button;
        private ActivityIndicator FTP_ActivityIndicator;
        private StackLayout FTP_UserSetting_Form;
        private StackLayout FTP_UserName_Form;
        private Entry FTPUserName_Entry;
        private StackLayout FTP_UserPass_Form;
        private Entry FTPUserPass_Entry;
        private StackLayout FTP_ProxySetting_Form;
        private StackLayout FTP_ProxyServerName_Form;
        private Entry FTPProxyServerName_Entry;
        private StackLayout FTP_ProxyPortNumber_Form;
        private Entry FTPProxyPortNumber_Entry;

        public FTPSettingMainView()
        {
            // Calls the hand-written method below, which builds the whole control tree, rather
            // than loading markup.
            InitializeComponent();
        }

        /// <summary>
        /// Builds four stacked sections: mode, server, user and proxy. The certificate and SFTP
        /// rows start hidden until UpdateForms sets their real visibility. Each row is laid out as
        /// label, input, then a bound error-message label.
        /// </summary>
        private void InitializeComponent()
        {
            // Transfer mode and mode-specific settings
            var modePicker = CreatePicker("FtpmList", "SelectedFtpm");
            modePicker.SelectedIndexChanged += Picker_FtpModeChanged;
            var modeRow = CreateRow(
                CreateLabel(AppResources.Box_Label_Ftpm, "labelPropertyWide"),
                modePicker);

            var trustPicker = CreatePicker("FstsList", "SelectedFsts");
            trustPicker.SelectedIndexChanged += Picker_FtpsTrustChanged;
            FTPS_CertReferButton = new Button
            {
                Text = AppResources.FTPSetting_Button_OpenCertFile,
                Style = FindStyle("buttonNormal"),
                IsVisible = false
            };
            FTPS_CertReferButton.Clicked += OnReferCertFile;
            FTPS_TrustConfirm_Form = CreateRow(
                CreateLabel(AppResources.Box_Label_Fsts, "labelPropertyWide"),
                trustPicker,
                FTPS_CertReferButton);

            FTPS_CertFileName = CreateRow(
                CreateLabel(AppResources.FTPSetting_Label_CertFileLocation, "labelPropertyWide"),
                CreateBoundLabel("CertFilePath", "labelInputExample"));
            FTPS_CertFileName.IsVisible = false;

            SFTPUserName_Entry = CreateEntry("InputSFTPUserName", PlatformStyle("entryUserName32Mac", "entryUserName32Win"));
            SFTP_UserName_Form = CreateRow(
                CreateLabel(AppResources.Box_Label_Sfun, "labelPropertyWide"),
                SFTPUserName_Entry,
                CreateBoundLabel("SFTPUserNameInvalidMsg", "labelInputErrMsg"));
            SFTP_UserName_Form.IsVisible = false;

            SFTPUserPass_Entry = CreateEntry("InputSFTPUserPassword", PlatformStyle("entryPassword32Mac", "entryPassword32Win"));
            SFTP_UserPass_Form = CreateRow(
                CreateLabel(AppResources.Box_Label_Sfpw, "labelPropertyWide"),
                SFTPUserPass_Entry,
                CreateBoundLabel("SFTPUserPassInvalidMsg", "labelInputErrMsg"));
            SFTP_UserPass_Form.IsVisible = false;

            var modeSection = new StackLayout
            {
                Children = { modeRow, FTPS_TrustConfirm_Form, FTPS_CertFileName, SFTP_UserName_Form, SFTP_UserPass_Form }
            };

            // Server settings
            FTPServerName_Entry = CreateEntry("InputFTPServerName", PlatformStyle("entryUserName39Mac", "entryUserName39Win"));
            var serverNameRow = CreateRow(
                CreateLabel(AppResources.Box_Label_Ftsn, "labelProperty"),
                FTPServerName_Entry,
                CreateBoundLabel("FTPServerNameInvalidMsg", "labelInputErrMsg"));

            FTPServerPort_Entry = CreateEntry("InputFTPServerPort", FindStyle("entryNormal"));
            var serverPortRow = CreateRow(
                CreateLabel(AppResources.Box_Label_Ftsp, "labelProperty"),
                FTPServerPort_Entry,
                CreateBoundLabel("FTPServerPortInvalidMsg", "labelInputErrMsg"));

            FTP_PassiveMode_Form = CreateRow(
                CreateLabel(AppResources.Box_Label_Fttm, "labelProperty"),
                CreatePicker("FttmList", "SelectedFttm"));

            FTPFolderPath_Entry = CreateEntry("InputFtpFolderPath", PlatformStyle("entryMax128Mac", "entryMax128Win"));
            FTP_Refer_Button = new Button
            {
                Text = AppResources.FTPSetting_Button_Server_Refer,
                Style = FindStyle("buttonSmall")
            };
            FTP_Refer_Button.Clicked += OnReferFtpServer;
            FTP_ActivityIndicator = new ActivityIndicator
            {
                IsVisible = false,
                IsRunning = false,
                Color = Color.Lime,
                WidthRequest = 50d
            };
            var folderRow = CreateRow(
                CreateLabel(AppResources.Box_Label_Ftfp, "labelProperty"),
                FTPFolderPath_Entry,
                FTP_Refer_Button,
                FTP_ActivityIndicator,
                CreateBoundLabel("FTPFolderPathInvalidMsg", "labelInputErrMsg"));

            var overwriteRow = CreateRow(
                CreateLabel(AppResources.Box_Label_Ftop, "labelProperty"),
                CreatePicker("FtopList", "SelectedFtop"));

            var optionRow = CreateRow(
                CreateLabel(AppResources.Box_Label_Fpop, "labelProperty2Line"),
                CreatePicker("FpopList", "SelectedFpop"));

            var serverSection = new StackLayout
            {
                Children =
                {
                    CreateLabel(AppResources.FTPSetting_Label_Server, "labelCategory"),
                    new Frame
                    {
                        Style = FindStyle("frameSection"),
                        Content = new StackLayout
                        {
                            Children = { serverNameRow, serverPortRow, FTP_PassiveMode_Form, folderRow, overwriteRow, optionRow }
                        }
                    }
                }
            };

            // User settings
            var loginMethodPicker = CreatePicker("LoginMethodList", "SelectedLoginMethod");
            loginMethodPicker.SelectedIndexChanged += Picker_LoginMethodChanged;
            var loginMethodRow = CreateRow(
                CreateLabel(AppResources.FTPSetting_Label_LoginMethod, "labelProperty"),
                loginMethodPicker);

            FTPUserName_Entry = CreateEntry("InputFtpUserName", PlatformStyle("entryUserName32Mac", "entryUserName32Win"));
            FTP_UserName_Form = CreateRow(
                CreateLabel(AppResources.Box_Label_Ftun, "labelProperty"),
                FTPUserName_Entry,
                CreateBoundLabel("FTPUserNameInvalidMsg", "labelInputErrMsg"));

            FTPUserPass_Entry = CreateEntry("InputFtpUserPass", PlatformStyle("entryPassword32Mac", "entryPassword32Win"));
            FTP_UserPass_Form = CreateRow(
                CreateLabel(AppResources.Box_Label_Ftup, "labelProperty"),
                FTPUserPass_Entry,
                CreateBoundLabel("FTPUserPassInvalidMsg", "labelInputErrMsg"));

            FTP_UserSetting_Form = new StackLayout
            {
                Children =
                {
                    CreateLabel(AppResources.FTPSetting_Label_User, "labelCategory"),
                    new Frame
                    {
                        Style = FindStyle("frameSection"),
                        Content = new StackLayout
                        {
                            Children = { loginMethodRow, FTP_UserName_Form, FTP_UserPass_Form }
                        }
                    }
                }
            };

            // Proxy settings
            var proxyPicker = CreatePicker("FpssList", "SelectedFpss");
            proxyPicker.SelectedIndexChanged += OnSelectFtpProxySetting;
            var proxyRow = CreateRow(
                CreateLabel(AppResources.Box_Label_Fpss, "labelProperty2Line"),
                proxyPicker);

            FTPProxyServerName_Entry = CreateEntry("InputFTPProxyServerName", PlatformStyle("entryUserName39Mac", "entryUserName39Win"));
            FTP_ProxyServerName_Form = CreateRow(
                CreateLabel(AppResources.Box_Label_Fpsn, "labelProperty2Line"),
                FTPProxyServerName_Entry,
                CreateBoundLabel("FTPProxyServerNameInvalidMsg", "labelInputErrMsg"));

            FTPProxyPortNumber_Entry = CreateEntry("InputFTPProxyServerPort", FindStyle("entryNormal"));
            FTP_ProxyPortNumber_Form = CreateRow(
                CreateLabel(AppResources.Box_Label_Fpsp, "labelProperty2Line"),
                FTPProxyPortNumber_Entry,
                CreateBoundLabel("FTPProxyServerPortInvalidMsg", "labelInputErrMsg"));

            FTP_ProxySetting_Form = new StackLayout
            {
                Children =
                {
                    CreateLabel(AppResources.FTPSetting_Label_Proxy, "labelCategory"),
                    new Frame
                    {
                        Style = FindStyle("frameSection"),
                        Content = new StackLayout
                        {
                            Children = { proxyRow, FTP_ProxyServerName_Form, FTP_ProxyPortNumber_Form }
                        }
                    }
                }
            };

            Content = new Frame
            {
                Style = FindStyle("frameSection"),
                Content = new StackLayout
                {
                    Children = { modeSection, serverSection, FTP_UserSetting_Form, FTP_ProxySetting_Form }
                }
            };
        }

        private static Style FindStyle(string key)
        {
            // The key must exist in the application's resources and refer to a Style.
            return (Style)Application.Current.Resources[key];
        }

        private static Style PlatformStyle(string macKey, string wpfKey)
        {
            // On any platform other than macOS or WPF the style is null, so the control keeps its
            // default look.
            switch (Device.RuntimePlatform)
            {
                case Device.macOS:
                    return FindStyle(macKey);
                case Device.WPF:
                    return FindStyle(wpfKey);
                default:
                    return null;
            }
        }

        private static StackLayout CreateRow(params View[] children)
        {
            var row = new StackLayout { Orientation = StackOrientation.Horizontal };
            // Children are added in argument order, which fixes the left-to-right order within the
            // row.
            foreach (var child in children)
            {
                row.Children.Add(child);
            }
            return row;
        }

        private static Label CreateLabel(string text, string styleKey)
        {
            return new Label { Text = text, Style = FindStyle(styleKey) };
        }

        private static Label CreateBoundLabel(string path, string styleKey)
        {
            var label = new Label();
            // The path is resolved against the inherited BindingContext, so the label follows the
            // view model's message property.
            label.SetBinding(Label.TextProperty, path);
            label.Style = FindStyle(styleKey);
            return label;
        }

        private static Picker CreatePicker(string itemsPath, string selectedPath)
        {
            var picker = new Picker();
            picker.SetBinding(Picker.ItemsSourceProperty, itemsPath);
            picker.SetBinding(Picker.SelectedItemProperty, selectedPath);
            // Each list item is shown by its Name property.
            picker.ItemDisplayBinding = new Binding("Name");
            picker.Style = FindStyle("pickerNormal");
            return picker;
        }

        private Entry CreateEntry(string textPath, Style style)
        {
            var entry = new Entry();
            entry.SetBinding(Entry.TextProperty, textPath);
            // Every entry shares this one Unfocused handler, which picks the check to run by
            // comparing the sender.
            entry.Unfocused += Entry_Unfocused;
            entry.Style = style;
            return entry;
        }

        private FtpSettingViewModel ViewModel
        {
            // Null when the context is missing or is not an FtpSettingViewModel; UpdateForms
            // returns early in that case.
            get { return BindingContext as FtpSettingViewModel; }
        }

        protected override void OnBindingContextChanged()
        {
            base.OnBindingContextChanged();
            // Visibility is reapplied so the form matches the newly attached view model.
            UpdateForms();
        }

        /// <summary>
        /// FTP モード・信頼設定・ログイン方法・プロキシ設定に合わせて入力欄を表示する
        /// （FTP：パッシブ・ユーザー・プロキシ、FTPS：信頼設定と証明書・パッシブ・ユーザー、SFTP：SFTP ユーザーとパスワード）
        /// </summary>
        private void UpdateForms()
        {
            // For example, when IsSftp is true the SFTP name and password rows appear and the
            // passive row and user section are hidden. The FTP name and password rows sit inside
            // the user section, so they stay out of view while it is hidden, whatever IsAnonymous
            // says.
            var fvm = ViewModel;
            if (fvm == null)
            {
                return;
            }
            FTPS_TrustConfirm_Form.IsVisible = fvm.IsFtps;
            FTPS_CertReferButton.IsVisible = fvm.IsCertFileNeeded;
            FTPS_CertFileName.IsVisible = fvm.IsCertFileNeeded;
            SFTP_UserName_Form.IsVisible = fvm.IsSftp;
            SFTP_UserPass_Form.IsVisible = fvm.IsSftp;
            FTP_PassiveMode_Form.IsVisible = !fvm.IsSftp;
            FTP_UserSetting_Form.IsVisible = !fvm.IsSftp;
            FTP_UserName_Form.IsVisible = !fvm.IsAnonymous;
            FTP_UserPass_Form.IsVisible = !fvm.IsAnonymous;
            FTP_ProxySetting_Form.IsVisible = fvm.IsFtp;
            FTP_ProxyServerName_Form.IsVisible = fvm.IsProxyEnabled;
            FTP_ProxyPortNumber_Form.IsVisible = fvm.IsProxyEnabled;
        }

        private void Picker_FtpModeChanged(object sender, System.EventArgs e)
        {
            UpdateForms();
        }

        private void Picker_FtpsTrustChanged(object sender, System.EventArgs e)
        {
            UpdateForms();
        }

        private void Picker_LoginMethodChanged(object sender, System.EventArgs e)
        {
            UpdateForms();
        }

        private void OnSelectFtpProxySetting(object sender, System.EventArgs e)
        {
            UpdateForms();
        }

        /// <summary>
        /// 証明書ファイルを選ぶ
        /// </summary>
        private void OnReferCertFile(object sender, System.EventArgs e)
        {
            // The path is stored only when the call reports ENST_ERROR_OK; any other result leaves
            // CertFilePath unchanged.
            ENSTError error = DependencyService.Get<IFileManager>().FilepathForCert(null, out string path);
            if (error.ErrorCode == ENSTError.ERROR_CODE.ENST_ERROR_OK)
            {
                ViewModel.CertFilePath = path;
            }
        }

        /// <summary>
        /// サーバーのフォルダをたどって選び、フォルダパスに入れる
        /// </summary>
        private async void OnReferFtpServer(object sender, System.EventArgs e)
        {
            var fvm = ViewModel;
            // The non-short-circuit & runs both checks, so both error messages are updated before
            // the method gives up.
            if (!(fvm.CheckAndSetServerName() & fvm.CheckAndSetServerPort()))
            {
                return;
            }
            // SFTP uses the SFTP credentials; the other modes use the FTP credentials together
            // with the passive and FTPS flags.
            var browser = fvm.IsSftp
                ? new FtpFolderBrowser(fvm.InputFTPServerName, fvm.InputFTPServerPort, fvm.InputSFTPUserName, fvm.InputSFTPUserPassword)
                : new FtpFolderBrowser(fvm.InputFTPServerName, fvm.InputFTPServerPort, fvm.InputFtpUserName, fvm.InputFtpUserPass, fvm.IsPassive, fvm.IsFtps);

            // 入力中のパスから始める
            var folders = new List<string>();
            // Browsing starts from the typed path only if it passes the check; otherwise it starts
            // at the root. For example, "/a//b/" splits into "a" and "b", giving "/a/b".
            if (NetworkCommonUtil.CheckFolderPath(fvm.InputFtpFolderPath))
            {
                folders.AddRange(fvm.InputFtpFolderPath.Split(new[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries));
            }

            while (true)
            {
                // With no folders this yields "/", the root.
                string currentPath = "/" + string.Join("/", folders);
                SetServerAccessing(true);
                // The indicator stays on and the button stays disabled while the listing is
                // fetched.
                List<string> subFolders = await browser.GetFolders(currentPath);
                SetServerAccessing(false);
                // A null list means the listing failed, and browsing ends without changing the
                // path.
                if (subFolders == null)
                {
                    await CommonMessageUtil.DisplayAlertDialog(AppResources.FTPSetting_Button_Server_Refer, AppResources.FTPSetting_Msg_NoGetFolderList, AppResources.COMMON_Button_OK);
                    return;
                }

                // Subfolder names come first, followed by the three fixed choices. Because the
                // fixed labels are compared first, they take precedence over any folder that
                // shares one of their names.
                var buttons = new List<string>(subFolders) { AppResources.COMMON_Button_UpFolder, AppResources.FTPSetting_Select_CreateNewFolder, AppResources.COMMON_Button_Decide };
                string answer = await CommonMessageUtil.DisplayActionSheetDialog(AppResources.FTPSetting_Msg_SelectingFolder + "\n" + currentPath,
                    AppResources.COMMON_Button_Cancel, null, buttons.ToArray());

                if (answer == AppResources.COMMON_Button_Decide)
                {
                    fvm.InputFtpFolderPath = currentPath;
                    fvm.CheckAndSetFolderPath();
                    return;
                }
                else if (answer == AppResources.COMMON_Button_UpFolder)
                {
                    // At the root there is nothing to remove, so the same level is listed again
                    // after the alert.
                    if (folders.Count == 0)
                    {
                        await CommonMessageUtil.DisplayAlertDialog(AppResources.FTPSetting_Button_Server_Refer, AppResources.FTPSetting_Msg_NoUpperFolder, AppResources.COMMON_Button_OK);
                    }
                    else
                    {
                        folders.RemoveAt(folders.Count - 1);
                    }
                }
                else if (answer == AppResources.FTPSetting_Select_CreateNewFolder)
                {
                    EntryAleartResult result = await DependencyService.Get<IEntryAlertService>().Show(AppResources.FTPSetting_Msg_NewFolderName,
                        AppResources.FTPSetting_Msg_PleaseInputNewFolderName, AppResources.COMMON_Button_OK, AppResources.COMMON_Button_Cancel);
                    // Cancelling the name prompt returns to the listing of the same folder.
                    if (result.PressedButtonTitle != AppResources.COMMON_Button_OK)
                    {
                        continue;
                    }
                    if (!NetworkCommonUtil.CheckFolderName(result.Text))
                    {
                        await CommonMessageUtil.DisplayAlertDialog(AppResources.FTPSetting_Select_CreateNewFolder, AppResources.FTPSetting_Msg_InvalidFolderName, AppResources.COMMON_Button_OK);
                        continue;
                    }
                    SetServerAccessing(true);
                    // TrimEnd keeps the root from doubling the slash: "/" plus "new" gives "/new",
                    // and "/a" gives "/a/new".
                    bool isCreated = await browser.MakeDirectory(currentPath.TrimEnd('/') + "/" + result.Text);
                    SetServerAccessing(false);
                    if (isCreated)
                    {
                        // 作ったフォルダに入る
                        folders.Add(result.Text);
                    }
                    else
                    {
                        await CommonMessageUtil.DisplayAlertDialog(AppResources.FTPSetting_Select_CreateNewFolder, AppResources.COMMON_Msg_Error, AppResources.COMMON_Button_OK);
                    }
                }
                else if (subFolders.Contains(answer))
                {
                    // Descends into the chosen subfolder, and the next pass lists it.
                    folders.Add(answer);
                }
                else
                {
                    // キャンセル：入力は変えない
                    return;
                }
            }
        }

        /// <summary>
        /// サーバー通信中はインジケーターを表示し、参照ボタンを押せなくする
        /// </summary>
        private void SetServerAccessing(bool isAccessing)
        {
            // Disabling the refer button keeps a second browse from starting while a request is
            // still pending.
            FTP_ActivityIndicator.IsVisible = isAccessing;
            FTP_ActivityIndicator.IsRunning = isAccessing;
            FTP_Refer_Button.IsEnabled = !isAccessing;
        }

        /// <summary>
        /// 入力欄を離れたときにその値をチェックする
        /// </summary>
        private void Entry_Unfocused(object sender, FocusEventArgs e)
        {
            var fvm = ViewModel;
            // Only the entry that lost focus is checked; a sender that matches none of these
            // entries is ignored.
            if (sender == SFTPUserName_Entry) { fvm.CheckAndSetSFTPUserName(); }
            else if (sender == SFTPUserPass_Entry) { fvm.CheckAndSetSFTPUserPass(); }
            else if (sender == FTPServerName_Entry) { fvm.CheckAndSetServerName(); }
            else if (sender == FTPServerPort_Entry) { fvm.CheckAndSetServerPort(); }
            else if (sender == FTPFolderPath_Entry) { fvm.CheckAndSetFolderPath(); }
            else if (sender == FTPUserName_Entry) { fvm.CheckAndSetFtpUserName(); }
            else if (sender == FTPUserPass_Entry) { fvm.CheckAndSetFtpUserPass(); }
            else if (sender == FTPProxyServerName_Entry) { fvm.CheckAndSetProxyServerName(); }
            else if (sender == FTPProxyPortNumber_Entry) { fvm.CheckAndSetProxyServerPort(); }
        }
    }
}
