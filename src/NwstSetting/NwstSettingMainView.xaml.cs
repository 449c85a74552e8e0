using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalsaRia.NwstSetting
{
	/// <summary>
	/// NWST 編集
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class NwstSettingMainView : ContentView
	{
		NwstSettingViewModel vm = new NwstSettingViewModel();

		public NwstSettingMainView()
		{
			InitializeComponent();
			this.BindingContext = vm;
		}

		/// <summary>
		/// TCP/IP 設定画面へ
		/// </summary>
		private void OnTCPIPSetting(object sender, EventArgs e)
		{
			// Any value but PAGE_NETWORK: the NWST list ignores this page's Disappearing then.
			PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_NWST;
			PageManager.Instance.ParentPage = PageManager.PAGE_TYPE.PAGE_NWST;
			var next = new TCPIPSetting.TCPIPSettingMainPage();
			next.Disappearing += SubPage_Disappearing;
			Navigation.PushAsync(next);
		}

		/// <summary>
		/// 無線LAN 設定画面へ
		/// </summary>
		private void OnWirelessLANSetting(object sender, EventArgs e)
		{
			PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_NWST;
			PageManager.Instance.ParentPage = PageManager.PAGE_TYPE.PAGE_NWST;
			var next = new WirelessLANSetting.WirelessLANSettingMainPage();
			next.Disappearing += (s, ev) =>
			{
				if (PageManager.Instance.NextPage == PageManager.PAGE_TYPE.PAGE_NWST && next.IsSaved)
				{
					vm.IsWirelessSaved = true;
				}
				SubPage_Disappearing(s, ev);
			};
			Navigation.PushAsync(next);
		}

		/// <summary>
		/// サブ画面が PAGE_NWST で閉じたら表示を更新
		/// </summary>
		private void SubPage_Disappearing(object sender, EventArgs e)
		{
			if (PageManager.Instance.NextPage == PageManager.PAGE_TYPE.PAGE_NWST)
			{
				PageManager.Instance.CurrentPage = PageManager.PAGE_TYPE.PAGE_NWST;
				vm.Refresh();
			}
		}

		private void OnCancelButtonClicked(object sender, EventArgs e)
		{
			vm.Cancel();
			PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_NETWORK;
			Navigation.PopAsync();
		}

		private async void OnSaveButtonClicked(object sender, EventArgs e)
		{
			if (vm.CheckData())
			{
				vm.Save();
				PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_NETWORK;
				Navigation.PopAsync();
			}
			else
			{
				await CommonMessageUtil.DisplayAlertDialog(Properties.Resources.COMMON_Msg_CannotSaveTitle, Properties.Resources.NwstSetting_Msg_NeedWirelessSetting, Properties.Resources.COMMON_Button_OK);
			}
		}
	}
}
