/*
 * Shows a settings view whose delete button, after an OK/Cancel confirmation, wipes stored input
 * settings. It empties three in-memory data lists on the DataManager singleton, deletes their
 * three .bin files under the user data path, and then asks TopMainView, looked up by name from the
 * parent, to refresh.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalsaRia.Top
{
    /// <summary>
    /// Top(三)ページ
    /// 本体設定View
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TopAppSettingView : ContentView
    {
        ///****************************************************************
        /// <summary>
        /// コンストラクタ
        /// </summary>
        ///****************************************************************
        public TopAppSettingView()
        {
            InitializeComponent();
        }

        ///****************************************************************
        /// <summary>
        /// [データ削除]ボタン
        /// 入力設定データを削除する
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        ///****************************************************************
        private async void OnClearData(object sender, System.EventArgs e)
        {
            // Disables the whole page while the dialog is awaited, so taps cannot start a second
            // delete or navigate away mid-operation.
            Application.Current.MainPage.IsEnabled = false;

            //データ削除
            if (await CommonMessageUtil.DisplayAlertDialog(
                Properties.Resources.TopAppSetting_Button_DeleteSetting, 
                Properties.Resources.TopAppSetting_Msg_DeleteConfirm,
                Properties.Resources.COMMON_Button_OK, 
                Properties.Resources.COMMON_Button_Cancel))
            {
                //データ削除
                DeleteAppSetting();
            }
            // Re-enabled whether OK or Cancel was chosen.
            Application.Current.MainPage.IsEnabled = true;
        }

        ///****************************************************************
        /// <summary>
        /// 入力設定データを削除する
        /// </summary>
        ///****************************************************************
        private void DeleteAppSetting()
        {
            // Each in-memory list is emptied along with its matching file.
            DataManager.Instance.SettingDataStore.DataList.Clear();
            DataManager.Instance.ActsBoxDataStore.DataList.Clear();
            DataManager.Instance.NwstBoxDataStore.DataList.Clear();
            // File names are appended directly, so the returned path must already end with a
            // separator; File.Delete raises no error when a file is absent.
            string userDataPath = DependencyService.Get<IFileManager>().GetUserDataPath();
            System.IO.File.Delete(userDataPath + "SettingData.bin");
            System.IO.File.Delete(userDataPath + "NwstData.bin");
            System.IO.File.Delete(userDataPath + "ActsData.bin");
            // Runs after clearing, so the refreshed main view reads the emptied lists.
            var view = this.Parent.FindByName<TopMainView>("TopMainViewInstance");
            view.UpdateView();
        }
    }
}
