/*
 * Keeps PageManager consistent while the TCP/IP page is open: NextPage is cleared on construction,
 * and the ParentPage seen then is restored each time the page appears.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalsaRia.TCPIPSetting
{
	/// <summary>
	/// TCP/IP 設定画面（NWST 編集画面から開く。閉じる時は PAGE_NWST）
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class TCPIPSettingMainPage : ContentPage
	{
		PageManager.PAGE_TYPE parent;
		public TCPIPSettingMainPage()
		{
			PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_NONE;
			parent = PageManager.Instance.ParentPage;
			InitializeComponent();
		}
		protected override void OnAppearing()
		{
			PageManager.Instance.ParentPage = parent;
		}
	}
}
