// SKELETON: to be implemented
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalsaRia.NetworkSetting
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NetworkSettingMainView : ContentView
    {
        public NetworkSettingMainView()
        {
            InitializeComponent();
        }
    }
}
