/*
 * Page that hosts the wireless LAN view. It records the page manager's parent page when built,
 * writes it back each time the page appears, and passes the view's saved flag out as IsSaved.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalsaRia.WirelessLANSetting
{
	/// <summary>
	/// 無線LAN 設定画面（NWST 編集画面から開く。閉じる時は PAGE_NWST）
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class WirelessLANSettingMainPage : ContentPage
	{
		PageManager.PAGE_TYPE parent;
		public WirelessLANSettingMainPage()
		{
			PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_NONE;
			parent = PageManager.Instance.ParentPage;
			InitializeComponent();
		}
		protected override void OnAppearing()
		{
			PageManager.Instance.ParentPage = parent;
		}

		/// <summary>
		/// 無線LAN設定を保存して閉じたか（NWST 編集画面が読む）
		/// </summary>
		public bool IsSaved
		{
			get { return MainView.isSaved; }
		}
	}
}
