/*
 * Small result types. ENSTError carries one ERROR_CODE, where OK means no error, and
 * EntryAleartResult holds the button pressed and the text typed in an entry dialog.
 */
namespace CalsaRia
{
    /// <summary>
    /// 処理結果のエラー
    /// </summary>
    public class ENSTError
    {
        public enum ERROR_CODE
        {
            ENST_ERROR_OK,
            ENST_ERROR_APP_REQUIRE_UPDATE,
            ENST_ERROR_FILE_ALREADY_EXIST_SAME_DATA,
            ENST_ERROR_FILE_CANCEL,
            ENST_ERROR_FILE_INVALID_DATA,
            ENST_ERROR_FILE_PERMISSION_ERROR,
        }

        /// <summary>
        /// Settable, so a shared error object such as DataManager's can be updated in place after
        /// creation.
        /// </summary>
        public ERROR_CODE ErrorCode { get; set; }

        public ENSTError(ERROR_CODE code)
        {
            ErrorCode = code;
        }
    }

    /// <summary>
    /// 入力ダイアログ（IEntryAlertService）の結果
    /// </summary>
    public class EntryAleartResult
    {
        /// <summary>
        /// 押されたボタンの文字列
        /// </summary>
        public string PressedButtonTitle { get; set; }

        /// <summary>
        /// 入力された文字列
        /// </summary>
        public string Text { get; set; }
    }
}
