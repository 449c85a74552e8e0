/*
 * Marks the acts page as current in the shared PageManager and remembers the parent page that was
 * set when it was constructed.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalsaRia.ActsEdit
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ActsEditMainPage : ContentPage
	{
		PageManager.PAGE_TYPE parent;
		public ActsEditMainPage ()
		{
			PageManager.Instance.CurrentPage = PageManager.PAGE_TYPE.PAGE_ACTS;
			PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_NONE;
			parent = PageManager.Instance.ParentPage;
			InitializeComponent ();
		}
		protected override void OnAppearing()
		{
			// Puts back the parent captured in the constructor each time the page appears.
			PageManager.Instance.ParentPage = parent;
		}
	}
}
