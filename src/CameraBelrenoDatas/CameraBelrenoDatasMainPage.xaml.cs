/*
 * Page for reading, writing or deleting a camera setting set, bound to
 * CameraBelrenoDatasViewModel. The constructor registers the page in PageManager as the current
 * page and remembers the parent page, which OnAppearing writes back each time the page shows. The
 * action button asks for confirmation when the view model requires it, runs Execute and reports
 * the result in a dialog. The close button releases the camera UI lock and returns to the top
 * page.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using com.canon.eos;

namespace CalsaRia.CameraBelrenoDatas
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CameraBelrenoDatasMainPage : ContentPage
    {
        private PageManager.PAGE_TYPE parent;
        private CameraBelrenoDatasViewModel vm;

        public CameraBelrenoDatasMainPage(CameraBelrenoDatasViewModel inVm)
        {
            PageManager.Instance.CurrentPage = PageManager.PAGE_TYPE.PAGE_CAMWFT;
            PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_NONE;
            // Captured at construction so that OnAppearing can restore the same parent whenever
            // the page becomes visible again.
            parent = PageManager.Instance.ParentPage;
            vm = inVm;

            InitializeComponent();

            BindingContext = vm;
        }

        protected override void OnAppearing()
        {
            PageManager.Instance.ParentPage = parent;
        }

        private async void OnActionButtonClicked(object sender, EventArgs e)
        {
            // 上書き（有効なセットへの書込み）と削除は確認してから実行する
            if (vm.NeedsConfirm())
            {
                // Write and delete share one dialog, and this flag picks the title, warning text
                // and accept button. NeedsConfirm returns false when nothing is selected, so
                // SelectedSet is non-null when its display name is appended.
                bool isWrite = vm.ActionType == CameraBelrenoDatasViewModel.BelrenoDataActionType.Write;
                bool isAccepted = await CommonMessageUtil.DisplayAlertDialog(
                    isWrite ? Properties.Resources.CameraBelrenoDatas_Msg_Write : Properties.Resources.COMMON_Button_DeleteSetting,
                    (isWrite ? Properties.Resources.CameraBelrenoDatas_Msg_OverWriteWarning : Properties.Resources.TopNetworkSetting_Msg_DeleteSettingConfirm)
                        + "\n " + vm.SelectedSet.Name_ForDisp,
                    isWrite ? Properties.Resources.COMMON_Button_OK : Properties.Resources.COMMON_Button_Delete,
                    Properties.Resources.COMMON_Button_Cancel);
                // Declining skips Execute entirely, so no camera command is sent.
                if (!isAccepted)
                {
                    return;
                }
            }

            string message;
            // Execute runs the camera command synchronously inside this handler and refreshes the
            // list before it returns.
            switch (vm.Execute())
            {
                case CameraBelrenoDatasViewModel.ActionResult.Success:
                    message = Properties.Resources.CameraBelrenoDatas_Msg_Success;
                    break;
                case CameraBelrenoDatasViewModel.ActionResult.CommandFail:
                    message = Properties.Resources.CameraBelrenoDatas_Msg_CommandFail;
                    break;
                case CameraBelrenoDatasViewModel.ActionResult.CamNotConnect:
                    message = Properties.Resources.CameraBelrenoDatas_Msg_CamNotConnect;
                    break;
                case CameraBelrenoDatasViewModel.ActionResult.NotSelect:
                    message = Properties.Resources.CameraBelrenoDatas_Msg_NotSelect;
                    break;
                // Unknown, and any value not listed above, falls back to the generic message.
                default:
                    message = Properties.Resources.CameraBelrenoDatas_Msg_Unknown;
                    break;
            }
            await CommonMessageUtil.DisplayAlertDialog(message, "", Properties.Resources.COMMON_Button_OK);
        }

        private void OnCloseButtonClicked(object sender, EventArgs e)
        {
            // TopCameraViewModel.ConnectCamera で掛けた UI ロックを解除して Top に戻る
            EOSCore.getInstance().getConnectedCamera()?.UILock(false);
            // The pop is not awaited; NextPage already points to the top page when the pop starts.
            PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_TOP;
            Navigation.PopAsync();
        }
    }
}
