/*
 * Runs the top screen's camera actions: each button handler connects to the camera through the
 * view model and then opens a follow-up page for reading, writing or deleting camera data, or for
 * showing the camera's MAC address. Before pushing a page, a handler records the next and parent
 * page types in the shared PageManager singleton and subscribes to that page's Disappearing event.
 * When the page disappears while NextPage is PAGE_TOP, the top page is marked current, the parent
 * TopMainView is refreshed and button enablement is recomputed. The constructor wires the view
 * model's button-state event to that same recompute.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using CalsaRia.CameraBelrenoDatas;
using CalsaRia.CameraMacAddress;
using com.canon.eos;

namespace CalsaRia.Top
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TopCameraView : ContentView
    {
        /// <summary>
        /// Created once per view, used as the binding context and shared by every handler, so
        /// connection state and the selected item come from this one instance.
        /// </summary>
        private TopCameraViewModel cameraViewModel = new TopCameraViewModel();
        public TopCameraView()
        {
            // Must run before updateCameraButtonState is first called, because that method sets
            // properties on the buttons that InitializeComponent creates from the XAML.
            InitializeComponent();

            // バインドコンテキストセット
            BindingContext = cameraViewModel;

            // ボタン状態更新イベントに登録する
            cameraViewModel.UpdateCameraBtnStateEvent += new TopCameraViewModel.UpdateCameraButtonHandler(updateCameraButtonState);
            // 初回更新
            updateCameraButtonState();

        }
        /// <summary>
        /// If the camera connects but the data list is null or empty, nothing happens and no
        /// message is shown. PushAsync is not awaited, so the handler returns before the page
        /// appears.
        /// </summary>
        private async void OnReadFromCamera(object sender, EventArgs e)
        {
            if (cameraViewModel.ConnectCamera() == true)
            {
                int selectSetNum = cameraViewModel.GetCurrentSelectSetNumber();
                List<BelrenoCameraData> belrenoDatas = cameraViewModel.GetBelrenoDataList();
                if (belrenoDatas != null && belrenoDatas.Count > 0)
                {
                    // Read, Write and Delete handlers differ only in this action type, which tells
                    // the shared data page which operation to perform.
                    var cameraBelrenoDatasViewModel = new CameraBelrenoDatasViewModel(selectSetNum, belrenoDatas, CameraBelrenoDatasViewModel.BelrenoDataActionType.Read);
                    // NextPage stays PAGE_CAMWFT here, so NextPage_Disappearing does nothing when
                    // the pushed page disappears unless NextPage has been set to PAGE_TOP by then.
                    PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_CAMWFT;
                    PageManager.Instance.ParentPage = PageManager.PAGE_TYPE.PAGE_TOP;
                    CameraBelrenoDatasMainPage cameraBelrenoDatasMainPage = new CameraBelrenoDatasMainPage(cameraBelrenoDatasViewModel);
                    // A new page instance is created on every press, so each subscription belongs
                    // to its own page and handlers do not pile up on one page.
                    cameraBelrenoDatasMainPage.Disappearing += NextPage_Disappearing;
                    Navigation.PushAsync(cameraBelrenoDatasMainPage);
                }
            }
            else
            {
                //カメラ接続出来なかったらエラー表示
                await CommonMessageUtil.DisplayAlertDialog(
                    Properties.Resources.COMMON_Msg_CameraConnection_Failed, "",
                    Properties.Resources.COMMON_Button_OK);
            }
        }
        //カメラにデータ書込み
        private async void OnWriteToCamera(object sender, EventArgs e)
        {
            if (cameraViewModel.ConnectCamera() == true)
            {
                int selectSetNum = cameraViewModel.GetCurrentSelectSetNumber();
                List<BelrenoCameraData> belrenoDatas = cameraViewModel.GetBelrenoDataList();
                if (belrenoDatas != null && belrenoDatas.Count > 0)
                {
                    var cameraBelrenoDatasViewModel = new CameraBelrenoDatasViewModel(selectSetNum, belrenoDatas, CameraBelrenoDatasViewModel.BelrenoDataActionType.Write);
                    PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_CAMWFT;
                    PageManager.Instance.ParentPage = PageManager.PAGE_TYPE.PAGE_TOP;
                    CameraBelrenoDatasMainPage cameraBelrenoDatasMainPage = new CameraBelrenoDatasMainPage(cameraBelrenoDatasViewModel);
                    cameraBelrenoDatasMainPage.Disappearing += NextPage_Disappearing;
                    Navigation.PushAsync(cameraBelrenoDatasMainPage);

                }
            }
            else
            {
                //カメラ接続出来なかったらエラー表示
                await CommonMessageUtil.DisplayAlertDialog(
                    Properties.Resources.COMMON_Msg_CameraConnection_Failed, "",
                    Properties.Resources.COMMON_Button_OK);
            }
        }
        //カメラの設定削除
        private async void OnDeleteFromCamera(object sender, EventArgs e)
        {
            if (cameraViewModel.ConnectCamera() == true)
            {
                int selectSetNum = cameraViewModel.GetCurrentSelectSetNumber();
                List<BelrenoCameraData> belrenoDatas = cameraViewModel.GetBelrenoDataList();
                if (belrenoDatas != null && belrenoDatas.Count > 0)
                {
                    var cameraBelrenoDatasViewModel = new CameraBelrenoDatasViewModel(selectSetNum, belrenoDatas, CameraBelrenoDatasViewModel.BelrenoDataActionType.Delete);
                    PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_CAMWFT;
                    PageManager.Instance.ParentPage = PageManager.PAGE_TYPE.PAGE_TOP;
                    CameraBelrenoDatasMainPage cameraBelrenoDatasMainPage = new CameraBelrenoDatasMainPage(cameraBelrenoDatasViewModel);
                    cameraBelrenoDatasMainPage.Disappearing += NextPage_Disappearing;
                    Navigation.PushAsync(cameraBelrenoDatasMainPage);

                }
            }
            else
            {
                //カメラ接続出来なかったらエラー表示
                await CommonMessageUtil.DisplayAlertDialog(
                    Properties.Resources.COMMON_Msg_CameraConnection_Failed, "",
                    Properties.Resources.COMMON_Button_OK);
            }
        }
        //カメラからmacアドレスを読み取り
        private async void OnReadMacAddressCamera(object sender, EventArgs e)
        {
            if (cameraViewModel.ConnectCamera() == true)
            {
                // Even after ConnectCamera succeeds, a null camera from the EOSCore singleton
                // leaves the press with no effect and no message.
                EOSCamera camera = EOSCore.getInstance().getConnectedCamera();
                if (camera != null)
                {
                    // The MAC page is pushed only from inside this callback, and only when ErrorID
                    // is 0; any other error ID is dropped without a message.
                    camera.requestMacAddress(1, true, errorcode =>
                    { //コールバック
                        if (errorcode.ErrorID == 0)
                        { //mac取得成功

                            // Mac アドレス(Mac Adress)
                            CameraMacAddressViewModel macAddressViewModel = new CameraMacAddressViewModel();
                            macAddressViewModel.getMacAddress();
                            // The MAC page gets PAGE_CAMMAC, so the same PAGE_TOP check in
                            // NextPage_Disappearing governs the refresh on return.
                            PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_CAMMAC;
                            PageManager.Instance.ParentPage = PageManager.PAGE_TYPE.PAGE_TOP;
                            var cameraMacAddressPage = new CameraMacAddressPage(macAddressViewModel);
                            cameraMacAddressPage.Disappearing += NextPage_Disappearing;
                            Navigation.PushAsync(cameraMacAddressPage);
                        }
                    });

                }
            }
            else
            {
                //カメラ接続出来なかったらエラー表示
                await CommonMessageUtil.DisplayAlertDialog(
                    Properties.Resources.COMMON_Msg_CameraConnection_Failed, "",
                    Properties.Resources.COMMON_Button_OK);
            }
        }
        // ボタン有効無効
        public void updateCameraButtonState()
        {
            // The four buttons are first forced on and then overwritten, so the final state
            // depends only on the two flags. For example, with an item selected but not writable,
            // write ends up disabled and the other three stay enabled.
            WriteToCameraButton.IsEnabled = true;
            ReadFromCameraButton.IsEnabled = true;
            ReadMacAddressCamera.IsEnabled = true;
            ChangeToCameraButton.IsEnabled = true;
            WriteToCameraButton.IsEnabled = cameraViewModel.IsWritableCameraItem;
            ReadFromCameraButton.IsEnabled = cameraViewModel.IsSelectCameraItem;
            ReadMacAddressCamera.IsEnabled = cameraViewModel.IsSelectCameraItem;
            ChangeToCameraButton.IsEnabled = cameraViewModel.IsSelectCameraItem;
        }
        /// <summary>
        /// Shared by the data pages and the MAC page, and runs whenever any of them leaves the
        /// screen.
        /// </summary>
        private void NextPage_Disappearing(object sender, EventArgs e)
        {
            if (PageManager.Instance.NextPage == PageManager.PAGE_TYPE.PAGE_TOP)
            {
                PageManager.Instance.CurrentPage = PageManager.PAGE_TYPE.PAGE_TOP;
                // Looks up the TopMainView registered as TopMainViewInstance in the parent's name
                // scope, so the top screen's content is refreshed together with these buttons.
                TopMainView topMainView = Parent.FindByName<TopMainView>("TopMainViewInstance");
                topMainView.UpdateView();
                // Recomputes enablement after the return, so the buttons follow the view model
                // flags as they stand at that point.
                updateCameraButtonState();

            }
        }

    }
}
