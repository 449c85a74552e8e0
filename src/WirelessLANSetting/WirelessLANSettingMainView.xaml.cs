/*
 * Edits one wireless LAN setting held in a WirelessLanSettingViewModel, showing or hiding the
 * input forms according to connection type, authentication and encryption. The constructor builds
 * the controls, binds the view model and sets the first visibility while onInitializing is true,
 * so the cascade of handlers it triggers keeps the stored password instead of clearing it.
 * OnChangeAuth sets whether Encryption_Form is visible before calling OnChangeEncryption, which
 * returns at once when that form is hidden. Save and cancel both set the page manager's NextPage
 * to PAGE_NWST before popping the page, and unfocusing an entry triggers the view model's check
 * for the SSID or the password.
 */
using static DotnetEdsNIFParse.NIFParseWrap;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalsaRia.WirelessLANSetting
{
    //--------------------------------------------------------------------------------
    //     WirelessLANSettingMainView : Wireless LAN 設定画面
    //--------------------------------------------------------------------------------
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class WirelessLANSettingMainView : ContentView
    {
        //--------------------------------------------------------------------------------
        //     変数宣言
        //--------------------------------------------------------------------------------

        //----------------------------------------<<< 編集領域用 >>>----------------------------------------
        WirelessLanSettingViewModel wirelessLanSettingViewModel = new WirelessLanSettingViewModel();

        // 初期化中フラグ
        private bool onInitializing = true;

        // 保存したかどうかのフラグ
        public bool isSaved = false;

        //--------------------------------------------------------------------------------
        //     クラス実装
        //--------------------------------------------------------------------------------

        //----------------------------------------<<< 生成処理 >>>----------------------------------------
        public WirelessLANSettingMainView()
        {
            // InitializeComponent creates the named forms that InitializeFormVisible changes, so
            // it must run first.
            InitializeComponent();
            BindingContext = wirelessLanSettingViewModel;

            // Runs while onInitializing is still true, so the handlers it calls leave the stored
            // password alone instead of calling ResetInputPassword.
            InitializeFormVisible();

            // From here on, any change of authentication or encryption that hides the password
            // field clears its value.
            onInitializing = false;
        }

        /// <summary>
        /// 画面初期化
        /// </summary>
        private void InitializeFormVisible()
        {
            // The connection type Ctyp picks the visible forms; for EAP only SSID and
            // authentication are fixed here, and the rest is decided by OnChangeAuth.
            if (wirelessLanSettingViewModel.EditingItem.Wset.Ctyp == NETWORK_WIRELESS_CONNECTION_N.NETWORK_WIRELESS_CONNECTION_N_EAP)
            {
                SSID_Form.IsVisible = true;
                Channel_Form.IsVisible = false;
                Auth_Form.IsVisible = true;
                Encryption_Form.IsVisible = false;
                PassFormat_Form.IsVisible = false;
                KeyIndex_Form.IsVisible = false;
                Pass_Form.IsVisible = false;

                // Auth_Form was just made visible, so OnChangeAuth passes its early return even
                // with null arguments.
                OnChangeAuth(null, null);

                return;
            }
            else if (wirelessLanSettingViewModel.EditingItem.Wset.Ctyp == NETWORK_WIRELESS_CONNECTION_N.NETWORK_WIRELESS_CONNECTION_N_WPS)
            {
                // WPS hides the SSID search button and shows channel and encryption; whether the
                // password field appears is left to OnChangeEncryption.
                SSID_Form.IsVisible = true;
                SSID_Button_Search.IsVisible = false;
                Channel_Form.IsVisible = true;
                Auth_Form.IsVisible = false;
                Encryption_Form.IsVisible = true;
                PassFormat_Form.IsVisible = false;
                KeyIndex_Form.IsVisible = false;
                Pass_Form.IsVisible = false;

                // Encryption_Form is now visible, so OnChangeEncryption goes on to its WPS branch.
                OnChangeEncryption(null, null);

                return;
            }
            else if (wirelessLanSettingViewModel.EditingItem.Wset.Ctyp == NETWORK_WIRELESS_CONNECTION_N.NETWORK_WIRELESS_CONNECTION_N_TRYING)
            {
                // The trying type shows only the SSID field, without its search button.
                SSID_Form.IsVisible = true;
                SSID_Button_Search.IsVisible = false;
                Channel_Form.IsVisible = false;
                Auth_Form.IsVisible = false;
                Encryption_Form.IsVisible = false;
                PassFormat_Form.IsVisible = false;
                KeyIndex_Form.IsVisible = false;
                Pass_Form.IsVisible = false;
                return;
            }

            // Any other connection type hides every input form.
            SSID_Form.IsVisible = false;
            Channel_Form.IsVisible = false;
            Auth_Form.IsVisible = false;
            Encryption_Form.IsVisible = false;
            PassFormat_Form.IsVisible = false;
            KeyIndex_Form.IsVisible = false;
            Pass_Form.IsVisible = false;
        }


        //----------------------------------------<<< ボタンクリック用メソッド >>>----------------------------------------
        void OnCancelButtonClicked(Object sender, EventArgs e)
        {
            // The view model's OnCancel runs before the page is popped, and NextPage is set just
            // as on a successful save.
            wirelessLanSettingViewModel.OnCancel();

            PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_NWST;

            Navigation.PopAsync();
        }

        async void OnSaveButtonClicked(Object sender, EventArgs e)
        {
            // Only data that passes CheckData is saved and closes the page; otherwise an alert is
            // shown and the page stays open for correction.
            if (wirelessLanSettingViewModel.CheckData())
            {
                wirelessLanSettingViewModel.OnSave();

                // Public flag for the caller, set only on the successful save path.
                isSaved = true;

                PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_NWST;

                Navigation.PopAsync();
            }
            else
            {
                await CommonMessageUtil.DisplayAlertDialog(Properties.Resources.COMMON_Msg_CannotSaveTitle, Properties.Resources.COMMON_Msg_CannotSaveMsg, Properties.Resources.COMMON_Button_OK);
            }
        }

        async void OnSearchSSID(Object sender, EventArgs e)
        {
            // The platform Wi-Fi implementation comes from DependencyService, and the SSIDs it
            // returns become the action sheet's options.
            IWifiFunctions wifiFunction = DependencyService.Get<IWifiFunctions>();
            List<string> ssids = wifiFunction.GetSSIDs();

            string decision = await CommonMessageUtil.DisplayActionSheetDialog(Properties.Resources.WirelessLANSetting_Msg_NearSSID, Properties.Resources.COMMON_Button_SearchRetry, Properties.Resources.COMMON_Button_Close, ssids.ToArray());
            // The returned text is compared with the button labels: retry waits 50 ms and calls
            // this handler again to open a fresh sheet, close does nothing, and any other text is
            // taken as the chosen SSID.
            if (decision.Equals(Properties.Resources.COMMON_Button_SearchRetry))
            {
                await Task.Delay(50);
                OnSearchSSID(sender, e);
            }
            else if (!(decision.Equals(Properties.Resources.COMMON_Button_Close)))
            {
                // Setting InputSSIDText on the view model updates the bound SSID field.
                wirelessLanSettingViewModel.InputSSIDText = decision;
            }
        }


        void OnChangeAuth(Object sender, EventArgs e)
        {
            // InitializeFormVisible makes Auth_Form visible only in its EAP branch, so the method
            // does nothing for other connection types.
            if (!Auth_Form.IsVisible)
            {
                return;
            }

            // A user change of authentication clears the password; during initialization the saved
            // one is kept.
            if (!onInitializing)
            {
                wirelessLanSettingViewModel.ResetInputPassword();
            }

            // SetEncryption is called on every pass that gets this far, before the authentication
            // value Wnau is read.
            wirelessLanSettingViewModel.SetEncryption();

            NETWORK_AUTHENTICATION_N auth_value = wirelessLanSettingViewModel.EditingItem.Wset.Wnau;

            // OPEN shows encryption and leaves the key fields to OnChangeEncryption, SHARED and
            // WPA2PSK show the password with their own styles, WPA2 hides all three, and any other
            // value changes nothing.
            switch (auth_value)
            {
                case NETWORK_AUTHENTICATION_N.NETWORK_AUTHENTICATION_N_OPEN:
                    Encryption_Form.IsVisible = true;
                    // OnChangeEncryption ignores its arguments, so both calls run the same logic;
                    // KeyIndex_Form is hidden between them, and the second call decides its final
                    // state, showing it again for WEP.
                    OnChangeEncryption(null, null);

                    KeyIndex_Form.IsVisible = false;
                    OnChangeEncryption(sender, e);

                    break;
                case NETWORK_AUTHENTICATION_N.NETWORK_AUTHENTICATION_N_SHARED:
                    // Encryption is hidden first, so the OnChangeEncryption call that follows
                    // returns at once.
                    Encryption_Form.IsVisible = false;
                    OnChangeEncryption(null, null);

                    KeyIndex_Form.IsVisible = true;
                    Pass_Form.IsVisible = true;

                    // The password style depends on the platform: macOS gets the Mac variant,
                    // while WPF and every other platform get the Win variant.
                    switch (Device.RuntimePlatform)
                    {
                        case Device.WPF:
                            Pass_Entry.Style = Application.Current.Resources["entryPassword26Win"] as Style;
                            break;
                        case Device.macOS:
                            Pass_Entry.Style = Application.Current.Resources["entryPassword26Mac"] as Style;
                            break;
                        default:
                            Pass_Entry.Style = Application.Current.Resources["entryPassword26Win"] as Style;
                            break;
                    }

                    break;
                case NETWORK_AUTHENTICATION_N.NETWORK_AUTHENTICATION_N_WPA2PSK:
                    Encryption_Form.IsVisible = false;
                    OnChangeEncryption(null, null);

                    KeyIndex_Form.IsVisible = false;
                    Pass_Form.IsVisible = true;

                    switch (Device.RuntimePlatform)
                    {
                        case Device.WPF:
                            Pass_Entry.Style = Application.Current.Resources["entryPassword64Win"] as Style;
                            break;
                        case Device.macOS:
                            Pass_Entry.Style = Application.Current.Resources["entryPassword64Mac"] as Style;
                            break;
                        default:
                            Pass_Entry.Style = Application.Current.Resources["entryPassword64Win"] as Style;
                            break;
                    }

                    break;

                case NETWORK_AUTHENTICATION_N.NETWORK_AUTHENTICATION_N_WPA2:
                    Encryption_Form.IsVisible = false;
                    OnChangeEncryption(null, null);

                    KeyIndex_Form.IsVisible = false;
                    // WPA2 without PSK needs neither a key index nor a password on this page.
                    Pass_Form.IsVisible = false;
                    break;
                // Other authentication values leave the forms as they are.
                default:
                    break;

            }
        }

        void OnChangeEncryption(Object sender, EventArgs e)
        {
            // The encryption form is shown only for EAP with OPEN authentication and for WPS, so
            // those are the only cases handled below.
            if (!Encryption_Form.IsVisible)
            {
                return;
            }

            if (wirelessLanSettingViewModel.EditingItem.Wset.Ctyp == NETWORK_WIRELESS_CONNECTION_N.NETWORK_WIRELESS_CONNECTION_N_EAP)
            {
                // Under EAP the key index and password are shown only for OPEN authentication with
                // WEP encryption (Wnab.Crtp).
                if ((wirelessLanSettingViewModel.EditingItem.Wset.Wnau == NETWORK_AUTHENTICATION_N.NETWORK_AUTHENTICATION_N_OPEN)
                && (wirelessLanSettingViewModel.EditingItem.Wset.Wnab.Crtp == NETWORK_ENCRYPTION_N.NETWORK_ENCRYPTION_N_WEP))
                {
                    KeyIndex_Form.IsVisible = true;
                    Pass_Form.IsVisible = true;

                    switch (Device.RuntimePlatform)
                    {
                        case Device.WPF:
                            Pass_Entry.Style = Application.Current.Resources["entryPassword26Win"] as Style;
                            break;
                        case Device.macOS:
                            Pass_Entry.Style = Application.Current.Resources["entryPassword26Mac"] as Style;
                            break;
                        default:
                            Pass_Entry.Style = Application.Current.Resources["entryPassword26Win"] as Style;
                            break;
                    }
                }
                else
                {
                    KeyIndex_Form.IsVisible = false;
                    Pass_Form.IsVisible = false;

                    // Hiding the fields clears the password, except while the page is being built.
                    if (!onInitializing)
                    {
                        wirelessLanSettingViewModel.ResetInputPassword();
                    }
                }
            }
            else if (wirelessLanSettingViewModel.EditingItem.Wset.Ctyp == NETWORK_WIRELESS_CONNECTION_N.NETWORK_WIRELESS_CONNECTION_N_WPS)
            {
                // For WPS the choice comes from SelectedWirelessEncryptionChoice; only NONE shows
                // the password, with the entryPassword8 style.
                if (wirelessLanSettingViewModel.SelectedWirelessEncryptionChoice.Value == NETWORK_ENCRYPTION_N.NETWORK_ENCRYPTION_N_NONE)
                {
                    Pass_Form.IsVisible = true;
                    Pass_Entry.Style = Application.Current.Resources["entryPassword8"] as Style;
                }
                else
                {
                    Pass_Form.IsVisible = false;
                    // As in the EAP branch, hiding the key field clears its value, except while the
                    // page is being built.
                    if (!onInitializing)
                    {
                        wirelessLanSettingViewModel.ResetInputPassword();
                    }
                }
            }

        }


        void Entry_Unfocused(object sender, FocusEventArgs e)
        {
            // One handler serves both entries; the cast assumes the sender is an Entry.
            Entry entry = (Entry)sender;

            if (entry == null)
            {
                return;
            }

            // Entries are told apart by StyleId: the SSID entry runs CheckAndSetSSID, the password
            // entry runs CheckAndSetPass, and any other entry is ignored.
            if (entry.StyleId.Equals(SSID_Entry.StyleId))
            {
                wirelessLanSettingViewModel.CheckAndSetSSID();
            }
            else if (entry.StyleId.Equals(Pass_Entry.StyleId))
            {
                wirelessLanSettingViewModel.CheckAndSetPass();
            }
        }
    }
}
