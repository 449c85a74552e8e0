/*
 * Loads the XAML markup that goes with App into this instance at runtime.
 */
using Xamarin.Forms;
namespace CalsaRia
{
	public partial class App : Application
	{
		private void __InitComponentRuntime()
		{
			Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(App));
		}
	}
}
