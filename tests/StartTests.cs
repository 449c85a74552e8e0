/*
 * Drives the app through quit and restart on one data folder to check what start restores from
 * SettingData.bin, NwstData.bin and ActsData.bin. The files are AES-encrypted XML. Decrypt and
 * Encrypt use the key and IV from NIFParseWrap.GetAESKey, so a test can edit a file inside the
 * Restart callback while the app is stopped. Each case that cannot be read shows
 * App_Msg_NewFormatDataFound and must leave the file as it was through the next quit.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using DotnetEdsNIFParse;
using Xunit;

namespace CalsaRia.Tests
{
    /// <summary>
    /// Start restores the three data files, quit writes them; the version check guards data of a newer app.
    /// </summary>
    public class StartTests
    {
        /// <summary>
        /// Returns the full path because that path is queued with Answer as the file-dialog reply
        /// for Open NWST File.
        /// </summary>
        internal static string WriteSettingFile(string folder, string name = "setting.nif")
        {
            var path = Path.Combine(folder, name);
            File.WriteAllBytes(path, SettingFileTests.MakeSetting().Binary);
            return path;
        }

        static string Decrypt(string file)
        {
            NIFParseWrap.GetAESKey(out byte[] key, out byte[] iv);
            using (var aes = Aes.Create())
            {
                // The whole file goes through one TransformFinalBlock call, which also removes the
                // padding, and the plain bytes are read as UTF-8 text.
                return Encoding.UTF8.GetString(aes.CreateDecryptor(key, iv).TransformFinalBlock(File.ReadAllBytes(file), 0, (int)new FileInfo(file).Length));
            }
        }

        static void Encrypt(string file, string xml)
        {
            NIFParseWrap.GetAESKey(out byte[] key, out byte[] iv);
            using (var aes = Aes.Create())
            {
                var plain = Encoding.UTF8.GetBytes(xml);
                File.WriteAllBytes(file, aes.CreateEncryptor(key, iv).TransformFinalBlock(plain, 0, plain.Length));
            }
        }

        [Fact]
        public void StartShowsTheTopScreenAndQuitKeepsTheList()
        {
            using (var app = new TestApp())
            {
                Assert.Contains("Network setting", app.Screen);
                Assert.Contains("File operation", app.Screen);
                Assert.Contains("Camera operation", app.Screen);
                Assert.Contains("App setting", app.Screen);
                // The quoted count starts at (0) in a fresh data folder and becomes (1) after one
                // file is opened.
                Assert.Contains("\"(0)\"", app.Screen);

                app.Answer(WriteSettingFile(app.Root)).Do("click Open NWST File", "answer OK");
                Assert.Contains("\"(1)\"", app.Screen);

                app.Restart();
                foreach (var file in new[] { "SettingData.bin", "NwstData.bin", "ActsData.bin" })
                {
                    Assert.True(File.Exists(app.DataDir + file), file);
                }
                Assert.Contains("\"(1)\"", app.Screen);
                Assert.Contains("Studio set", app.Screen);
            }
        }

        [Fact]
        public void DataOfANewerVersionIsReportedAndNotOverwritten()
        {
            using (var app = new TestApp())
            {
                app.Answer(WriteSettingFile(app.Root)).Do("click Open NWST File", "answer OK");
                var file = app.DataDir + "SettingData.bin";
                byte[] written = null;
                // written is taken after the edit and before start, so it is the exact file the
                // app found. After the message is answered and the app quits again, the file must
                // still equal it.
                app.Restart(() =>
                {
                    Encrypt(file, Decrypt(file).Replace("<Version>1</Version>", "<Version>2</Version>"));
                    written = File.ReadAllBytes(file);
                });
                Assert.Contains(Properties.Resources.App_Msg_NewFormatDataFound, app.Screen);
                app.Do("answer OK");
                app.Restart();
                Assert.Equal(written, File.ReadAllBytes(file));
            }
        }

        [Fact]
        public void DataThatDoesNotDecryptIsReportedAndNotOverwritten()
        {
            using (var app = new TestApp())
            {
                // Sixteen bytes are one AES block of arbitrary content. The length check after
                // another quit shows the app did not write the file back.
                app.Restart(() => File.WriteAllBytes(app.DataDir + "SettingData.bin", new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 }));
                Assert.Contains(Properties.Resources.App_Msg_NewFormatDataFound, app.Screen);
                app.Do("answer OK");
                app.Restart();
                Assert.Equal(16, new FileInfo(app.DataDir + "SettingData.bin").Length);
            }
        }

        [Fact]
        public void AMissingFileIsSkippedAndOneThatDoesNotReadIsNotOverwritten()
        {
            using (var app = new TestApp())
            {
                // Edit puts the setting's entries into the pools.
                app.Answer(WriteSettingFile(app.Root)).Do("click Open NWST File", "answer OK", "click EditNetworkSettingButton", "click Cancel");
                var nwst = app.DataDir + "NwstData.bin";
                // The first restart starts with SettingData.bin missing. The second restart quits
                // that session, and NwstData.bin must still hold the pooled Office LAN entry.
                app.Restart(() => File.Delete(app.DataDir + "SettingData.bin"));
                app.Restart();
                Assert.Contains("Office LAN", Decrypt(nwst));

                // This text encrypts correctly but holds incomplete XML, so decryption works and
                // reading the setting list fails.
                app.Restart(() => Encrypt(app.DataDir + "SettingData.bin", "<ArrayOfSettingData><SettingData>"));
                Assert.Contains(Properties.Resources.App_Msg_NewFormatDataFound, app.Screen);
                app.Do("answer OK");
                app.Restart();
                Assert.Contains("Office LAN", Decrypt(nwst));
            }
        }

        [Fact]
        public void DataOfAnOlderVersionIsRead()
        {
            using (var app = new TestApp())
            {
                app.Answer(WriteSettingFile(app.Root)).Do("click Open NWST File", "answer OK");
                var file = app.DataDir + "SettingData.bin";
                // Version 0 is older than the 1 the app writes, so the data loads with no message
                // and the setting name shows.
                app.Restart(() => Encrypt(file, Decrypt(file).Replace("<Version>1</Version>", "<Version>0</Version>")));
                Assert.DoesNotContain(Properties.Resources.App_Msg_NewFormatDataFound, app.Screen);
                Assert.Contains("Studio set", app.Screen);
            }
        }
    }
}
