/*
 * Checks and converts user input for network settings: IPv4 text to and from bytes, IPv6 address
 * and prefix checks, port, hex and printable-ASCII checks, wireless password rules built from
 * those checks, folder name and path checks, channel and key index lists, and a byte array
 * comparison. All methods are static and keep no state beyond the public length fields that the
 * password checks read. The password checks call CheckAsciiNormalStr and CheckHexStr. The folder
 * checks call the private CheckFolderStr and CheckFolderPathStr before applying their length
 * limit. Many of the methods catch exceptions, write them to the console and return a fixed
 * fallback instead of throwing, and that fallback differs from method to method.
 */
using System;

using System.Collections.Generic;

namespace CalsaRia
{
    /// <summary>
    /// ネットワーク共通ユーティリティクラス
    /// </summary>
	public class NetworkCommonUtil
	{
        /// <summary>
        /// WEPの文字列(アスキー)のパスワード桁数(5桁)
        /// </summary>
        public static int WEP_STR_PASS_LENGTH_5 = 5;
        /// <summary>
        /// WEPの文字列(アスキー)のパスワード桁数(13桁)
        /// </summary>
        public static int WEP_STR_PASS_LENGTH_13 = 13;
        /// <summary>
        /// WEPの文字列(16進数)のパスワード桁数(10桁)
        /// </summary>
        public static int WEP_HEX_PASS_LENGTH_10 = 10;
        /// <summary>
        /// WEPの文字列(16進数)のパスワード桁数(26桁)
        /// </summary>
        public static int WEP_HEX_PASS_LENGTH_26 = 26;
        /// <summary>
        /// TKIPおよびAES(Mixed)の16進数のパスワード桁数(64桁)
        /// </summary>
        public static int TKIP_AES_HEX_PASS_LENGTH_64 = 64;
        /// <summary>
        /// TKIPおよびAES(Mixed)の文字列(アスキー)のパスワード桁数(8桁以上)
        /// </summary>
        public static int TKIP_AES_STR_PASS_LENGTH_MIN = 8;
        /// <summary>
        /// TKIPおよびAES(Mixed)の文字列(アスキー)のパスワード桁数(63桁以下)
        /// </summary>
        public static int TKIP_AES_STR_PASS_LENGTH_MAX = 63;
        /// <summary>
        /// AESの文字列(アスキー)のパスワード桁数(8桁)
        /// </summary>
        public static int AES_STR_PASS_LENGTH = 8;


        /// <summary>
        /// byte配列からfriendlyName(カメラニックネーム)を文字列に変換して返却
        /// </summary>
        /// <param name="friendlyNameByte">byte配列。</param>
        /// <returns>ニックネーム文字列。</returns>
        public static String ConvertFriendlyNameToStr(Byte[] friendlyNameByte)
        {
            // The bytes are decoded as UTF-16 little-endian, two bytes per character, and any
            // trailing NUL characters are trimmed off. A null array gives an empty string rather
            // than null.
            String str = "";
            if (friendlyNameByte != null)
            {
                // friendlyName (ニックネーム名変換)
                str = System.Text.Encoding.Unicode.GetString(friendlyNameByte);

                // 文字列末尾のヌル文字を除去
                str = str.TrimEnd('\0');
            }
            return str;
        }

        #region IPv4 byte配列⇔IPv文字列 変換

