/*
 * Hosts the primary and secondary acts pickers on the network settings screen and keeps their
 * buttons and layout in step with the selection. The view makes its own view model its binding
 * context. The edit and add handlers set PageManager's NextPage and ParentPage, push an
 * ActsEditMainPage and subscribe to its Disappearing event. When that page disappears with
 * NextPage set to PAGE_NETWORK, the list is reloaded and the button states are rebuilt.
 * DataManager's isNotFtpData flag for the selected data decides whether primary edit and delete
 * are allowed.
 */
using CalsaRia.ActsEdit;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalsaRia.NetworkSetting
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NetworkSettingActsSettingView : ContentView
    {
        /// <summary>
        /// Created with the view and used as its binding context, so every handler reads and
        /// changes this one instance.
        /// </summary>
        NetworkSettingActsSettingViewModel vm = new NetworkSettingActsSettingViewModel();

        public NetworkSettingActsSettingView()
        {
            InitializeComponent();
            BindingContext = vm;
            InitSelect();
        }
        /// <summary>
        /// Chooses the first primary entry only when nothing is selected yet; for example, with
        /// three items and no selection the picker is set to index 0. An empty list is left
        /// unchanged.
        /// </summary>
        private void InitSelect()
        {
            if(vm.PrimarySelectedItem == null && vm.PrimaryItems.Count > 0)
            {
                PrimaryPicker.SelectedIndex = 0;
            }

        }

        /// <summary>
        /// Collapses the secondary form and gives the primary labels their Full styles. The
        /// validate button comes back when data is present or the selected data is not FTP. The
        /// view model releases the secondary only after the UI has been reset.
        /// </summary>
        private void OnReleaseSecondary(object sender, EventArgs e)
        {
            if (vm.IsDataEmptyCheck() == false || DataManager.Instance.SettingDataStore.SelectedData.isNotFtpData)
            {
                SetSecondaryValidateButton(true);
            }
            SecondoryActs_Form.IsVisible = false;
            PrimaryDescriptionTagActs.Style = Application.Current.Resources["labelDescriptionTagFull"] as Style;
            PrimaryDescriptionDataActs.Style = Application.Current.Resources["labelDescriptionDataFull"] as Style;

            vm.ReleaseSecondary();
        }

        /// <summary>
        /// The view model prepares a new entry before the editor opens, and the Disappearing
        /// handler refreshes this view on return.
        /// </summary>
        private void OnEditNewData(Object sender, EventArgs e)
        {
            vm.EditNewActsData();
            PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_ACTS;
            PageManager.Instance.ParentPage = PageManager.PAGE_TYPE.PAGE_NETWORK;
            ActsEditMainPage editActMainPage = new ActsEditMainPage();
            editActMainPage.Disappearing += NextPage_Disappearing;
            Navigation.PushAsync(editActMainPage);
        }

        /// <summary>
        /// Opens the editor only when the view model confirms it stored the primary index;
        /// otherwise the click does nothing.
        /// </summary>
        private void OnEditPrimary(object sender, EventArgs e)
        {
            if (vm.RememberPrimaryIndex())
            {
                PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_ACTS;
                PageManager.Instance.ParentPage = PageManager.PAGE_TYPE.PAGE_NETWORK;
                ActsEditMainPage editActMainPage = new ActsEditMainPage();
                editActMainPage.Disappearing += NextPage_Disappearing;
                Navigation.PushAsync(editActMainPage);
            }
        }
        /// <summary>
        /// Asks for confirmation and shows the item's display name. The empty check runs even if
        /// the user cancels. When no data remains, the primary buttons are disabled and the
        /// validate button is hidden.
        /// </summary>
        private async void OnDeletePrimary(object sender, EventArgs e)
        {
            if (vm.RememberPrimaryIndex())
            {
                ActsBox selectedItem = vm.PrimarySelectedItem;
                if (selectedItem == null)
                {
                    return;
                }
                string title = selectedItem.Anme_ForDisp;

                bool result = await CommonMessageUtil.DisplayAlertDialog(
                    Properties.Resources.COMMON_Button_DeleteSetting,
                    Properties.Resources.NetworkSettingActs_Msg_DeleteSettingCinfirm + "\n " + title,
                    Properties.Resources.COMMON_Button_Delete,
                    Properties.Resources.COMMON_Button_Cancel
                    );
                if (result)
                {
                    vm.DeletePrimaryItem(selectedItem);
                }
                if (vm.IsDataEmptyCheck())
                {
                    SetPrimaryButtonEnable(false);
                    SetSecondaryValidateButton(false);
                }
            }
        }
        /// <summary>
        /// Uses the secondary-specific Disappearing handler, which checks NextPage before
        /// delegating to the shared refresh.
        /// </summary>
        private void OnEditSecondary(object sender, EventArgs e)
        {
            if (vm.RememberSecondaryIndex())
            {
                PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_ACTS;
                PageManager.Instance.ParentPage = PageManager.PAGE_TYPE.PAGE_NETWORK;
                ActsEditMainPage editActMainPage = new ActsEditMainPage();
                editActMainPage.Disappearing += NextPage_DisappearingForEditSecondary;
                Navigation.PushAsync(editActMainPage);
            }
        }
        /// <summary>
        /// The selected item is read directly, with no index check. On confirm, only the secondary
        /// edit and delete buttons are disabled, and the form stays open.
        /// </summary>
        private async void OnDeleteSecondary(object sender, EventArgs e)
        {
            ActsBox selectedItem = vm.SecondarySelectedItem;
            if (selectedItem == null)
            {
                return;
            }
            string title = selectedItem.Anme_ForDisp;

            bool result = await CommonMessageUtil.DisplayAlertDialog(
                Properties.Resources.COMMON_Button_DeleteSetting,
                Properties.Resources.NetworkSettingNwst_Msg_DeleteSettingCinfirm + "\n " + title,
                Properties.Resources.COMMON_Button_Delete,
                Properties.Resources.COMMON_Button_Cancel
                );
            if (result)
            {
                vm.DeleteSecondaryItem(selectedItem);
                SetSecondaryButtonEnable(false);
            }
        }
        /// <summary>
        /// A selection shows the validate button when the secondary form is hidden. Edit and delete
        /// are enabled only for a selection on FTP data (isNotFtpData false). Any selection also
        /// asks the sibling network view to refresh its primary list.
        /// </summary>
        private void OnSelectPrimary(object sender, EventArgs e)
        {
            if (vm.PrimarySelectedItem != null && SecondoryActs_Form.IsVisible == false)
            {
                SetSecondaryValidateButton(true);
            }
            if (vm.PrimarySelectedItem != null && DataManager.Instance.SettingDataStore.SelectedData.isNotFtpData == false)
            {
                SetPrimaryButtonEnable(true);
            }
            else
            {
                SetPrimaryButtonEnable(false);
            }

            if (vm.PrimarySelectedItem != null)
            {
                var nwstView = this.Parent?.FindByName<NetworkSettingNwstSettingView>(nameof(NetworkSettingNwstSettingView));
                nwstView?.UpdatePrimaryNwstList();
            }
        }

        /// <summary>
        /// Choosing a secondary item enables its buttons and opens the secondary form. The sibling
        /// network list refreshes only when the primary item's mode is FTP.
        /// </summary>
        private void OnSelectSecondary(object sender, EventArgs e)
        {
            if(vm.SecondarySelectedItem != null)
            {
                SetSecondaryButtonEnable(true);
                OnValidateSecondary(sender,e);
            }
            else
            {
                SetSecondaryButtonEnable(false);
            }

            if (vm.PrimarySelectedItem?.Mode == DotnetEdsNIFParse.NIFParseWrap.NETWORK_COMMUNICATION_MODE_N.NETWORK_COMMUNICATION_MODE_FTP)
            {
                var nwstView = this.Parent?.FindByName<NetworkSettingNwstSettingView>(nameof(NetworkSettingNwstSettingView));
                nwstView?.UpdatePrimaryNwstList();
            }
        }

        /// <summary>
        /// Hides the validate button, shows the secondary form and narrows the primary labels to
        /// the Half styles, the reverse of OnReleaseSecondary.
        /// </summary>
        private void OnValidateSecondary(object sender, EventArgs e)
        {
            SetSecondaryValidateButton(false);
            SecondoryActs_Form.IsVisible = true;
            PrimaryDescriptionTagActs.Style = Application.Current.Resources["labelDescriptionTagHalf"] as Style;
            PrimaryDescriptionDataActs.Style = Application.Current.Resources["labelDescriptionDataHalf"] as Style;
        }

        /// <summary>
        /// Acts only when NextPage equals PAGE_NETWORK at the time the page disappears; in that
        /// case CurrentPage is set back to the network page.
        /// </summary>
        public void NextPage_Disappearing(object sender, EventArgs e)
        {
            if (PageManager.Instance.NextPage == PageManager.PAGE_TYPE.PAGE_NETWORK)
            {
                PageManager.Instance.CurrentPage = PageManager.PAGE_TYPE.PAGE_NETWORK;

                vm.ReloadItemList();
                if (vm.IsDataEmptyCheck() == false && DataManager.Instance.SettingDataStore.SelectedData.isNotFtpData == false)
                {
                    SetPrimaryButtonEnable(true);
                }
                else
                {
                    SetPrimaryButtonEnable(false);
                }


                // The validate button stays hidden while the secondary form is already open.
                if (vm.IsShowValidateSecondaryButton() == true && SecondoryActs_Form.IsVisible == false)
                {
                    SetSecondaryValidateButton(true);
                }
                else
                {
                    SetSecondaryValidateButton(false);
                }



                // A non-null sender means the call came from the page event, so the sibling
                // network view is told as well. Calling it with a null sender skips that
                // forwarding.
                if (sender != null)
                {
                    this.Parent?.FindByName<NetworkSettingNwstSettingView>(nameof(NetworkSettingNwstSettingView))?.NextPage_Disappearing(null, null);
                }
            }
        }

        private void NextPage_DisappearingForEditSecondary(object sender, EventArgs e)
        {
            if (PageManager.Instance.NextPage == PageManager.PAGE_TYPE.PAGE_NETWORK)
            {
                NextPage_Disappearing(sender, e);
            }
        }


        /// <summary>
        /// Saving is fully delegated to the view model.
        /// </summary>
        public void Save()
        {
            vm.Save();
        }

        /// <summary>
        /// Both primary Edit and Delete buttons end up with the value passed in.
        /// </summary>
        private void SetPrimaryButtonEnable(bool isSetEnable)
        {
            if (isSetEnable == false)
            {
                SetPrimaryButtonEnable(true);
            }
            EditPrimary_Button.IsEnabled = isSetEnable;
            DeletePrimary_Button.IsEnabled = isSetEnable;
        }
        /// <summary>
        /// Both secondary Edit and Delete buttons end up with the value passed in.
        /// </summary>
        private void SetSecondaryButtonEnable(bool isSetEnable)
        {
            if (isSetEnable == false)
            {
                SetSecondaryButtonEnable(true);
            }
            EditSecondary_Button.IsEnabled = isSetEnable;
            DeleteSecondary_Button.IsEnabled = isSetEnable;
        }

        private void SetSecondaryValidateButton(bool isVisible)
        {
            SecondaryValidateButton.IsVisible = isVisible;
        }
    }
}
