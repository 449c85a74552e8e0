/*
 * Handles two file buttons, one that reads a data file and one that writes the selected data to a
 * file, reporting each result from FileManager through an alert dialog chosen by its ENSTError
 * code. After a read, the sibling TopMainView found by name on the parent is refreshed before any
 * message appears. A save first requires SelectedData with a non-null Binary, and on the first
 * save through this view it also shows a notice about name length.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace CalsaRia.Top
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TopFileView : ContentView
    {
        /// <summary>
        /// Cleared after the first save notice, so each new TopFileView shows that notice once, on
        /// its first save past the data check.
        /// </summary>
        bool isShowAlertMsg = true;
        public TopFileView()
        {
            InitializeComponent();
        }

        ///<summary>
        /// Button_Clicked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        async void OnReadFromFile(object sender, EventArgs e)
        {
            ENSTError error = FileManager.ReadFromFile();
            // Runs before the result is checked, so the main view refreshes on success, cancel and
            // error alike.
            this.Parent.FindByName<TopMainView>("TopMainViewInstance").UpdateView();
            switch (error.ErrorCode)
            {
                case ENSTError.ERROR_CODE.ENST_ERROR_OK:
                await CommonMessageUtil.DisplayAlertDialog(Properties.Resources.TopFile_Button_Open_NWST_File, Properties.Resources.COMMON_Msg_Success, Properties.Resources.COMMON_Button_OK);
                    break;
                case ENSTError.ERROR_CODE.ENST_ERROR_FILE_ALREADY_EXIST_SAME_DATA:
                await CommonMessageUtil.DisplayAlertDialog(Properties.Resources.TopFile_Button_Open_NWST_File, Properties.Resources.TopFile_Msg_AlreadyRegisterd, Properties.Resources.COMMON_Button_OK);
                    break;
                // A cancelled read shows no dialog.
                case ENSTError.ERROR_CODE.ENST_ERROR_FILE_CANCEL:
                    break;
                // Every code not handled above, not just one read failure, gets the same
                // read-error message.
                default:
                await CommonMessageUtil.DisplayAlertDialog(Properties.Resources.TopFile_Button_Open_NWST_File, Properties.Resources.TopFile_Msg_ReadFileErr, Properties.Resources.COMMON_Button_OK);
                    break;
            }
        }

        ///<summary>
        /// Button_Clicked
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        async void OnWriteToFile(object sender, EventArgs e)
        {
            // The null-conditional makes a missing SelectedData and a null Binary take the same
            // path: an error dialog, then return with no notice and no write.
            if (DataManager.Instance.SettingDataStore.SelectedData?.Binary == null) {
                await CommonMessageUtil.DisplayAlertDialog(Properties.Resources.TopFile_Button_Save_NWST_File, Properties.Resources.TopFile_Msg_FileWriteError, Properties.Resources.COMMON_Button_OK);
                return;
            }
            if(isShowAlertMsg) {
                    await CommonMessageUtil.DisplayAlertDialog(Properties.Resources.TopFile_Button_Save_NWST_File, Properties.Resources.FileManager_Seve_NameLength_Alert, Properties.Resources.COMMON_Button_OK);
                isShowAlertMsg = false;
            }
            // The write starts only after the notice dialog has been awaited.
            switch (FileManager.WriteToFile().ErrorCode)
            {
                case ENSTError.ERROR_CODE.ENST_ERROR_FILE_CANCEL:
                    break;
                case ENSTError.ERROR_CODE.ENST_ERROR_OK:
                await CommonMessageUtil.DisplayAlertDialog(Properties.Resources.TopFile_Button_Save_NWST_File, Properties.Resources.COMMON_Msg_Success, Properties.Resources.COMMON_Button_OK);
                    break;
                // Permission failures get their own message; any other failure falls to the
                // general write error.
                case ENSTError.ERROR_CODE.ENST_ERROR_FILE_PERMISSION_ERROR:
                await CommonMessageUtil.DisplayAlertDialog(Properties.Resources.TopFile_Button_Save_NWST_File, Properties.Resources.TopFile_Msg_FileWriteError_Permission, Properties.Resources.COMMON_Button_OK);
                    break;
                default:
                await CommonMessageUtil.DisplayAlertDialog(Properties.Resources.TopFile_Button_Save_NWST_File, Properties.Resources.TopFile_Msg_FileWriteError, Properties.Resources.COMMON_Button_OK);
                    break;
            }
        }
    }
}
