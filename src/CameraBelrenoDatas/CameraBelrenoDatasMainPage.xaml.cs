// SKELETON: to be implemented
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalsaRia.CameraBelrenoDatas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CameraBelrenoDatasMainPage : ContentPage
    {
        public CameraBelrenoDatasMainPage(CameraBelrenoDatasViewModel vm)
        {
            InitializeComponent();
        }
    }
}
