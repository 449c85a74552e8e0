/*
 * Hosts the wizard steps with NetworkSettingWizardViewModel as the binding context. It remembers
 * the page that opened it and restores ParentPage on every appearance, because opening an edit
 * page overwrites that value. Creating a new entry opens the NWST or ACTS edit page depending on
 * the current step. When that page disappears with NextPage set to PAGE_WIZARD, the view model
 * takes the new entry. Other buttons move between steps, cancel, or save and return to the top
 * page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalsaRia.NetworkSettingWizard
{
    /// <summary>
    /// 設定ウィザード：NWST、ACTS を新規作成または一覧から選び、新しい設定を作る
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NetworkSettingWizardMainPage : ContentPage
    {
        private PageManager.PAGE_TYPE parent;

        private NetworkSettingWizardViewModel vm;

        public NetworkSettingWizardMainPage()
        {
            PageManager.Instance.CurrentPage = PageManager.PAGE_TYPE.PAGE_WIZARD;
            PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_NONE;
            // Kept because OnCreateNew sets ParentPage to PAGE_WIZARD.
            parent = PageManager.Instance.ParentPage;

            InitializeComponent();

            vm = new NetworkSettingWizardViewModel();
            this.BindingContext = vm;
        }

        protected override void OnAppearing()
        {
            // Runs on every appearance, including the return from an edit page.
            PageManager.Instance.ParentPage = parent;
        }

        private void OnCreateNew(object sender, EventArgs e)
        {
            // The view model prepares the new entry before the edit page opens.
            vm.EditNewEntry();

            // The edit pages return here (NextPage = PAGE_WIZARD) when opened from the wizard.
            PageManager.Instance.ParentPage = PageManager.PAGE_TYPE.PAGE_WIZARD;
            Page next;
            if (vm.IsNwstStep)
            {
                PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_NWST;
                PageManager.Instance.IsNwstSettingNew = true;
                next = new NwstSetting.NwstSettingMainPage();
            }
            else
            {
                PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_ACTS;
                next = new ActsEdit.ActsEditMainPage();
            }
            // A handler is attached to each page opened; the NextPage check decides whether its
            // result is taken.
            next.Disappearing += EditPage_Disappearing;
            Navigation.PushAsync(next);
        }

        private void EditPage_Disappearing(object sender, EventArgs e)
        {
            // Any other NextPage leaves the view model unchanged.
            if (PageManager.Instance.NextPage == PageManager.PAGE_TYPE.PAGE_WIZARD)
            {
                PageManager.Instance.CurrentPage = PageManager.PAGE_TYPE.PAGE_WIZARD;
                vm.TakeNewEntry();
            }
        }

        private void OnSelectFromList(object sender, EventArgs e)
        {
            vm.Next();
        }

        private async void OnBackToPreStep(object sender, EventArgs e)
        {
            bool result = await CommonMessageUtil.DisplayAlertDialog(
                Properties.Resources.Wizard_Button_BackToPreStep,
                Properties.Resources.Wizard_Msg_Alert_BackToStep,
                Properties.Resources.COMMON_Button_OK,
                Properties.Resources.COMMON_Button_Cancel);
            // The step goes back only when the user confirms.
            if (result)
            {
                vm.Back();
            }
        }

        private void OnExitNoSave(object sender, EventArgs e)
        {
            vm.Cancel();
            PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_TOP;
            Navigation.PopAsync();
        }

        private async void OnSave(object sender, EventArgs e)
        {
            // Saves before the completion dialog; navigation back to the top page waits until the
            // dialog is closed.
            vm.Save();
            await CommonMessageUtil.DisplayAlertDialog(Properties.Resources.Wizard_Label_Complete, Properties.Resources.Wizard_Msg_Complete, Properties.Resources.Wizard_Btn_BackToTop);
            PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_TOP;
            await Navigation.PopAsync();
        }
    }
}
