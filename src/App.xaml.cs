/*
 * Restores the app's saved settings, NwstBox entries and ActsBox entries at startup and writes
 * them back when the app shuts down. The constructor sets the culture on macOS, initializes the
 * EOS core and the NIF parse library, then decrypts three XML files into the DataManager stores
 * before the first page is built. Each file is AES-128 CBC encrypted with a key and IV from
 * NIFParseWrap, and its first entry's Version is compared with the version this build knows.
 * TerminateApp shuts the libraries down and saves the stores, unless loading raised the
 * app-require-update error.
 */
using Xamarin.Forms;
using com.canon.eos;
using System;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.IO;
using System.Security.Cryptography;
using System.Globalization;
using CalsaRia.Top;
using DotnetEdsNIFParse;

namespace CalsaRia
{
	public partial class App : Application
    {
        /// <summary>
        /// Holds the status returned by EOSCore initialize in the constructor.
        /// </summary>
        private EOSError err;

		public App()
		{
			InitializeComponent();

            Console.WriteLine("--- TargetPlatform Check ---");
            string runtimePlatform = Device.RuntimePlatform;
            Console.WriteLine(runtimePlatform);
            // The comparison is exact and case-sensitive. Only on macOS is the resource culture
            // taken from the platform ILocalize service; other platforms keep the default culture.
            if(runtimePlatform.Equals("macOS")){
                CultureInfo culture = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
                CalsaRia.Properties.Resources.Culture = culture;
                DependencyService.Get<ILocalize>().SetLocale(culture);
            }
            err = EOSCore.getInstance().initialize();
            NIFParseWrap.EdsCfpInitialize();

            // RestoreData runs after both libraries are initialized and before the main page is
            // created, so the three stores are already filled when TopMainPage is constructed.
            RestoreData();

            MainPage = new NavigationPage(new TopMainPage());
		}

		protected override void OnStart()
		{
		}

		protected override void OnSleep()
		{
		}

		protected override void OnResume()
		{
		}

        public static void TerminateApp()
        {
            // Static so platform code can call it at exit; it needs no App instance.
            EOSCore.getInstance().terminate();
            NIFParseWrap.EdsCfpTerminate();
            DataManager.Instance.SettingDataStore.Cancel();
            DataManager.Instance.ActsBoxDataStore.Cancel();
            DataManager.Instance.NwstBoxDataStore.Cancel();

            // アプリ要更新エラーの場合、バイナリファイルに記録させない
            // 元バージョンが更新され、適切な新バージョン情報が生成される可能性があるため
            if (DataManager.Instance.initializeDataError.ErrorCode != ENSTError.ERROR_CODE.ENST_ERROR_APP_REQUIRE_UPDATE)
            {
                SaveData();
            }
            return;
        }