        /// <summary>
        /// IPv4文字列をIPv4byte配列に変換して返却。
        /// </summary>
        /// <param name="inStr">入力TB内文字列。</param>
        /// <returns>byte配列。</returns>
        public static Byte[] ConvertIPv4StrToByte(String inStr)
        {

            try
            {
                // 入力文字列を.で分離して結果を格納するList<IPv4文字列のグループ化したもの>を作成する
                List<int> ipv4GroupValues = new List<int>();

                // 入力文字列を分割、リストの要素ごとにByteの最小・最大値チェック、オーバーしたらnullを返す。
                string[] ipv4GroupsStr = inStr.Split('.');
                // Only the first four dot-separated parts are read. Fewer than four parts throws
                // an index exception, non-numeric text throws a format exception, and a null inStr
                // throws on Split; every one of these lands in the catch below and the method
                // returns null.
                ipv4GroupValues.Add(int.Parse(ipv4GroupsStr[0]));
                ipv4GroupValues.Add(int.Parse(ipv4GroupsStr[1]));
                ipv4GroupValues.Add(int.Parse(ipv4GroupsStr[2]));
                ipv4GroupValues.Add(int.Parse(ipv4GroupsStr[3]));

                foreach (int i in ipv4GroupValues)
                {
                    if (i < Byte.MinValue || i > Byte.MaxValue)
                    {
                        return null;
                    }
                }

                // 各リストの要素をbyte型としてbyte配列に格納して返却
                byte[] retBytes = { byte.Parse(ipv4GroupsStr[0]), byte.Parse(ipv4GroupsStr[1]), byte.Parse(ipv4GroupsStr[2]), byte.Parse(ipv4GroupsStr[3]) };
                if (retBytes != null)
                {
                    return retBytes;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception e)
            {
                // Any failure is written to the console and turned into a null result, so callers
                // test for null rather than catching.
                Console.WriteLine(e);
                return null;
            }
        }

        /// <summary>
        /// IPv4byte配列をIPv4文字列に変換して返却。
        /// </summary>
        /// <param name="inByte">byte配列。</param>
        /// <returns>IPv4文字列。</returns>
        public static String ConvertIPv4ByteToStr(Byte[] inByte)
        {
            String ret = "";

            for (int i = 0; i < inByte.Length; i++)
            {
                ret = ret + inByte[i];
                if (i != inByte.Length - 1)
                {
                    ret = ret + ".";
                }
            }

            return ret;

        }

        #endregion

        #region IPv4 部分文字列⇒IPv4文字列 変換
        /// <summary>
        /// SFTP用IPv4文字列入力チェック
        /// </summary>
        /// <param name="inStr">入力TB内文字列。</param>
        /// <returns>出力TB用文字列。エラーの場合""を返却。</returns>
        public static String CheckAndParseIPv4StrForSFTP(String inStr)
        {
            try
            {
                System.Net.IPAddress ip;
                // IPAddressを介して、数字以外入力でエラー判定
                if (System.Net.IPAddress.TryParse(inStr, out ip))
                {
                    string[] ipv4Groups = ip.ToString().Split('.');

                    // クラス外入力でエラー判定（クラスA～C以外一律エラー判定）
                    if (ipv4Groups.Length == 4)
                    {
                        int ipv4Group1Int = int.Parse(ipv4Groups[0]);
                        // 224以上のクラスは入力させない
                        if (ipv4Group1Int >= 1 && ipv4Group1Int <= 223)
                        {
                            return ip.ToString();
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e.ToString());
            }

            // Every failed check and every caught exception ends here with an empty string.
            return "";
        }
        #endregion

        #region IPv6 文字列⇔byte配列 変換
        /// <summary>
        /// IPv6入力チェック
        /// </summary>
        /// <param name="inStr">入力TB内文字列。</param>
        /// <returns>true: チェックOK、false: チェックNG。</returns>
        public static bool CheckIPv6Str(string inStr)
        {
            try
            {
                // 入力文字列が39桁を超える場合は桁数NG
                if (inStr.Length > 39)
                {
                    return false;
                }

                // IPAddress.TryParseで入力文字列がIPAddressクラスにパースできたかの結果をboolで返却
                System.Net.IPAddress ip;
                // TryParse alone would also accept IPv4 text, so the address family test limits a
                // true result to IPv6 addresses.
                if (System.Net.IPAddress.TryParse(inStr, out ip) && ip.AddressFamily == System.Net.Sockets.AddressFamily.InterNetworkV6)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e);
                return false;
            }
        }

        /// <summary>
        /// IPv6ネットワーク部分入力チェック
        /// </summary>
        /// <param name="inStr">入力TB内文字列。</param>
        /// <returns>ネットワークプレフィックス長。エラーの場合-1。</returns>
        public static Int32 ConvertIPv6NetworkPrefixLength(String inStr)
        {
            // int.Parse throws on null, empty, non-numeric or overflowing text, and the catch maps
            // that to -1, the same value as an out-of-range length. For example, "64" gives 64,
            // while "0" and "129" give -1.
            try
            {
                // ネットワークプレフィックスを数字に変換
                int length = int.Parse(inStr);

                // ネットワークプレフィックス長は、1~128の範囲なので範囲外だったら-1、範囲内だったら入力値を返して入力を継続。
                if (length >= 1 && length <= 128)
                {
                    return length;
                }
                else
                {
                    return -1;
                }
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e);
                return -1;
            }
        }
        #endregion

        #region 文字コードチェック
        /// <summary>
        /// 文字列が全て16進数かどうかを返すメソッド
        /// </summary>
        /// <param name="inStr">文字列</param>
        /// <returns>true：16進数のみ、false：16進数以外を含む</returns>
        public static bool CheckHexStr(String inStr)
        {
            try
            {
                // Each character must be 0-9, a-f or A-F as Uri.IsHexDigit tests it. "0aF9" gives
                // true, and "0x1F" gives false because of the x.
                if (string.IsNullOrEmpty(inStr)) return false;// nullと空白は禁止
                foreach (char item in inStr)
                {
                    if (!System.Uri.IsHexDigit(item))
                    {
                        return false;
                    }
                }
                return true;

            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e);
                return false;
            }
        }

