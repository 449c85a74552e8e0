using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalsaRia.FTPSetting
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class FTPSettingMainView : ContentView
	{
		/// <summary>
		/// Bindings come only from the XAML; this view sets no binding context.
		/// </summary>
		public FTPSettingMainView ()
		{
			InitializeComponent ();

		}
	}
}
