/*
 * Code-behind for the top screen. It binds a TopMainViewModel that holds the saved network
 * settings shown in a picker, and offers edit, new, wizard and delete actions. Before pushing an
 * edit or wizard page it records NextPage and ParentPage on the shared PageManager singleton. When
 * that page disappears, the list and button states are refreshed, but only if NextPage then reads
 * PAGE_TOP. Selection state and button enabling are kept in step through UpdateBtnAndSelectState.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalsaRia.Top
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TopMainView : ContentView
    {
        /// <summary>
        /// One view model per view serves as the binding context and is read by every handler, so
        /// the picker and the handlers share the same Items and SelectedItem.
        /// </summary>
        private TopMainViewModel vm = new TopMainViewModel();


        //---------------------------------------------------------------
        // Init.
        //---------------------------------------------------------------
        public TopMainView()
        {
            InitializeComponent();

            // The binding context is assigned after InitializeComponent, so the bindings declared
            // in XAML resolve against vm.
            this.BindingContext = vm;
            ShowBuildNumber();
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
        }

        private void ShowBuildNumber()
        {
            BuildNumberLabels.IsVisible = true;
        }

        //---------------------------------------------------------------
        // Event.
        //---------------------------------------------------------------
        private void OnEditNetworkSetting(object sender, EventArgs e)
        {
            vm.EditData();
            // These values are set before the push because NetworkSettingPage_Disappearing later
            // tests NextPage to decide whether to refresh.
            PageManager.Instance.NextPage   = PageManager.PAGE_TYPE.PAGE_NETWORK;
            PageManager.Instance.ParentPage = PageManager.PAGE_TYPE.PAGE_TOP;
            var networkSettingPage = new NetworkSetting.NetworkSettingMainPage();
            networkSettingPage.Disappearing += NetworkSettingPage_Disappearing;
            Navigation.PushAsync(networkSettingPage);
        }

        private void OnStartSettingWizard(object sender, EventArgs e)
        {
            // Unlike OnEditNetworkSetting, this calls EditNewData rather than EditData before the
            // page opens.
            vm.EditNewData();
            PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_WIZARD;
            PageManager.Instance.ParentPage = PageManager.PAGE_TYPE.PAGE_TOP;
            var networkSettingWizardPage = new NetworkSettingWizard.NetworkSettingWizardMainPage();
            networkSettingWizardPage.Disappearing += NetworkSettingPage_Disappearing;
            Navigation.PushAsync(networkSettingWizardPage);
        }

        private void OnEditNewNetworkSetting(object sender, EventArgs e)
        {
            vm.EditNewData();
            PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_NETWORK;
            PageManager.Instance.ParentPage= PageManager.PAGE_TYPE.PAGE_TOP;
            var networkSettingPage = new NetworkSetting.NetworkSettingMainPage();
            networkSettingPage.Disappearing += NetworkSettingPage_Disappearing;
            Navigation.PushAsync(networkSettingPage);
        }

        private async void OnDeleteNetworkSetting(object sender, EventArgs e)
        {
            // With nothing selected there is no name to confirm, so the handler returns before any
            // dialog is shown.
            if (vm.SelectedItem is null)
            {
                return;
            }

            var deleteDataName = vm.SelectedItem.Name_ForDisp;

            // The main page is disabled while the dialog is awaited, which blocks other input. It
            // is re-enabled whatever the answer.
            Application.Current.MainPage.IsEnabled = false;
            var result = await CommonMessageUtil.DisplayAlertDialog(
                Properties.Resources.COMMON_Button_DeleteSetting,
                Properties.Resources.TopNetworkSetting_Msg_DeleteSettingConfirm +"\n "+ deleteDataName,
                Properties.Resources.COMMON_Button_Delete,
                Properties.Resources.COMMON_Button_Cancel
            );
            Application.Current.MainPage.IsEnabled = true;
            // The setting is deleted only on a true result. The selection and buttons are then
            // recomputed to match the remaining items.
            if (result)
            {
                vm.Delete();
                UpdateBtnAndSelectState();
            }
        }

        private void NetworkSettingPage_Disappearing(object sender, EventArgs e)
        {
            // Any other NextPage value leaves the list and buttons untouched when the pushed page
            // goes away.
            if (PageManager.Instance.NextPage == PageManager.PAGE_TYPE.PAGE_TOP)
            {
                PageManager.Instance.CurrentPage = PageManager.PAGE_TYPE.PAGE_TOP;
                UpdateView();
                TopCameraViewInastance.updateCameraButtonState();
            }
        }

        private void SettingNamePicker_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateBtnAndSelectState();
        }


        //---------------------------
        //TopMain View
        public void UpdateView()
        {
            // The list is reloaded first because UpdateBtnAndSelectState reads vm.Items and
            // vm.SelectedItem.
            vm.ReloadItemList();

            UpdateBtnAndSelectState();
        }

        private void UpdateBtnAndSelectState()
        {
            //新設定情報が出来た場合、Pickerのボタンを有効化、IndexをんZEROにセットする
            //アイテムがまだ一つもない場合は、Pickerの中にItemがないので選択できるボタンを無効にする
            if (vm.SelectedItem == null)
            {
                // For example, with no selection and three items, the first item is selected and
                // the buttons are enabled. With zero items the buttons are disabled.
                if (vm.Items.Count > 0)
                {
                    this.SettingNamePicker.SelectedIndex = 0; //先の処理にてこのイベントが発生しSettingNamePicker_SelectedIndexChangedで処理されないのこの位置に記述する
                    vm.SelectedItem = vm.Items[0];
                    updateBtnStateOnNoData(true);
                }
                else
                {
                    updateBtnStateOnNoData(false);
                }
            }
            else
            {
                updateBtnStateOnNoData(true);
            }

            // The camera view's buttons are refreshed after every selection or list change, since
            // they may depend on the selected setting.
            TopCameraViewInastance.updateCameraButtonState();
        }

        private void updateBtnStateOnNoData(bool isSetEnable)
        {
            if (!isSetEnable)
            {
                updateBtnStateOnNoData(true);
            }
            // Edit, Delete and the overwrite button share one enabled state.
            EditNetworkSettingButton.IsEnabled = isSetEnable;
            DeleteNetworkSettingButton.IsEnabled = isSetEnable;

            //上書きボタン設定
            Button childbutton = (Button)TopFileViewInstance.FindByName("WriteToFileButton");
            // The overwrite button is looked up by name in TopFileViewInstance, and it is only
            // changed when that lookup finds it.
            if (childbutton != null)
            {
                childbutton.IsEnabled = isSetEnable;
            }
        }

        private void updateBtnStateOnReadOnly()
        {
            EditNetworkSettingButton.IsEnabled = true;
            EditNetworkSettingButton.IsEnabled = false;
        }
    }
}