        /// <summary>
        /// デバイス設定（カスタム機能使用の有無、デバイス設定 MF）の復元
        /// </summary>
        private void RestoreData()
        {
            try
            {
                // バイナリファイル保存先のプラットフォーム固有なフルパスを取得
                string writeDirStr = DependencyService.Get<IFileManager>().GetUserDataPath();

                // 共通鍵取得
                NIFParseWrap.GetAESKey(out byte[] key, out byte[] iv);

                // バイナリ復号
                FileStream fs;
                // A missing file is skipped. All three files are read inside one try block, so an
                // unreadable file stops the rest from being read; the catch below then keeps
                // TerminateApp from saving the partly filled stores over the files.
                fs = File.Exists(writeDirStr + "SettingData.bin") ? new FileStream(writeDirStr + "SettingData.bin", FileMode.Open, FileAccess.Read) : null;
                if (fs != null)
                {
                    var serializer = new XmlSerializer(typeof(SettingData[]));
                    // DecryptData closes fs and returns null when decryption fails. new
                    // MemoryStream(null) then throws, and the outer catch handles it.
                    MemoryStream mems = new MemoryStream(DecryptData(fs, key, iv));
                    // The version check only sets the error flag. Deserialization below still
                    // runs, whatever version is found.
                    CheckXMLVersionForSetting(mems);

                    // XElement.Load in the version check read the stream to its end, so it is
                    // rewound before the serializer reads it again.
                    mems.Seek(0, SeekOrigin.Begin);
                    // Items are appended to the store's list, so entries already there are kept.
                    foreach (var itm in (SettingData[])(serializer.Deserialize(mems)))
                    {
                        DataManager.Instance.SettingDataStore.DataList.Add(itm);
                    }
                    // ファイルとストリームをclose
                    fs.Close();
                    mems.Close();
                }

                // Same steps as for SettingData: decrypt, check the NwstBox version, rewind, then
                // append.
                fs = File.Exists(writeDirStr + "NwstData.bin") ? new FileStream(writeDirStr + "NwstData.bin", FileMode.Open, FileAccess.Read) : null;
                if (fs != null)
                {
                    var serializer = new XmlSerializer(typeof(NwstBox[]));
                    MemoryStream mems = new MemoryStream(DecryptData(fs, key, iv));
                    CheckXMLVersionForNwst(mems);

                    mems.Seek(0, SeekOrigin.Begin);
                    foreach (var itm in (NwstBox[])(serializer.Deserialize(mems)))
                    {
                        DataManager.Instance.NwstBoxDataStore.DataList.Add(itm);
                    }
                    // ファイルとストリームをclose
                    fs.Close();
                }

                fs = File.Exists(writeDirStr + "ActsData.bin") ? new FileStream(writeDirStr + "ActsData.bin", FileMode.Open, FileAccess.Read) : null;
                if (fs != null)
                {
                    var serializer = new XmlSerializer(typeof(ActsBox[]));
                    MemoryStream mems = new MemoryStream(DecryptData(fs, key, iv));
                    CheckXMLVersionForActs(mems);

                    mems.Seek(0, SeekOrigin.Begin);
                    foreach (var itm in (ActsBox[])(serializer.Deserialize(mems)))
                    {
                        DataManager.Instance.ActsBoxDataStore.DataList.Add(itm);
                    }
                    fs.Close();
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                // As for a file that cannot be decrypted, the files are left untouched on exit.
                DataManager.Instance.initializeDataError.ErrorCode = ENSTError.ERROR_CODE.ENST_ERROR_APP_REQUIRE_UPDATE;
                return;
            }
        }

        /// <summary>
        /// デバイス設定（カスタム機能使用の有無、デバイス設定 MF）の保存
        /// </summary>
        private static void SaveData()
        {
            // Serializes each store to XML in memory, encrypts the whole buffer and overwrites its
            // file. Nothing here catches exceptions, so a failure on one file leaves the later
            // files unwritten.
            string writeDirStr = DependencyService.Get<IFileManager>().GetUserDataPath();
            var serializer = new XmlSerializer(typeof(SettingData[]));
            MemoryStream mems = new MemoryStream();

            // リストを配列に移す
            SettingData[] datalist = new SettingData[DataManager.Instance.SettingDataStore.DataList.Count];
            // The array is sized to Count, so an empty list serializes as an empty array element
            // and still produces a file.
            DataManager.Instance.SettingDataStore.DataList.CopyTo(datalist, 0);

            // 構造体を保存
            serializer.Serialize(mems, datalist);

            // FileMode.Create truncates an existing file, so the old contents are replaced, not
            // appended to.
            FileStream fs = new FileStream(writeDirStr + "SettingData.bin", FileMode.Create, FileAccess.Write);
            // One key and IV pair is fetched and reused for all three files, matching the single
            // pair RestoreData uses to decrypt them.
            NIFParseWrap.GetAESKey(out byte[] key, out byte[] iv);
            var buffer = EncryptData(mems, key, iv);
            fs.Write(buffer, 0, buffer.Length);
            mems.Close();
            fs.Close();

            var serializer2 = new XmlSerializer(typeof(NwstBox[]));
            MemoryStream mems2 = new MemoryStream();
            NwstBox[] datalist2 = new NwstBox[DataManager.Instance.NwstBoxDataStore.DataList.Count];
            DataManager.Instance.NwstBoxDataStore.DataList.CopyTo(datalist2, 0);
            serializer2.Serialize(mems2, datalist2);
            FileStream fs2 = new FileStream(writeDirStr + "NwstData.bin", FileMode.Create, FileAccess.Write);
            var buffer2 = EncryptData(mems2, key, iv);
            fs2.Write(buffer2, 0, buffer2.Length);
            mems2.Close();
            fs2.Close();

            var serializer3 = new XmlSerializer(typeof(ActsBox[]));
            MemoryStream mems3 = new MemoryStream();
            ActsBox[] datalist3 = new ActsBox[DataManager.Instance.ActsBoxDataStore.DataList.Count];
            DataManager.Instance.ActsBoxDataStore.DataList.CopyTo(datalist3, 0);
            serializer3.Serialize(mems3, datalist3);
            FileStream fs3 = new FileStream(writeDirStr + "ActsData.bin", FileMode.Create, FileAccess.Write);
            var buffer3 = EncryptData(mems3, key, iv);
            fs3.Write(buffer3, 0, buffer3.Length);
            mems3.Close();
            fs3.Close();
        }

        /// <summary>
        /// SettingDataのXMLデータのバージョンチェックを行う
        /// </summary>
        private static void CheckXMLVersionForSetting(Stream fs)
        {
            try
            {
                // Rewinds the stream before reading, because the caller passes a MemoryStream
                // positioned after the decrypted data was written.
                fs.Seek(0, SeekOrigin.Begin);
                // The root is the serialized array and Element("SettingData") is its first item.
                // An empty array returns null, so .Element throws and the catch returns without
                // setting any error.
                string xmlVersion = XElement.Load(fs).Element("SettingData").Element("Version").Value;
                Console.WriteLine("XML(SettingData) version : " + xmlVersion);
                // A non-numeric Version throws FormatException, which is caught and logged only.
                int xmlVersionInt = int.Parse(xmlVersion);
                if (xmlVersionInt != SettingData.VERSION_SETTING_DATA)
                {
                    // Only a newer file version raises the error. With VERSION_SETTING_DATA 2, a
                    // file version of 3 sets it and a file version of 1 is accepted silently.
                    if (xmlVersionInt >= SettingData.VERSION_SETTING_DATA)
                    {
                        DataManager.Instance.initializeDataError.ErrorCode = ENSTError.ERROR_CODE.ENST_ERROR_APP_REQUIRE_UPDATE;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                return;
            }
        }

        /// <summary>
        /// ActsBoxのXMLデータのバージョンチェックを行う
        /// </summary>
        private static void CheckXMLVersionForActs(Stream fs)
        {
            try
            {
                fs.Seek(0, SeekOrigin.Begin);
                // Same rule as the SettingData check, applied to the first ActsBox element and
                // VERSION_ACTSBOX.
                string xmlVersion = XElement.Load(fs).Element("ActsBox").Element("Version").Value;
                Console.WriteLine("XML(ActsBox) version : " + xmlVersion);
                int xmlVersionInt = int.Parse(xmlVersion);
                if (xmlVersionInt != ActsBox.VERSION_ACTSBOX)
                {
                    if (xmlVersionInt >= ActsBox.VERSION_ACTSBOX)
                    {
                        DataManager.Instance.initializeDataError.ErrorCode = ENSTError.ERROR_CODE.ENST_ERROR_APP_REQUIRE_UPDATE;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                return;
            }
        }

        /// <summary>
        /// NwstBoxのXMLデータのバージョンチェックを行う
        /// </summary>
        private static void CheckXMLVersionForNwst(Stream fs)
        {
            try
            {
                fs.Seek(0, SeekOrigin.Begin);
                // Same rule applied to the first NwstBox element and VERSION_NWSTBOX.
                string xmlVersion = XElement.Load(fs).Element("NwstBox").Element("Version").Value;
                Console.WriteLine("XML(NwstBox) version : " + xmlVersion);
                int xmlVersionInt = int.Parse(xmlVersion);
                if (xmlVersionInt != NwstBox.VERSION_NWSTBOX)
                {
                    if (xmlVersionInt >= NwstBox.VERSION_NWSTBOX)
                    {
                        DataManager.Instance.initializeDataError.ErrorCode = ENSTError.ERROR_CODE.ENST_ERROR_APP_REQUIRE_UPDATE;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                return;
            }
        }

        /// <summary>
        /// 暗号化
        /// </summary>
        private static byte[] EncryptData(MemoryStream inStream, byte[] key, byte[] iv)
        {
            // These parameters (128-bit block and key, CBC, PKCS7) must match DecryptData exactly,
            // or reading the saved files fails on padding.
            RijndaelManaged rijndael = new RijndaelManaged();
            rijndael.BlockSize = 128;
            rijndael.KeySize = 128;
            rijndael.Mode = CipherMode.CBC;
            rijndael.Padding = PaddingMode.PKCS7;
            rijndael.Key = key;
            rijndael.IV = iv;

            // 暗号化オブジェクトを取得して、strを暗号化
            ICryptoTransform encryptor = rijndael.CreateEncryptor(rijndael.Key, rijndael.IV);
            MemoryStream outStream = new MemoryStream();
            CryptoStream encryptStream = new CryptoStream(outStream, encryptor, CryptoStreamMode.Write);
            // ToArray takes the whole buffer no matter where the stream is positioned. PKCS7 pads
            // to the next 16-byte multiple, so 100 bytes of XML give 112 bytes, and exactly 32
            // bytes give 48.
            encryptStream.Write(inStream.ToArray(), 0, (int)inStream.Length);
            // Closing the CryptoStream flushes the final padded block into outStream; without it
            // the last block would be missing.
            encryptStream.Close();

            // 暗号化したものをバイト配列で返す
            return outStream.ToArray();
        }

        /// <summary>
        /// Decrypts the whole input stream and returns the plaintext bytes, or null after setting
        /// the app-require-update error when decryption fails.
        /// </summary>
        private static byte[] DecryptData(Stream inStream, byte[] key, byte[] iv)
        {
            RijndaelManaged rijndael = new RijndaelManaged();
            rijndael.BlockSize = 128;
            rijndael.KeySize = 128;
            rijndael.Mode = CipherMode.CBC;
            rijndael.Padding = PaddingMode.PKCS7;
            rijndael.Key = key;
            rijndael.IV = iv;

            // 復号化オブジェクトを取得して、byte配列化したstrを復号化
            ICryptoTransform decryptor = rijndael.CreateDecryptor(rijndael.Key, rijndael.IV);
            // The whole file is buffered in memory, and the input stream is then closed here, so
            // callers must not use it afterward.
            byte[] inBuffer = new byte[inStream.Length];
            inStream.Seek(0, SeekOrigin.Begin);
            inStream.Read(inBuffer, 0, inBuffer.Length);
            inStream.Close();

            byte[] outBuffer = null;
            try
            {
                CryptoStream decryptStream = new CryptoStream(new MemoryStream(inBuffer), decryptor, CryptoStreamMode.Read);
                MemoryStream outStream = new MemoryStream();
                byte[] rBuf = new byte[1024];
                // Reads plaintext in 1024-byte chunks until Read returns 0. The padding check
                // happens on the last block, so a wrong key or a corrupt file throws inside this
                // loop.
                while (true)
                {
                    int size = decryptStream.Read(rBuf, 0, rBuf.Length);
                    if (size <= 0)
                    {
                        break;
                    }

                    outStream.Write(rBuf, 0, size);
                }
                outBuffer = outStream.ToArray();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
                // Because this flag is set, TerminateApp skips SaveData and the unreadable file on
                // disk is kept.
                DataManager.Instance.initializeDataError.ErrorCode = ENSTError.ERROR_CODE.ENST_ERROR_APP_REQUIRE_UPDATE;
            }
            return outBuffer;
        }
	}
}
