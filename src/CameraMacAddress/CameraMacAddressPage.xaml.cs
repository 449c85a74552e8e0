// SKELETON: to be implemented
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalsaRia.CameraMacAddress
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CameraMacAddressPage : ContentPage
    {
        public CameraMacAddressPage(CameraMacAddressViewModel vm)
        {
            InitializeComponent();
        }
    }
}
