/*
 * Edits one setting's NSET. The constructor points DataManager.SavedNset at the NSET of the
 * selected setting before the child list views are built. Save asks both child lists to write
 * their selections and sets the name. It then rebuilds the setting's binary and saves the setting
 * to the store. Cancel only drops a pending entry in the store.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalsaRia.NetworkSetting
{
    /// <summary>
    /// 設定（NSET）編集：名前、NWST・ACTS の選択、保存・キャンセル
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class NetworkSettingMainView : ContentView
    {
        public NetworkSettingMainView()
        {
            // 一覧のビューモデルが生成時に読むので、InitializeComponent より前に編集中の NSET を設定する
            DataManager.Instance.SavedNset = DataManager.Instance.SettingDataStore.SelectedData.NifData.Data.Nset;

            // The child list view models read SavedNset while they are created here.
            InitializeComponent();

            // Shows the NSET's Snme as the editable setting name.
            SettingName_Entry.Text = DataManager.Instance.SavedNset.Snme;
        }

        /// <summary>
        /// キャンセル：NSET には何も書かずに TOP へ戻る
        /// </summary>
        private void OnCancelButtonClicked(object sender, EventArgs e)
        {
            // Drops a pending new setting if there is one. The child lists write to the NSET only
            // in their Save, which this path skips.
            DataManager.Instance.SettingDataStore.Cancel();

            PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_TOP;
            Navigation.PopAsync();
        }

        /// <summary>
        /// 保存：NWST・ACTS と名前を NSET に書き、設定データを保存して TOP へ戻る
        /// </summary>
        private async void OnSaveButtonClicked(object sender, EventArgs e)
        {
            // NWST か ACTS が無い NSET はバイト列にできない（AbsBox.BuildBoxRef が NOT_EXIST を返す）ので、書き込む前に断る
            NsetBox nset = DataManager.Instance.SavedNset;
            // Refuses to save when a list has no primary selection and the NSET holds no entry of
            // that kind. For example, an empty NWST picker with GetNwstNum() == 0 shows the alert
            // and nothing is written.
            if ((NetworkSettingNwstSettingView.FindByName<Picker>("PrimaryPicker").SelectedItem == null && nset.GetNwstNum() == 0)
                || (NetworkSettingActsSettingView.FindByName<Picker>("PrimaryPicker").SelectedItem == null && nset.GetAcnmNum() == 0))
            {
                await CommonMessageUtil.DisplayAlertDialog(Properties.Resources.COMMON_Msg_CannotSaveTitle, Properties.Resources.COMMON_Msg_CannotSaveMsg, Properties.Resources.COMMON_Button_OK);
                return;
            }
            // Each list writes copies of its selections at index 0 and 1; a list with no primary
            // leaves its part of the NSET unchanged.
            NetworkSettingNwstSettingView.Save(sender);
            NetworkSettingActsSettingView.Save();
            nset.Snme = SettingName_Entry.Text ?? "";

            SettingData setting = DataManager.Instance.SettingDataStore.SelectedData;
            // The binary is rebuilt from the changed NSET before the store save, so the stored
            // bytes match the edits.
            setting.UpdateBinary();
            DataManager.Instance.SettingDataStore.Save(setting);

            PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_TOP;
            Navigation.PopAsync();
        }
    }
}
