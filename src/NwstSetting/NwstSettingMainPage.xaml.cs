// SKELETON: to be implemented
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalsaRia.NwstSetting
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NwstSettingMainPage : ContentPage
    {
        public NwstSettingMainPage()
        {
            InitializeComponent();
        }
    }
}
