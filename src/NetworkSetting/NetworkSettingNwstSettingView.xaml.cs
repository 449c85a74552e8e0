/*
 * Manages a network settings panel made of a primary item picker and a secondary form, with edit
 * and delete buttons for each, all backed by one view model. Edit actions record the target page,
 * the parent page and a new-or-existing flag on the shared PageManager singleton, then push
 * NwstSettingMainPage and subscribe to its Disappearing event. When that page disappears with
 * NextPage set back to PAGE_NETWORK, the view reloads the item list and recomputes which buttons
 * are enabled or visible. Showing or hiding the secondary form also switches the primary
 * description labels between Half and Full styles.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalsaRia.NetworkSetting
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NetworkSettingNwstSettingView : ContentView
    {
        /// <summary>
        /// The single view model that holds the item lists and selections, shared by the XAML
        /// bindings and this code-behind.
        /// </summary>
        NetworkSettingNwstSettingViewModel vm = new NetworkSettingNwstSettingViewModel();

        public NetworkSettingNwstSettingView()
        {
            InitializeComponent();

            this.BindingContext = vm;

            // This must run after InitializeComponent because it sets PrimaryPicker, which exists
            // only once the XAML is loaded.
            InitSelect();
        }

        /// <summary>
        /// Selects the first item only when the list is non-empty and nothing is selected yet.
        /// Setting SelectedIndex raises OnSelectPrimary, which enables the primary buttons.
        /// </summary>
        private void InitSelect()
        {
            if (vm.PrimarySelectedItem == null && vm.PrimaryItems.Count > 0)
            {
                PrimaryPicker.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Hides the secondary form and widens the primary description labels to the Full styles.
        /// The validate button reappears only when the view model reports data, and the view
        /// model's secondary state is released last.
        /// </summary>
        private void OnReleaseSecondary(object sender, EventArgs e)
        {

            if (vm.IsDataEmptyCheck() == false)
            {
                this.SetSecondaryValidateButton(true);
            }

            SecondoryNwst_Form.IsVisible = false;
            PrimaryDescriptionTagNwst.Style = Application.Current.Resources["labelDescriptionTagFull"] as Style;
            PrimaryDescriptionDataNwst.Style = Application.Current.Resources["labelDescriptionDataFull"] as Style;

            vm.ReleaseSecondary();
        }

        private void OnEditNewNwstData(object sender, EventArgs e)
        {
            vm.EditNewNwstData();

            // These PageManager fields are set before PushAsync so the pushed page can read them.
            // IsNwstSettingNew true marks a new entry, as opposed to the edit paths, which set it
            // false.
            PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_NWST;
            PageManager.Instance.ParentPage = PageManager.PAGE_TYPE.PAGE_NETWORK;
            PageManager.Instance.IsNwstSettingNew = true;
            var next = new NwstSetting.NwstSettingMainPage();
            next.Disappearing += NextPage_Disappearing;
            Navigation.PushAsync(next);
        }

        private void OnEditPrimary(object sender, EventArgs e)
        {
            // SelectPrimaryIndex gates the navigation, so when it returns false nothing is pushed.
            if (vm.SelectPrimaryIndex())
            {
                PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_NWST;
                PageManager.Instance.ParentPage = PageManager.PAGE_TYPE.PAGE_NETWORK;
                PageManager.Instance.IsNwstSettingNew = false;
                var next = new NwstSetting.NwstSettingMainPage();
                next.Disappearing += NextPage_Disappearing;
                Navigation.PushAsync(next);
            }
        }

        /// <summary>
        /// The handler is async void because it must await the confirmation dialog.
        /// </summary>
        private async void OnDeletePrimary(object sender, EventArgs e)
        {
            if (vm.SelectPrimaryIndex())
            {
                var selItem = vm.PrimarySelectedItem;
                if (selItem == null)
                {
                    return;
                }

                string title = selItem.Nmme_ForDisp;
                // The message is the confirmation text, then a newline and a space, then the
                // item's display name.
                bool result = await CommonMessageUtil.DisplayAlertDialog(Properties.Resources.COMMON_Button_DeleteSetting, Properties.Resources.NetworkSettingNwst_Msg_DeleteSettingCinfirm + "\n " + title,
                    Properties.Resources.COMMON_Button_Delete, Properties.Resources.COMMON_Button_Cancel);
                if (result == true)
                {
                    vm.DeleteItem(selItem);
                }

                // This check runs whether or not the delete was confirmed. When no data is left,
                // the primary buttons are disabled and the validate button is hidden.
                if (vm.IsDataEmptyCheck() == true)
                {
                    this.SetPrimaryButtonEnable(false);
                    this.SetSecondaryValidateButton(false);
                }
            }
        }

        private void OnEditSecondary(object sender, EventArgs e)
        {
            if (vm.SelectSecondaryIndex())
            {
                PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_NWST;
                PageManager.Instance.ParentPage = PageManager.PAGE_TYPE.PAGE_NETWORK;
                PageManager.Instance.IsNwstSettingNew = false;
                var next = new NwstSetting.NwstSettingMainPage();
                next.Disappearing += NextPage_DisappearingForEditSecondary;
                Navigation.PushAsync(next);
            }
        }

        /// <summary>
        /// Unlike the primary delete, this reads SecondarySelectedItem directly without calling
        /// SelectSecondaryIndex, and it returns when nothing is selected.
        /// </summary>
        private async void OnDeleteSecondary(object sender, EventArgs e)
        {
            var selItem = vm.SecondarySelectedItem;
            if (selItem == null)
            {
                return;
            }

            string title = selItem.Nmme_ForDisp;
            bool result = await CommonMessageUtil.DisplayAlertDialog(Properties.Resources.COMMON_Button_DeleteSetting, Properties.Resources.NetworkSettingNwst_Msg_DeleteSettingCinfirm + "\n " + title,
                Properties.Resources.COMMON_Button_Delete, Properties.Resources.COMMON_Button_Cancel);
            if (result == true)
            {
                vm.DeleteItem(selItem);
                this.SetSecondaryButtonEnable(false);
            }
        }

        private void OnSelectPrimary(object sender, EventArgs e)
        {
            // The validate button is offered only while the secondary form is hidden, so it never
            // appears next to an open form.
            if (vm.PrimarySelectedItem != null 
                && SecondoryNwst_Form.IsVisible == false)
            {
                this.SetSecondaryValidateButton(true);
            }

            if (vm.PrimarySelectedItem != null)
            {
                this.SetPrimaryButtonEnable(true);
            }
            else
            {
                this.SetPrimaryButtonEnable(false);
            }
        }

        private void OnSelectSecondary(object sender, EventArgs e)
        {
            // Selecting a secondary item also opens the secondary form through
            // OnValidateSecondary.
            if (vm.SecondarySelectedItem != null)
            {
                this.SetSecondaryButtonEnable(true);
                this.OnValidateSecondary(sender, e);
            }
            else
            {
                this.SetSecondaryButtonEnable(false);
            }
        }

        /// <summary>
        /// Reverses OnReleaseSecondary: it hides the validate button, shows the form and narrows
        /// the primary labels to the Half styles.
        /// </summary>
        private void OnValidateSecondary(object sender, EventArgs e)
        {
            this.SetSecondaryValidateButton(false);

            SecondoryNwst_Form.IsVisible = true;
            PrimaryDescriptionTagNwst.Style = Application.Current.Resources["labelDescriptionTagHalf"] as Style;
            PrimaryDescriptionDataNwst.Style = Application.Current.Resources["labelDescriptionDataHalf"] as Style;
        }

        public void NextPage_Disappearing(object sender, EventArgs e)
        {
            // The view refreshes only when NextPage is PAGE_NETWORK; any other disappearance is
            // ignored. In that case it reloads the list and sets the primary buttons from the
            // empty check.
            if (PageManager.Instance.NextPage == PageManager.PAGE_TYPE.PAGE_NETWORK)
            {
                PageManager.Instance.CurrentPage = PageManager.PAGE_TYPE.PAGE_NETWORK;
                vm.ReloadItemList();
                if (vm.IsDataEmptyCheck() == false)
                {
                    this.SetPrimaryButtonEnable(true);
                }
                else
                {
                    this.SetPrimaryButtonEnable(false);
                }

                // The validate button is shown only when the view model allows it and the
                // secondary form is still hidden.
                if (vm.IsShowValidateSecondaryButton() == true && SecondoryNwst_Form.IsVisible == false)
                {
                    this.SetSecondaryValidateButton(true);
                }
                else
                {
                    this.SetSecondaryValidateButton(false);
                }

                // A null sender marks a forwarded call. Only a real event finds the sibling
                // NetworkSettingActsSettingView by name under Parent and notifies it with a null
                // sender.
                if (sender != null)
                {
                    NetworkSettingActsSettingView actsView = this.Parent?.FindByName<NetworkSettingActsSettingView>("NetworkSettingActsSettingView");
                    actsView?.NextPage_Disappearing(null, null);
                }
            }
        }

        private void NextPage_DisappearingForEditSecondary(object sender, EventArgs e)
        {
            // This repeats the NextPage check before delegating, and NextPage_Disappearing applies
            // the same check again.
            if (PageManager.Instance.NextPage == PageManager.PAGE_TYPE.PAGE_NETWORK)
            {
                this.NextPage_Disappearing(sender, e);
            }
        }

        public void Save(object sender)
        {
            // Saving is delegated entirely to the view model.
            vm.Save();
        }

        private void SetPrimaryButtonEnable(bool isSetEnable)
        {
            if (isSetEnable == false)
            {
                this.SetPrimaryButtonEnable(true);
            }
            
            EditPrimary_Button.IsEnabled = isSetEnable;
            DeletePrimary_Button.IsEnabled = isSetEnable;
        }

        private void SetSecondaryButtonEnable(bool isSetEnable)
        {
            if (isSetEnable == false)
            {
                this.SetSecondaryButtonEnable(true);
            }

            EditSecondary_Button.IsEnabled = isSetEnable;
            DeleteSecondary_Button.IsEnabled = isSetEnable;
        }

        private void SetSecondaryValidateButton(bool isVisible)
        {
            SecondaryValidateButton.IsVisible = isVisible;
        }

        public void UpdatePrimaryNwstList()
        {
            // This is the public entry other code uses to refresh the primary item list through
            // the view model.
            vm.UpdatePrimaryItems();
        }
    }
}
