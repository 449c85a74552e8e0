/*
 * Marks the network page current in the shared PageManager when built, and keeps the parent page
 * read then so it can be restored whenever the page appears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalsaRia.NetworkSetting
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NetworkSettingMainPage : ContentPage
    {
        private PageManager.PAGE_TYPE parent;

        public NetworkSettingMainPage()
        {
            PageManager.Instance.CurrentPage = PageManager.PAGE_TYPE.PAGE_NETWORK;
            PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_NONE;

            parent = PageManager.Instance.ParentPage;

            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            // Writes back the parent saved in the constructor on every appearance, not only the
            // first.
            PageManager.Instance.ParentPage = parent;
        }
    }
}
