/*
 * Wraps the Xamarin.Forms page dialogs (a one-button alert, a two-button alert and an action
 * sheet) so that the main page is disabled while each dialog is shown and enabled again once the
 * awaited dialog returns. Each method reads Application.Current.MainPage both for the enable
 * toggle and for the dialog, so a current application with a main page must exist before any of
 * them is called. Callers await the returned task to get the answer: nothing for the one-button
 * alert, a Boolean for the two-button alert, and the tapped button's text for the action sheet.
 */
using System;
using System.Threading.Tasks;

using Xamarin.Forms;

namespace CalsaRia
{
    /// <summary>
    /// 共通メッセージユーティリティークラス
    /// </summary>
	public class CommonMessageUtil
	{
        /// <summary>
        /// ダイアログを表示する(アラートダイアログ1ボタン)
        /// </summary>
        /// <param name="title">メッセージタイトル内容。</param>
        /// <param name="message">表示内容。</param>
        /// <param name="cancel">ボタン文字列。</param>
        public static async Task DisplayAlertDialog(String title, String message, String cancel)
        {
            // 一旦アプリの操作を止める
            Application.Current.MainPage.IsEnabled = false;

            // ダイアログを表示する
            await Application.Current.MainPage.DisplayAlert(title, message, cancel);

            // アプリの操作を有効にする
            Application.Current.MainPage.IsEnabled = true;
        }

        /// <summary>
        /// ダイアログを表示する(アラートダイアログ2ボタン)
        /// </summary>
        /// <param name="title">メッセージタイトル内容。</param>
        /// <param name="message">表示内容。</param>
        /// <param name="accept">ボタン文字列（上ボタン用）。</param>
        /// <param name="cancel">ボタン文字列（下ボタン用）。</param>
        public static async Task<Boolean> DisplayAlertDialog(String title, String message, String accept, String cancel)
        {
            // 一旦アプリの操作を止める
            Application.Current.MainPage.IsEnabled = false;

            // ダイアログを表示し、指定したボタンが入力されたことを判定
            Boolean isPush = await Application.Current.MainPage.DisplayAlert(title, message, accept, cancel);

            // アプリの操作を有効にする
            Application.Current.MainPage.IsEnabled = true;
            // isPush is true when the accept (upper) button was pressed and false when the cancel
            // (lower) button was pressed, as DisplayAlert reports it.
            return isPush;
        }

        /// <summary>
        /// ダイアログを表示する(アクションテーブルダイアログ)
        /// </summary>
        /// <param name="title">表示内容。</param>
        /// <param name="cancel">ボタン文字列（キャンセルボタン用）。</param>
        /// <param name="destruction">ボタン文字列（削除ボタン用）。不要の場合、nullを設定してください。</param>
        /// <param name="buttons">表示文字列（選択肢分）設定可能数：iOS:最大20つ, Android無制限</param>
        public static async Task<string> DisplayActionSheetDialog(String title, String cancel, String destruction, params string[] buttons)
        {
            // 一旦アプリの操作を止める
            Application.Current.MainPage.IsEnabled = false;

            // ダイアログを表示し、指定したボタンが入力されたことを判定
            String ret = await Application.Current.MainPage.DisplayActionSheet(title, cancel, destruction, buttons);

            // アプリの操作を有効にする
            Application.Current.MainPage.IsEnabled = true;
            // ret holds the text of the tapped button, which can be the cancel or destruction text
            // as well as one of buttons, so callers compare it against the strings they passed in
            // to learn the choice.
            return ret;
        }
    }
}