        /// <summary>
        /// 入力文字列の数値をチェックし、0～65535の数値の場合はその数値の文字列を、
        /// それ以外の場合はnullを返します。
        /// </summary>
        /// <param name="inStr">ポート番号。</param>
        /// <returns>出力ポート番号文字列。</returns>
        public static String CheckPortNumberStr(String inStr)
        {
            try
            {
                // Null gets this early null result. Other unparsable text, such as "" or "abc",
                // reaches the catch and also gives null.
                if (inStr == null)
                {
                    return null;
                }

                // 入力文字列のを数値に変換
                int portNumber = int.Parse(inStr);

                // ポート番号は、0~65535の範囲外だったらnull、範囲内だったら入力値を返して入力を継続。
                if (portNumber >= 0 && portNumber <= 65535)
                {
                    // The parsed number is formatted again instead of returning inStr, so "0080"
                    // comes back as "80" and " 21 " comes back as "21".
                    return portNumber.ToString();
                }
                else
                {
                    return null;
                }
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e);
                return null;
            }
        }

        /// <summary>
        /// \を含む物、`|~^のいずれかを含む文字列を無効とするメソッド
        /// </summary>
        /// <param name="inStr">対象文字列。</param>
        /// <returns>true：有効、false：無効</returns>
        public static bool CheckAsciiNormalStr(string inStr)
        {

            // 正規表現を作る（半角英数記号(スペース含む)を使用していることを確認）
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"^[ -~]+$");

