/*
 * Builds a TCP/IP settings screen in code and binds every entry, picker and error label by
 * property path to one TCPIPSettingViewModel, which is also the BindingContext. Picker changes
 * show or hide the manual address and DNS frames by reading flags from that view model. When an
 * entry loses focus, the view model runs its check for that field, and the result appears in the
 * bound error label. Save runs a full check before saving and returning to the NWST page, while
 * cancel returns without saving.
 */
using System;


using Xamarin.Forms;



using Xamarin.Forms.Xaml;

using AppResources = CalsaRia.Properties.Resources;


namespace CalsaRia.TCPIPSetting
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TCPIPSettingMainView : ContentView
    {
        private ScrollView TCPIPScrollView;
        private StackLayout Ipv6Use_Setting;
        private Frame IPv4_IPSetting;
        private Entry Ipv4Adr_Entry;
        private Entry Ipv4Sbnm_Entry;
        private Entry Ipv4Gwad_Entry;
        private Frame IPv4DNSSetting;
        private Entry Ipv4Pdns_Entry;
        private Label IPv6_Label;
        private Frame IPv6_Frame;
        private Frame IPv6_IPSetting;
        private Entry Ipv6Adr_Entry;
        private Entry Ipv6pf_Entry;
        private Entry Ipv6gw_Entry;
        private Frame IPv6DNSSetting;
        private Entry Ipv6pd_Entry;

        /// <summary>
        /// One instance serves both the bindings and the event handlers, so the handlers read the
        /// same state the controls edit.
        /// </summary>
        private TCPIPSettingViewModel vm = new TCPIPSettingViewModel();

           public TCPIPSettingMainView ()
           {
               InitializeComponent ();
               // This is set after Content is built so every child inherits it and resolves its
               // bound path against vm.
               BindingContext = vm;
           }

        /// <summary>
        /// IPv6_Label and IPv6_Frame start hidden, but the four inner IP and DNS frames start
        /// visible until their picker handlers first run.
        /// </summary>
        private void InitializeComponent()
        {
            Ipv6Use_Setting = CreateRow(
                CreateLabel(AppResources.Box_Label_V6us, "labelProperty"),
                CreatePicker("IPv6UseChoiceList", "SelectedIPv6UseChoice", OnChangeIPv6UseChoice));

            Ipv4Adr_Entry = CreateEntry("InputIpv4AdrText", "entryNormal");
            Ipv4Sbnm_Entry = CreateEntry("InputIpv4SbnmText", "entryNormal");
            Ipv4Gwad_Entry = CreateEntry("InputIpv4GwadText", "entryNormal");

            IPv4_IPSetting = new Frame
            {
                OutlineColor = Color.Black,
                Content = new StackLayout
                {
                    Children =
                    {
                        CreateRow(
                            CreateLabel(AppResources.Box_Label_Ipad, "labelPropertyWide"),
                            Ipv4Adr_Entry,
                            CreateLabel(AppResources.TCPIPSetting_Label_IPv4_Addr_Example, "labelInputExample"),
                            CreateErrorLabel("Ipv4AdrInvalidMessage")),
                        CreateRow(
                            CreateLabel(AppResources.Box_Label_Sbnm, "labelPropertyWide"),
                            Ipv4Sbnm_Entry,
                            CreateLabel(AppResources.TCPIPSetting_Label_IPv4_Subnetmask_Example, "labelInputExample"),
                            CreateErrorLabel("Ipv4SbnmInvalidMessage")),
                        CreateRow(
                            CreateLabel(AppResources.Box_Label_Gwad, "labelPropertyWide"),
                            Ipv4Gwad_Entry,
                            CreateLabel(AppResources.TCPIPSetting_Label_IPv4_Gateway_Example, "labelInputExample"),
                            CreateErrorLabel("Ipv4GwadInvalidMessage"))
                    }
                }
            };

            Ipv4Pdns_Entry = CreateEntry("InputIpv4PdnsText", "entryNormal");

            IPv4DNSSetting = new Frame
            {
                OutlineColor = Color.Black,
                Content = CreateRow(
                    CreateLabel(AppResources.TCPIPSetting_Label_IPv4_DNS_Addr, "labelPropertyWide"),
                    Ipv4Pdns_Entry,
                    CreateLabel(AppResources.TCPIPSetting_Label_IPv4_DNS_Addr_Example, "labelInputExample"),
                    CreateErrorLabel("Ipv4PdnsInvalidMessage"))
            };

            var ipv4Frame = new Frame
            {
                Style = GetStyle("frameSection"),
                Content = new StackLayout
                {
                    Children =
                    {
                        CreateRow(
                            CreateLabel(AppResources.Box_Label_Ipat, "labelProperty"),
                            CreatePicker("IPv4AutoOrManualChoiceList", "SelectedIPv4AutoOrManualChoice", OnChangeIPv4AutoOrManualChoice)),
                        IPv4_IPSetting,
                        CreateRow(
                            CreateLabel(AppResources.Box_Label_Dnss, "labelProperty"),
                            CreatePicker("IPv4DNSChoiceList", "SelectedIPv4DNSChoice", OnChangeIPv4DNSChoice)),
                        IPv4DNSSetting
                    }
                }
            };

            IPv6_Label = CreateLabel(AppResources.TCPIPSetting_Label_IPv6Setting, "labelCategory");
            IPv6_Label.IsVisible = false;

            Ipv6Adr_Entry = CreateEntry("InputIpv6V6adText", "entryIPv6");
            Ipv6pf_Entry = CreateEntry("InputIpv6V6pfText", "entryNormal");
            Ipv6gw_Entry = CreateEntry("InputIpv6V6gwText", "entryIPv6");

            IPv6_IPSetting = new Frame
            {
                OutlineColor = Color.Black,
                Content = new StackLayout
                {
                    Children =
                    {
                        new StackLayout
                        {
                            Children =
                            {
                                CreateRow(
                                    CreateLabel(AppResources.Box_Label_V6ad, "labelPropertyWide"),
                                    Ipv6Adr_Entry,
                                    CreateErrorLabel("Ipv6V6adInvalidMessage")),
                                CreateExampleRow(AppResources.TCPIPSetting_Label_IPv6_Addr_Example)
                            }
                        },
                        new StackLayout
                        {
                            Orientation = StackOrientation.Vertical,
                            Children =
                            {
                                CreateRow(
                                    CreateLabel(AppResources.Box_Label_V6pf, "labelPropertyWide"),
                                    Ipv6pf_Entry,
                                    CreateErrorLabel("Ipv6V6pfInvalidMessage")),
                                CreateExampleRow(AppResources.TCPIPSetting_Label_IPv6_Prefix_Length_Range)
                            }
                        },
                        new StackLayout
                        {
                            Children =
                            {
                                CreateRow(
                                    CreateLabel(AppResources.Box_Label_V6gw, "labelPropertyWide"),
                                    Ipv6gw_Entry,
                                    CreateErrorLabel("Ipv6V6gwInvalidMessage")),
                                CreateExampleRow(AppResources.TCPIPSetting_Label_IPv6_Gateway_Example)
                            }
                        }
                    }
                }
            };

            Ipv6pd_Entry = CreateEntry("InputIpv6V6pdText", "entryIPv6");

            IPv6DNSSetting = new Frame
            {
                OutlineColor = Color.Black,
                Content = new StackLayout
                {
                    Children =
                    {
                        CreateRow(
                            CreateLabel(AppResources.TCPIPSetting_Label_IPv6_DNS_Addr, "labelPropertyWide"),
                            Ipv6pd_Entry,
                            CreateErrorLabel("Ipv6V6pdInvalidMessage")),
                        CreateExampleRow(AppResources.TCPIPSetting_Label_IPv6_DNS_Addr_Example)
                    }
                }
            };

            IPv6_Frame = new Frame
            {
                OutlineColor = Color.Black,
                IsVisible = false,
                Content = new StackLayout
                {
                    Children =
                    {
                        CreateRow(
                            CreateLabel(AppResources.Box_Label_Ivms, "labelProperty"),
                            CreatePicker("IPv6AutoOrManualChoiceList", "SelectedIPv6AutoOrManualChoice", OnChangeIPv6AutoOrManualChoice)),
                        IPv6_IPSetting,
                        CreateRow(
                            CreateLabel(AppResources.Box_Label_6dss, "labelProperty"),
                            CreatePicker("IPv6DNSChoiceList", "SelectedIPv6DNSChoice", OnChangeIPv6DNSChoice)),
                        IPv6DNSSetting
                    }
                }
            };

            TCPIPScrollView = new ScrollView
            {
                Style = GetStyle("scrollWindow"),
                Content = new Frame
                {
                    Style = GetStyle("frameSectionNoLine"),
                    Content = new StackLayout
                    {
                        Children =
                        {
                            Ipv6Use_Setting,
                            CreateLabel(AppResources.TCPIPSetting_Label_IPv4Setting, "labelCategory"),
                            ipv4Frame,
                            IPv6_Label,
                            IPv6_Frame
                        }
                    }
                }
            };

            var settingFrame = new Frame
            {
                Style = GetStyle("frameSectionNoLine"),
                Content = new StackLayout
                {
                    Children =
                    {
                        CreateLabel(AppResources.NwstSetting_Label_NwstSetting_TCPIP_Setting, "labelCategory"),
                        TCPIPScrollView
                    }
                }
            };

            var cancelButton = new Button
            {
                Text = AppResources.COMMON_Button_Cancel,
                Style = GetStyle("buttonSmall")
            };
            cancelButton.Clicked += OnCancelButtonClicked;

            var saveButton = new Button
            {
                Text = AppResources.COMMON_Button_Save,
                Style = GetStyle("buttonSmall")
            };
            saveButton.Clicked += OnSaveButtonClicked;

            var buttonArea = new StackLayout
            {
                Children =
                {
                    new Frame { Style = GetStyle("frameLine") },
                    new Frame
                    {
                        Style = GetStyle("frameSectionNoLine"),
                        Content = CreateRow(cancelButton, saveButton)
                    }
                }
            };

            Content = new StackLayout
            {
                Children =
                {
                    settingFrame,
                    buttonArea
                }
            };
        }

        private static Style GetStyle(string key)
        {
            // Styles come from the application-wide resource dictionary, so every key passed here
            // must be defined there.
            return (Style)Application.Current.Resources[key];
        }

        private static StackLayout CreateRow(params View[] children)
        {
            var row = new StackLayout { Orientation = StackOrientation.Horizontal };
            // Children are added in argument order, so they appear left to right.
            foreach (var child in children)
            {
                row.Children.Add(child);
            }
            return row;
        }

        private static Label CreateLabel(string text, string styleKey)
        {
            return new Label
            {
                Text = text,
                Style = GetStyle(styleKey)
            };
        }

        private static Label CreateErrorLabel(string messagePath)
        {
            var label = new Label { Style = GetStyle("labelInputErrMsg") };
            // The text shows whatever message property vm exposes under this path.
            label.SetBinding(Label.TextProperty, messagePath);
            return label;
        }

        private static StackLayout CreateExampleRow(string exampleText)
        {
            // The 270-wide empty box acts as an indent that pushes the example text past the label
            // column.
            var row = CreateRow(
                new BoxView { WidthRequest = 270d, HeightRequest = 25d },
                CreateLabel(exampleText, "labelInputExample"));
            // The negative top margin pulls the example line up under the row above it.
            row.Margin = new Thickness(0d, -5d, 0d, 5d);
            return row;
        }

        private Entry CreateEntry(string textPath, string styleKey)
        {
            var entry = new Entry { Style = GetStyle(styleKey) };
            entry.SetBinding(Entry.TextProperty, textPath);
            // All entries share one handler, which works out the field from the sender.
            entry.Unfocused += Entry_Unfocused;
            return entry;
        }

        private static Picker CreatePicker(string itemsPath, string selectedPath, EventHandler selectedIndexChanged)
        {
            var picker = new Picker
            {
                ItemDisplayBinding = new Binding("Name"),
                Style = GetStyle("pickerNormal")
            };
            picker.SetBinding(Picker.ItemsSourceProperty, itemsPath);
            picker.SetBinding(Picker.SelectedItemProperty, selectedPath);
            // The handlers read vm flags, so they rely on the SelectedItem binding having already
            // updated vm when this event fires.
            picker.SelectedIndexChanged += selectedIndexChanged;
            return picker;
        }

        private void OnChangeIPv6UseChoice(object sender, EventArgs e)
        {
            // The header and the frame use the same flag, so the IPv6 section appears and
            // disappears as one unit.
            IPv6_Label.IsVisible = vm.IsIPv6Use;
            IPv6_Frame.IsVisible = vm.IsIPv6Use;
        }

        private void OnChangeIPv4AutoOrManualChoice(object sender, EventArgs e)
        {
            IPv4_IPSetting.IsVisible = vm.IsIPv4Manual;
        }

        private void OnChangeIPv4DNSChoice(object sender, EventArgs e)
        {
            IPv4DNSSetting.IsVisible = vm.IsIPv4DNSManual;
        }

        private void OnChangeIPv6AutoOrManualChoice(object sender, EventArgs e)
        {
            IPv6_IPSetting.IsVisible = vm.IsIPv6Manual;
        }

        private void OnChangeIPv6DNSChoice(object sender, EventArgs e)
        {
            IPv6DNSSetting.IsVisible = vm.IsIPv6DNSManual;
        }

        private void OnCancelButtonClicked(object sender, EventArgs e)
        {
            // The edits live in the view model only, so the NWST being edited stays unchanged.
            PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_NWST;
            // NextPage is set before the pop, and the pop is not awaited.
            Navigation.PopAsync();
        }

        private async void OnSaveButtonClicked(object sender, EventArgs e)
        {
            // If the check fails, nothing is saved, the page stays open and only the alert is
            // shown.
            if (vm.CheckData())
            {
                vm.Save();
                PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_NWST;
                await Navigation.PopAsync();
            }
            else
            {
                await CommonMessageUtil.DisplayAlertDialog(AppResources.COMMON_Msg_CannotSaveTitle, AppResources.COMMON_Msg_CannotSaveMsg, AppResources.COMMON_Button_OK);
            }
        }

        private void Entry_Unfocused(object sender, FocusEventArgs e)
        {
            // A sender that matches none of these entries triggers no check, so any new entry
            // needs its own branch here.
            if (sender == Ipv4Adr_Entry) vm.CheckIpv4Adr();
            else if (sender == Ipv4Sbnm_Entry) vm.CheckIpv4Sbnm();
            else if (sender == Ipv4Gwad_Entry) vm.CheckIpv4Gwad();
            else if (sender == Ipv4Pdns_Entry) vm.CheckIpv4Pdns();
            else if (sender == Ipv6Adr_Entry) vm.CheckIpv6V6ad();
            else if (sender == Ipv6pf_Entry) vm.CheckIpv6V6pf();
            else if (sender == Ipv6gw_Entry) vm.CheckIpv6V6gw();
            else if (sender == Ipv6pd_Entry) vm.CheckIpv6V6pd();
        }
    }
}
