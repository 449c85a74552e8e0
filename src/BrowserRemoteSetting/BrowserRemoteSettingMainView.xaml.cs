/*
 * A settings view bound to its own view model, which it creates itself; OnSave passes a caller's
 * save request on to that model.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalsaRia.BrowserRemoteSetting
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class BrowserRemoteSettingMainView : ContentView
	{
		BrowserRemoteSettingViewModel vm = new BrowserRemoteSettingViewModel();

		public BrowserRemoteSettingMainView ()
		{
			InitializeComponent ();
			BindingContext = vm;
		}

		public void OnSave()
		{
			vm.Save();
		}

	}
}
