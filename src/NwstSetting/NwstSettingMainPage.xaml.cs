/*
 * A page that marks itself current, clears NextPage and keeps the ParentPage seen at construction,
 * restoring it on each appearance so that sub-pages which overwrite ParentPage do not leave it
 * changed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalsaRia.NwstSetting
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NwstSettingMainPage : ContentPage
	{
		PageManager.PAGE_TYPE parent;
		public NwstSettingMainPage()
		{
			PageManager.Instance.CurrentPage = PageManager.PAGE_TYPE.PAGE_NWST;
			PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_NONE;
			parent = PageManager.Instance.ParentPage;
			InitializeComponent();
		}
		protected override void OnAppearing()
		{
			// Restored when a TCP/IP or wireless LAN page returns here.
			PageManager.Instance.ParentPage = parent;
		}
	}
}
