/*
 * Binds an ActsEditViewModel, created with the view, as the binding context for editing. Cancel
 * reverts the model, and Save validates it before saving. Both set PageManager's NextPage, and in
 * the wizard also IsActsSettingCancel, before popping the page. The next page is therefore chosen
 * from that shared singleton state.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalsaRia.ActsEdit
{
	/// <summary>
	/// /Programs 編集
	/// </summary>
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class ActsEditMainView : ContentView
	{
		/// <summary>
		/// 編集データ
		/// </summary>
		ActsEditViewModel vm = new ActsEditViewModel();

		/// <summary>
		/// コンストラクタ
		/// </summary>
		public ActsEditMainView()
		{
			InitializeComponent();

			// DataContext を設定
			this.BindingContext = vm;

			//高さ調整
			this.ActEditItemScrollView.Content.SizeChanged += Content_SizeChanged;
		}

		private void Content_SizeChanged(object sender, System.EventArgs e)
		{
			// Sizes the scroll view to its content's current height whenever the content is
			// resized.
			this.ActEditItemScrollView.HeightRequest = this.ActEditItemScrollView.Content.Height;
		}

		/// <summary>
		/// キャンセルボタンタップ時の処理
		/// </summary>
		private void OnCancelButtonClicked(object sender, EventArgs e)
		{
			// 前回値に戻す
			vm.Cancel();

			// ページ管理クラスで次ページを設定 
			if (PageManager.Instance.ParentPage == PageManager.PAGE_TYPE.PAGE_WIZARD)
			{
				//ウィザード途中
				PageManager.Instance.IsActsSettingCancel = true;
				// Cancel sets this flag to true and Save sets it to false, so the wizard can tell
				// which way the page was left.
				PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_WIZARD;
			}
			else
			{
				PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_NETWORK;
			}

			// ページ切り替えを行う
			Navigation.PopAsync();
		}

		/// <summary>
		/// Saveボタンタップ時の処理
		/// </summary>
		private async void OnSaveButtonClicked(object sender, EventArgs e)
		{
			bool isValid;
			//チェック
			isValid = vm.CheckData();

			//FTPSの場合は、追加でチェック
			if (isValid == true && (vm.SelectedMode.Value == DotnetEdsNIFParse.NIFParseWrap.NETWORK_COMMUNICATION_MODE_N.NETWORK_COMMUNICATION_MODE_REMOTE_FTPS))
			{
				// In FTPS mode the hosted content must be bound to an FtpSettingViewModel, or this
				// cast throws.
				FTPSetting.FtpSettingViewModel fvm = (FTPSetting.FtpSettingViewModel)SelectedModeView.Content.BindingContext;
				// Overwrites isValid, but is reached only if the first check passed, so both
				// checks must pass.
				isValid = fvm.CheckData();
			}

			if (isValid == true)
			{
				//保存
				vm.Save();

				// ページ管理クラスで次ページを設定 
				if (PageManager.Instance.ParentPage == PageManager.PAGE_TYPE.PAGE_WIZARD)
				{
					//ウィザード途中
					PageManager.Instance.IsActsSettingCancel = false;
					PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_WIZARD;
				}
				else
				{
					PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_NETWORK;
				}

				// ページ切り替えを行う
				this.Navigation.PopAsync();
			}
			else
			{
				//表示データチェックNG
				await CommonMessageUtil.DisplayAlertDialog(Properties.Resources.COMMON_Msg_CannotSaveTitle, Properties.Resources.COMMON_Msg_CannotSaveMsg, Properties.Resources.COMMON_Button_OK);
			}
		}

		/// <summary>
		/// アンフォーカス
		/// </summary>
		private void Entry_Unfocused(object sender, FocusEventArgs e)
		{
			var entry = (Entry)sender;
			// A null sender gives null from the cast and exits here.
			if (entry == null) { return; }

			//データ名
			if (entry.StyleId.Equals(this.ActsName_Entry.StyleId))
			{
				// Entries are matched by StyleId, so only the data-name entry is checked when it
				// loses focus.
				vm.CheckAndSetActsName();
			}
		}
	}
}