            // 文字列が正規表現にマッチするかどうか判定
            if (r.IsMatch(inStr))
            {
                // 正規表現を作る（ `|~^のいずれかを含むかどうかを確認）
                System.Text.RegularExpressions.Regex ra = new System.Text.RegularExpressions.Regex(@"[\^`|~]");

                // 文字列が正規表現にマッチしていたらfalse
                if (ra.IsMatch(inStr))
                {
                    // [ -~] spans printable ASCII from space (0x20) to tilde (0x7E), so the first
                    // pattern already rejects empty text, control characters and non-ASCII
                    // characters. This second pattern then rejects ^, `, | and ~ within that
                    // range.
                    return false;
                }

                // \が含まれていたらfalse
                if (inStr.Contains(@"\"))
                {
                    // The backslash sits inside the printable range and is not in the second
                    // pattern, so it needs this separate test: "a\b" passes both patterns but is
                    // rejected here.
                    return false;
                }

                // Example: "Pass word1" is valid, while "pass~word" fails the second pattern.
                return true;
            }

            // This is reached for empty text or for any character outside space through tilde. A
            // null inStr is not handled in this method and makes IsMatch throw.
            return false;
        }

        /// <summary>
        /// スペースを含む物、\を含む物、`|~^のいずれかを含む文字列を無効とするメソッド
        /// </summary>
        /// <param name="inStr">対象文字列。</param>
        /// <returns>true：有効、false：無効</returns>
        public static bool CheckAsciiNormalStrNoSpace(string inStr)
        {

            // 正規表現を作る（スペース以外の半角英数記号を使用していることを確認）
            System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"^[!-~]+$");

            // 文字列が正規表現にマッチするかどうか判定
            if (r.IsMatch(inStr))
            {
                // 正規表現を作る（ `|~^のいずれかを含むかどうかを確認）
                System.Text.RegularExpressions.Regex ra = new System.Text.RegularExpressions.Regex(@"[\^`|~]");

                // 文字列が正規表現にマッチしていたらfalse
                if (ra.IsMatch(inStr))
                {
                    // [!-~] starts at 0x21, so, unlike CheckAsciiNormalStr, a space anywhere
                    // already fails the first pattern; this step removes the same four symbols.
                    return false;
                }

                // \が含まれていたらfalse
                if (inStr.Contains(@"\"))
                {
                    return false;
                }

                // Example: "Pass_word1" is valid, while "a b" is not because of the space.
                return true;
            }

            // This is reached for empty text, a space, or any non-printable or non-ASCII
            // character. A null inStr makes IsMatch throw.
            return false;
        }
        #endregion

        #region パスワードチェック
        /// <summary>
        /// A WEP key is valid as 5 or 13 printable characters checked by CheckAsciiNormalStr, or as
        /// 10 or 26 hex digits checked by CheckHexStr. Other lengths, and null, give false. A
        /// 10-character key is tried only as hex, so "abcdefghij" fails while "0123456789" passes.
        /// </summary>
        public static bool CheckPasswordWEP(string inStr)
        {
            bool ret = false;
            if(inStr == null){
                return ret;
            }
            // The length limits come from the public static fields, so reassigning one of them at
            // runtime changes this check and the two below.
            int length = inStr.Length;
            if(length == WEP_STR_PASS_LENGTH_5 || length == WEP_STR_PASS_LENGTH_13 ){
                if(CheckAsciiNormalStr(inStr)){
                    ret = true;
                }
            }else if(length == WEP_HEX_PASS_LENGTH_10 || length == WEP_HEX_PASS_LENGTH_26){
                if(CheckHexStr(inStr)){
                    ret = true;
                }
            }else{
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// Lengths 8..63 are checked as printable text, and exactly 64 is checked as hex. Because
        /// the two ranges don't overlap, a 64-character key must consist only of hex digits, while
        /// "12345678" passes as text.
        /// </summary>
        public static bool CheckPasswordTKIP_AES_Mixed(string inStr)
        {
            bool ret = false;
            if(inStr == null){
                return ret;
            }
            int length = inStr.Length;
            if(length >= TKIP_AES_STR_PASS_LENGTH_MIN && length <= TKIP_AES_STR_PASS_LENGTH_MAX){
                if(CheckAsciiNormalStr(inStr)){
                    ret = true;
                }
            }else if(length == TKIP_AES_HEX_PASS_LENGTH_64){
                if(CheckHexStr(inStr)){
                    ret = true;
                }
            }else{
                ret = false;
            }
            return ret;
        }
        /// <summary>
        /// Only exactly AES_STR_PASS_LENGTH (8) printable characters pass, as tested by
        /// CheckAsciiNormalStr. Any other length, a hex form of any length, or null gives false.
        /// </summary>
        public static bool CheckPasswordAES(string inStr)
        {
            bool ret = false;
            if(inStr == null){
                return ret;
            }
            if(inStr.Length == AES_STR_PASS_LENGTH){
                if(CheckAsciiNormalStr(inStr)){
                    ret = true;
                }
            }else{
                ret = false;
            }
            return ret;

        }
        #endregion

        #region 入力文字チェック
        /// <summary>
        /// 受信した文字列(クリップボードの貼り付けの場合は貼り付け後の文字列)のすべてが半角文字ならtrue
        /// </summary>
        /// <param name="inStr">対象文字列。</param>
        /// <returns>true：半角のみ、false：全角を含む</returns>
        public static bool IsOneByteChar(String inStr)
        {
            // 受信した文字列を判定し、半角のみならtrueで返す
            try
            {
                // Compares the Shift-JIS byte count with the character count. Single-byte
                // characters take one byte each, so any double-byte character makes the byte count
                // larger: "abc" gives 3 bytes for 3 characters, while "aあ" gives 3 bytes for 2
                // characters.
                if (System.Text.Encoding.GetEncoding("Shift-JIS").GetBytes(inStr).Length == inStr.Length)
                {
                    return true;//半角のみ
                }
                else
                {
                    return false; //全角を含む
                }
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e.ToString());
                // If GetEncoding or GetBytes throws, for example for a null inStr, the exception
                // is logged and the result is true.
                return true;
            }
        }

        /// <summary>
        /// フォルダ名チェック
        /// </summary>
        /// <param name="inStr">入力テキストボックス内文字列。</param>
        /// <returns>true：チェックOK、false：チェックNG。</returns>
        public static bool CheckFolderName(string inStr)
        {
            try
            {
                // 入力チェック
                if (!CheckFolderStr(inStr))
                {
                    return false;
                }

                //  128文字以上は不可
                if (inStr.Length >= 128)
                {
                    return false;
                }

                return true;
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e.ToString());
                return true;
            }

        }

        /// <summary>
        /// フォルダパスチェック
        /// </summary>
        /// <param name="inStr">入力テキストボックス内文字列。</param>
        /// <returns>true：チェックOK、false：チェックNG。</returns>
        public static bool CheckFolderPath(string inStr)
        {
            try
            {
                // 入力チェック
                if (!CheckFolderPathStr(inStr))
                {
                    return false;
                }

                //  128文字以上は不可
                if (inStr.Length >= 128)
                {
                    return false;
                }

                return true;
            }
            catch (System.Exception e)
            {
                System.Console.WriteLine(e.ToString());
                return true;
            }
        }
        #endregion

        #region リスト設定
        /// <summary>
        /// With isBELRENO the list is 0 to 13 followed by 36, 40, 44, 48, 149, 153, 157, 161 and 165;
        /// otherwise it is 0 to 11.
        /// </summary>
        public static List<int> ChannelList(bool isBELRENO)
        {
            // Each call builds a new list, 23 entries with isBELRENO and 12 without, so a caller
            // can modify the result without affecting later calls.
            List<int> results = new List<int>();
            if(isBELRENO){
                for (int i = 0; i <= 13; i++)
                {
                    results.Add(i);
                }
            
                results.Add(36);
                results.Add(40);
                results.Add(44);
                results.Add(48);
                results.Add(149);
                results.Add(153);
                results.Add(157);
                results.Add(161);
                results.Add(165);
            }else{
                for (int i = 0; i <= 11; i++)
                {
                    results.Add(i);
                }
            }
            return results;
        }

        /// <summary>
        /// Each call returns a new list of 1, 2, 3 and 4. It starts at 1, unlike ChannelList, which
        /// starts at 0.
        /// </summary>
        public static List<int> KeyIndexList()
        {
            List<int> results = new List<int>();
            for (int i = 1; i <= 4; i++)
            {
                results.Add(i);
            }
            return results;
        }

        #endregion

        #region その他
        /// <summary>
        /// The first character may be an ASCII digit or letter, -, _, (, ), [ or ]. Later
        /// characters may also be a space, so " a" fails while "my folder" passes. Empty text fails
        /// first, and a null inStr throws on Equals because this method has no catch.
        /// </summary>
        private static bool CheckFolderStr(string inStr)
        {
            // 空文字
            if (inStr.Equals(""))
            {
                return false;
            }

            //  1文字ずつ見ていく
            for (int i = 0; i < inStr.Length; i++)
            {
                // Each character is tested as a one-character string. The ^ in the patterns
                // anchors only the first alternative, but with a single character every
                // alternative still tests just that character.
                string str = new string(inStr[i], 1);

                if (i == 0)
                {
                    // 以下の文字以外false
                    // 半角英数字
                    System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"^[0-9]|[A-Z]|[a-z]|[-]|[_]|[(]|[)]|[\[]|[\]]");
                    if (!r.IsMatch(str))
                    {
                        return false;
                    }
                }
                else
                {
                    // 以下の文字以外false
                    // スペース
                    // 半角英数字
                    System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"^[ ]|[0-9]|[A-Z]|[a-z]|[-]|[_]|[(]|[)]|[\[]|[\]]");
                    if (!r.IsMatch(str))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        private static bool CheckFolderPathStr(string inStr)
        {
            // 空文字
            if (inStr.Equals(""))
            {
                return false;
            }

            //  1文字ずつ見ていく
            for (int i = 0; i < inStr.Length; i++)
            {
                // Every position uses the same set: ASCII letters and digits, -, _, (, ), [, ],
                // space and /. So "/photos/raw" and " a" pass, while "\" and ":" fail. There is no
                // rule about leading, doubled or trailing slashes.
                string str = new string(inStr[i], 1);

                // 以下の文字以外false
                // スペース
                // 半角英数字
                // / 半角スラッシュ
                System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex(@"^[0-9]|[A-Z]|[a-z]|[-]|[_]|[(]|[)]|[\[]|[\]]|[ ]|[/]");
                if (!r.IsMatch(str))
                {
                    return false;
                }

            }

            return true;
        }

        // バイト配列の比較
        public static bool IsMatchByte(byte[] data1, byte[] data2){

            // A null on either side never matches, not even two nulls. Arrays of different length
            // fail before any byte is compared, and two empty arrays match.
            if(data1 == null || data2 == null) { return false; }

            if (data1.Length != data2.Length) { return false; }

            for (int i = 0; i < data1.Length; i++)
            {
                if(data1[i] != data2[i])
                {
                    return false;
                }
            }
            return true;
        }
        #endregion
    }
}
