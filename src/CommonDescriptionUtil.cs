/*
 * Builds plain text blocks from lists and names: each tag becomes its own indented, bracketed
 * line, each data item becomes its own line unchanged, and a section name is wrapped in angle
 * brackets with one of two framings. The methods keep no state, can be called in any order, and
 * return ordinary strings that a caller can join together.
 */
using System.Collections.Generic;
using System.Text;

namespace CalsaRia
{
    /// <summary>
    /// 共通記述作成ユーティリティークラス
    /// </summary>
    public class CommonDescriptionUtil
    {
        #region インターフェース

        /// <summary>
        /// タグ文字列を作成し返却
        /// </summary>
        /// <param name="tagList">タグ情報リスト。</param>
        /// <param name="indent">インデント数。</param>
        /// <returns>タグ文字列。</returns>
        public static string ConvertTagString(List<string> tagList, int indent)
        {
            StringBuilder tagStringBuilder = new StringBuilder();

            // Each tag produces one line made of the indent spaces, the tag in square brackets,
            // and the newline from AppendLine. For example, tags {"a","b"} with indent 2 give "
            // [a]" and "  [b]" on separate lines. An empty list gives an empty string, and a zero
            // or negative indent adds no spaces.
            foreach (string tag in tagList)
            {
                // インデント分の半角空白を作成
                for (int idx = 0; idx < indent; idx++)
                {
                    tagStringBuilder.Append(" ");
                }

                // タグ情報を開始記号付きでタグ文字列バッファに追加
                tagStringBuilder.Append("[");
                tagStringBuilder.Append(tag);
                tagStringBuilder.Append("]");
                tagStringBuilder.AppendLine();
            }

            return tagStringBuilder.ToString();
        }

        /// <summary>
        /// データ文字列を作成し返却
        /// </summary>
        /// <param name="dataList">データ情報リスト。</param>
        /// <returns>データ文字列。</returns>
        public static string ConvertDataString(List<string> dataList)
        {
            StringBuilder dataStringBuilder = new StringBuilder();

            // Every item, including the last one, ends with a newline, so {"x","y"} gives "x",
            // newline, "y", newline. An empty list gives an empty string.
            foreach (string data in dataList)
            {
                // リストの値をそのままデータ文字列バッファに追加
                dataStringBuilder.AppendLine(data);
            }

            return dataStringBuilder.ToString();
        }

        /// <summary>
        /// 項目名文字列を作成し返却
        /// </summary>
        /// <param name="inStr">対象文字列。</param>
        /// <param name="isParagraph">目録かどうか。</param>
        /// <returns>項目名文字列。</returns>
        public static string ConvertSectionString(string inStr, bool isParagraph)
        {
            string ret = "";

            // With isParagraph, "Tags" becomes "--- <Tags> ---"; without it, the result is "
            // <Tags>" with two leading spaces. A null inStr concatenates as empty, giving "<>"
            // inside either frame.
            if (isParagraph)
            {
                // 目録の場合の項目名文字列
                ret = "--- <" + inStr + "> ---";
            }
            else
            {
                // 目録ではない場合の項目名文字列
                ret = "  <" + inStr + ">";
            }

            return ret;
        }

        #endregion

    }
}
