/*
 * Page that shows the camera MAC address. It registers itself in PageManager as the current page,
 * restores the remembered parent page each time it appears, and on close unlocks the camera UI and
 * returns to the top page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using com.canon.eos;

namespace CalsaRia.CameraMacAddress
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CameraMacAddressPage : ContentPage
    {
        private PageManager.PAGE_TYPE parent;

        public CameraMacAddressPage(CameraMacAddressViewModel vm)
        {
            PageManager.Instance.CurrentPage = PageManager.PAGE_TYPE.PAGE_CAMMAC;
            PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_NONE;
            parent = PageManager.Instance.ParentPage;

            InitializeComponent();

            BindingContext = vm;
        }

        protected override void OnAppearing()
        {
            // Runs on every appearance, not only the first.
            PageManager.Instance.ParentPage = parent;
        }

        private void OnCloseButtonClicked(object sender, EventArgs e)
        {
            // TopCameraViewModel.ConnectCamera で掛けた UI ロックを解除して Top に戻る
            EOSCore.getInstance().getConnectedCamera()?.UILock(false);
            PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_TOP;
            Navigation.PopAsync();
        }
    }
}
