/*
 * Marks the top screen as the current page with no next page and hosts a TopMainView. Each time
 * the page appears it clears the parent page, and if data setup reported that the app needs an
 * update, it shows an exit message and then closes the main window.
 */
using Xamarin.Forms;
using CalsaRia.Properties;
using System.Diagnostics;

namespace CalsaRia.Top
{
    public partial class TopMainPage : ContentPage
    {
        public TopMainPage()
        {
            PageManager.Instance.CurrentPage = PageManager.PAGE_TYPE.PAGE_TOP;
            PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_NONE;
            InitializeComponent();
            Content = new TopMainView();
        }

        /// <summary>
        /// OnAppearing
        /// </summary>
        protected override async void OnAppearing()
        {
            PageManager.Instance.ParentPage = PageManager.PAGE_TYPE.PAGE_NONE;

            if (DataManager.Instance.initializeDataError.ErrorCode == ENSTError.ERROR_CODE.ENST_ERROR_APP_REQUIRE_UPDATE)
            {
                await CommonMessageUtil.DisplayAlertDialog(Properties.Resources.App_Msg_NewFormatDataFound, Properties.Resources.App_Msg_ExitApp, Properties.Resources.COMMON_Button_OK);
                // Because the dialog is awaited, the window closes only after the user dismisses
                // it.
                Process.GetCurrentProcess().CloseMainWindow();
            }
        }

    }

}
