// SKELETON: to be implemented
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalsaRia.NetworkSettingWizard
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NetworkSettingWizardMainPage : ContentPage
    {
        public NetworkSettingWizardMainPage()
        {
            InitializeComponent();
        }
    }
}
