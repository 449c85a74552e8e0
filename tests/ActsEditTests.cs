/*
 * Drives the app through TestApp command strings (click, type, pick, answer) against a text
 * rendering of its screen, then checks both that text and the ACTS entries that Save put into the
 * DataManager pool. Screen tests that browse a server use local FTP and SFTP servers whose ports
 * come from environment variables or defaults. A bash script starts each server only when nothing
 * accepts connections on its port, and the Lazy fields keep that to at most once per test process.
 * The form-rule tests skip the screen: they build an FtpSettingViewModel directly and use Check to
 * set one input, run its CheckAndSet method and compare the verdict and error text. The helpers
 * find controls by the label text that precedes them, so they depend on the screen's "N. Kind
 * \"text\"" line format.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using CalsaRia.FTPSetting;
using Xunit;
using static DotnetEdsNIFParse.NIFParseWrap;
using R = CalsaRia.Properties.Resources;

namespace CalsaRia.Tests
{
    /// <summary>
    /// ACTS edit screen (top "Create new", network screen, ACTS "Create new"): an FTP entry with a folder picked by
    /// browsing the local FTP server, port and folder errors refuse Save, FTPS with trust and certificate file, SFTP
    /// with a folder picked by browsing the local SFTP server with the SFTP login, browser remote, Cancel keeps the
    /// pool, browsing a server that does not answer; the FTP form's rules for port, folder path, server name, user and
    /// password, and which fields Save checks in each mode.
    /// </summary>
    public class ActsEditTests
    {
        // The one-byte check of passwords uses Shift-JIS, which the platform provides.
        static ActsEditTests() => Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);

        /// <summary>
        /// The store that Save writes entries into; tests read it back to see what was really
        /// stored, not only what the screen shows.
        /// </summary>
        static IDataStore<ActsBox> Pool => DataManager.Instance.ActsBoxDataStore;

        /// <summary>The local FTP server's port (CALSARIA_TEST_FTP_PORT, default 2121); started once if nothing listens.</summary>
        static readonly Lazy<string> FtpPort = new Lazy<string>(() => Server("ftp-server.sh", "CALSARIA_TEST_FTP_PORT", "2121"));

        /// <summary>The local SFTP server's port (CALSARIA_TEST_SFTP_PORT, default 2222); started once if nothing listens.</summary>
        static readonly Lazy<string> SftpPort = new Lazy<string>(() => Server("sftp-server.sh", "CALSARIA_TEST_SFTP_PORT", "2222"));

        /// <summary>
        /// Returns the port as text for typing into the form. The script gets the port as its
        /// argument and must exit with 0, or the calling test fails. A non-numeric variable makes
        /// int.Parse throw, and the Lazy keeps that exception, so every test using that server
        /// fails with it.
        /// </summary>
        static string Server(string scriptName, string portVariable, string defaultPort)
        {
            string port = Environment.GetEnvironmentVariable(portVariable) ?? defaultPort;
            if (!Listening(int.Parse(port)))
            {
                var start = new ProcessStartInfo("bash") { ArgumentList = { Path.Combine(TestApp.SourceDir, ".ci", scriptName), port } };
                using (var script = Process.Start(start))
                {
                    script.WaitForExit();
                    Assert.True(script.ExitCode == 0, scriptName + " " + port + " exited with " + script.ExitCode);
                }
            }
            return port;
        }

        static bool Listening(int port)
        {
            try
            {
                // A completed connect counts as listening; a refused connection surfaces as
                // SocketException, and any other exception propagates.
                using (new TcpClient("127.0.0.1", port)) { return true; }
            }
            catch (SocketException)
            {
                return false;
            }
        }

        /// <summary>Clicks the button with this text in the network screen's ACTS part.</summary>
        static TestApp ClickActs(TestApp app, string text)
        {
            // Lines before the ACTS section label are skipped, so a button with the same text in
            // an earlier part of the screen is not clicked. The id is the text before the first
            // '.' of the trimmed line, e.g. "12. Button \"Save\"" gives "click 12". First throws
            // if no such button follows.
            var lines = app.Screen.Split('\n').SkipWhile(l => !l.Contains(R.NetworkSettingActs_Label_ActsSetting));
            return app.Do("click " + lines.First(l => l.Contains("Button") && l.Contains("\"" + text + "\"")).Trim().Split('.')[0]);
        }

        /// <summary>From the top screen to a new ACTS entry's edit page, its name typed.</summary>
        static TestApp OpenNew(TestApp app, string name) => NewActs(app.Do("click " + R.COMMON_Button_Create_New), name);

        /// <summary>From the network screen to a new ACTS entry's edit page, its name typed.</summary>
        static TestApp NewActs(TestApp app, string name) => ClickActs(app, R.COMMON_Button_Create_New).Do("type ActsName_Entry " + name);

        /// <summary>Types into (or picks in) the entry or picker that follows the last label with the given text.</summary>
        static TestApp Fill(TestApp app, params (string label, string value)[] fields)
        {
            foreach (var (label, value) in fields)
            {
                // The screen is read again for each field because a choice can change the layout;
                // picking FTPS, for example, adds the trust field that the same call fills next.
                var lines = app.Screen.Split('\n');
                // The range stops one short so lines[i + 1] always exists. Last picks the final
                // label with that exact text whose next line is an Entry or Picker, e.g. "7. Label
                // \"Port\"" followed by "8. Entry" yields "type 8 2121".
                int at = Enumerable.Range(0, lines.Length - 1).Last(i => lines[i].EndsWith(". Label \"" + label + "\"")
                    && Regex.IsMatch(lines[i + 1], @"^\s*\d+\. (Entry|Picker)"));
                var field = Regex.Match(lines[at + 1], @"^\s*(\d+)\. (\w+)");
                app.Do((field.Groups[2].Value == "Picker" ? "pick " : "type ") + field.Groups[1].Value + " " + value);
            }
            return app;
        }

        /// <summary>
        /// Runs commands that reach the FTP server. The host waits up to 30 s for a running handler's server call; while
        /// the indicator still runs, an empty command lets it wait again.
        /// </summary>
        static TestApp Browse(TestApp app, params string[] commands)
        {
            foreach (var command in commands)
            {
                app.Do(command);
                // At most 100 extra waits; if the indicator is still running after them, the loop
                // gives up and the test's following asserts decide the outcome.
                for (int i = 0; i < 100 && app.Screen.Contains("ActivityIndicator running"); i++)
                {
                    app.Do("");
                }
            }
            return app;
        }

        /// <summary>
        /// Single throws when no entry or more than one entry has that name, so a duplicate save
        /// also fails the test.
        /// </summary>
        static ActsModeContainer Saved(string name) => Pool.DataList.Single(b => b.Anme == name).CurrentActsModeContainer;

        [Fact]
        public void FtpEntryWithABrowsedFolderSaves()
        {
            // Reading Value before the app starts ensures the server is up before anything is
            // browsed.
            string port = FtpPort.Value;
            // Eight hex digits of a new Guid give a folder name that no earlier run created on a
            // server that may keep its files between runs.
            string folder = "new" + Guid.NewGuid().ToString("N").Substring(0, 8);
            using (var app = new TestApp())
            {
                OpenNew(app, "Upload");
                Fill(app, (R.Box_Label_Ftsn, "127.0.0.1"), (R.Box_Label_Ftsp, port), (R.Box_Label_Fttm, R.COMMON_Picker_Choise_Use),
                    (R.FTPSetting_Label_LoginMethod, R.FTPSetting_Choice_LoginPassword), (R.Box_Label_Ftun, "calsaria"),
                    (R.Box_Label_Ftup, "calsaria"), (R.Box_Label_Fpss, R.COMMON_Picker_Choise_NoUse));
                // "a*b" is a folder name the dialog refuses; the assert below expects that error
                // before a valid name is tried.
                Browse(app, "click " + R.FTPSetting_Button_Server_Refer, "answer photos", "answer " + R.FTPSetting_Select_CreateNewFolder, "answer OK a*b");
                Assert.Contains(R.FTPSetting_Msg_InvalidFolderName, app.Screen);
                Browse(app, "answer OK", "answer " + R.FTPSetting_Select_CreateNewFolder, "answer OK " + folder);
                // The shown path proves the new folder was created inside photos and then entered.
                Assert.Contains("/photos/" + folder, app.Screen);
                // Decide takes the browsed path into the form; Save stores the entry and returns
                // to the list that the next asserts read.
                app.Do("answer " + R.COMMON_Button_Decide, "click " + R.COMMON_Button_Save);

                Assert.Contains("Upload [" + R.ActsEdit_Picker_Choise_FTP + "]", app.Screen);
                Assert.Contains("127.0.0.1", app.Screen);
                Assert.Contains("/photos/" + folder, app.Screen);
                var ftfs = Saved("Upload").Ftfs;
                // Comparing tuples reports every stored field in one failure message.
                Assert.Equal(("127.0.0.1", port, NETWORK_FTP_MODE_N.NETWORK_FTP_MODE_USE, "/photos/" + folder, "calsaria", "calsaria", NETWORK_PROXY_SERVER_N.NETWORK_PROXY_SERVER_NONE_USE),
                    (ftfs.Ftsn, ftfs.Ftsp, ftfs.Fttm, ftfs.Ftfp, ftfs.Ftun, ftfs.Ftup, ftfs.Fpss));
            }
        }

        [Fact]
        public void InvalidPortOrFolderShowsItsErrorAndSaveIsRefused()
        {
            using (var app = new TestApp())
            {
                OpenNew(app, "Bad");
                // 70000 is above the largest port, 65535.
                Fill(app, (R.Box_Label_Ftsn, "ftp.example"), (R.Box_Label_Ftsp, "70000"));
                Assert.Contains(R.FTPSetting_Msg_InvalidPortNumber, app.Screen);
                app.Do("click " + R.COMMON_Button_Save);
                Assert.Contains(R.COMMON_Msg_CannotSaveMsg, app.Screen);

                app.Do("answer OK");
                // The port is now valid, so its message goes away, but the invalid folder path
                // alone must still block Save.
                Fill(app, (R.Box_Label_Ftsp, "2121"), (R.Box_Label_Ftfp, "photos*"));
                Assert.DoesNotContain(R.FTPSetting_Msg_InvalidPortNumber, app.Screen);
                Assert.Contains(R.FTPSetting_Msg_InvalidFolderPath, app.Screen);
                app.Do("click " + R.COMMON_Button_Save);
                Assert.Contains(R.COMMON_Msg_CannotSaveMsg, app.Screen);
                app.Do("answer OK");
                // After OK the edit page stays open, and the refused entry never reached the pool.
                Assert.Contains("ActsEditMainPage", app.Screen);
                Assert.DoesNotContain(Pool.DataList, b => b.Anme == "Bad");
            }
        }

        [Fact]
        public void FtpsWithTrustAndCertificateFileSaves()
        {
            using (var app = new TestApp())
            {
                // The file only has to exist for the picker; its contents are not checked here.
                string cert = Path.Combine(app.Root, "server.crt");
                File.WriteAllText(cert, "certificate");
                OpenNew(app, "Secure");
                Fill(app, (R.Box_Label_Ftpm, R.FTPSetting_Picker_Choise_FtpsMode_FTPS), (R.Box_Label_Fsts, R.COMMON_Picker_Trust), (R.Box_Label_Ftsn, "ftp.example"));
                Assert.Contains(R.FTPSetting_Msg_CertFileNotSelected, app.Screen);
                // The answer is queued before the click because the click opens the file dialog
                // that consumes it.
                app.Answer(cert).Do("click " + R.FTPSetting_Button_OpenCertFile);
                Assert.Contains(cert, app.Screen);
                app.Do("click " + R.COMMON_Button_Save);

                var saved = Saved("Secure");
                // The trust choice on screen is expected to be stored as
                // NETWORK_FTPS_TRUST_AIRE_SERVER.
                Assert.Equal((NETWORK_FTPS_MODE_N.NETWORK_FTPS_MODE_FTPS, NETWORK_FTPS_TRUST_N.NETWORK_FTPS_TRUST_AIRE_SERVER, "ftp.example"),
                    (saved.Ftpm, saved.Fsfs.Fsts, saved.Ftfs.Ftsn));
            }
        }

        [Fact]
        public void SftpEntryBrowsesTheSftpServerWithItsLoginAndSaves()
        {
            string port = SftpPort.Value;
            using (var app = new TestApp())
            {
                OpenNew(app, "Secure copy");
                // A wrong SFTP password comes first, to show that browsing uses the SFTP login
                // rather than the FTP one.
                Fill(app, (R.Box_Label_Ftpm, R.FTPSetting_Picker_Choise_FtpsMode_SFTP), (R.Box_Label_Ftsn, "127.0.0.1"), (R.Box_Label_Ftsp, port),
                    (R.Box_Label_Sfun, "calsaria"), (R.Box_Label_Sfpw, "wrong"));
                // In SFTP mode the transfer-mode field is not shown at all.
                Assert.DoesNotContain("\"" + R.Box_Label_Fttm + "\"", app.Screen);
                Browse(app, "click " + R.FTPSetting_Button_Server_Refer);
                Assert.Contains(R.FTPSetting_Msg_NoGetFolderList, app.Screen);

                Fill(app.Do("answer OK"), (R.Box_Label_Sfpw, "calsaria"));
                // Entering photos and then 2025 and going up once leaves /photos; the newline in
                // the assert below rules out a longer path such as /photos/2025.
                Browse(app, "click " + R.FTPSetting_Button_Server_Refer, "answer photos", "answer 2025", "answer " + R.COMMON_Button_UpFolder);
                Assert.Contains("/photos\n", app.Screen);
                app.Do("answer " + R.COMMON_Button_Decide, "click " + R.COMMON_Button_Save);

                var saved = Saved("Secure copy");
                Assert.Equal((NETWORK_FTPS_MODE_N.NETWORK_FTPS_MODE_SFTP, "127.0.0.1", "/photos", "calsaria", "calsaria"),
                    (saved.Ftpm, saved.Ftfs.Ftsn, saved.Ftfs.Ftfp, saved.Sffs.Sfun, saved.Sffs.Sfpw));
            }
        }

        [Fact]
        public void BrowserRemoteEntrySavesWithItsMode()
        {
            using (var app = new TestApp())
            {
                OpenNew(app, "Remote");
                Fill(app, (R.Box_Label_Mode, R.ActsEdit_Picker_Choise_BR));
                app.Do("click " + R.COMMON_Button_Save);

                Assert.Contains("Remote [" + R.ActsEdit_Picker_Choise_BR + "]", app.Screen);
                Assert.Equal(NETWORK_COMMUNICATION_MODE_N.BROWSER_REMOTE, Pool.DataList.Single(b => b.Anme == "Remote").Mode);
            }
        }

        [Fact]
        public void CancelKeepsThePool()
        {
            using (var app = new TestApp())
            {
                OpenNew(app, "Upload");
                Fill(app, (R.Box_Label_Ftsn, "ftp.example"));
                app.Do("click " + R.COMMON_Button_Save);
                // Snapshot taken after the first save; tuples compare by value, so any change to
                // id, name, mode or server name is caught.
                var before = Pool.DataList.Select(b => (b.Id, b.Anme, b.Mode, b.CurrentActsModeContainer.Ftfs.Ftsn)).ToList();

                // Both a cancelled new entry and a cancelled change to the saved entry must leave
                // the snapshot unchanged.
                NewActs(app, "Other");
                Fill(app, (R.Box_Label_Ftsn, "other.example"));
                app.Do("click " + R.COMMON_Button_Cancel);
                ClickActs(app, R.COMMON_Button_ChangeSetting).Do("type ActsName_Entry Changed");
                Fill(app, (R.Box_Label_Ftsn, "changed.example"), (R.Box_Label_Mode, R.ActsEdit_Picker_Choise_BR));
                app.Do("click " + R.COMMON_Button_Cancel);

                Assert.Equal(before, Pool.DataList.Select(b => (b.Id, b.Anme, b.Mode, b.CurrentActsModeContainer.Ftfs.Ftsn)).ToList());
                Assert.Contains("Upload [" + R.ActsEdit_Picker_Choise_FTP + "]", app.Screen);
            }
        }

        [Fact]
        public void BrowsingAServerThatDoesNotAnswerShowsTheError()
        {
            // Port 0 lets the system pick a free port; stopping the listener leaves that port
            // closed, so the browse attempt is refused.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            using (var app = new TestApp())
            {
                OpenNew(app, "Nowhere");
                Fill(app, (R.Box_Label_Ftsn, "127.0.0.1"), (R.Box_Label_Ftsp, port.ToString()));
                Browse(app, "click " + R.FTPSetting_Button_Server_Refer);
                Assert.Contains(R.FTPSetting_Msg_NoGetFolderList, app.Screen);
                app.Do("answer OK");
                // The Refer button back on the form, with its line ending right after the text,
                // shows that the error dialog closed and the form is usable again.
                Assert.Contains("Button \"" + R.FTPSetting_Button_Server_Refer + "\"\n", app.Screen);
            }
        }

        /// <summary>
        /// Each form starts from a fresh container in COM_MODE_FTS mode, so earlier inputs cannot
        /// affect a test.
        /// </summary>
        static FtpSettingViewModel NewForm() => new FtpSettingViewModel(new ActsModeContainer(NETWORK_COMMUNICATION_MODE_N.COM_MODE_FTS));

        /// <summary>Sets the input, runs the check and asserts its result and the error text it shows.</summary>
        static void Check(Action<string> input, Func<bool> check, Func<string> message, string error, bool valid, params string[] values)
        {
            foreach (var value in values)
            {
                input(value);
                // For each value, the check's verdict must match valid. An accepted value must
                // leave the message empty, and a refused value must show exactly the given error.
                Assert.True(check() == valid, "'" + value + "' should be " + (valid ? "accepted" : "refused"));
                Assert.Equal(valid ? "" : error, message());
            }
        }

        [Fact]
        public void PortIsANumberUpTo65535()
        {
            var form = NewForm();
            Check(v => form.InputFTPServerPort = v, form.CheckAndSetServerPort, () => form.FTPServerPortInvalidMsg, R.FTPSetting_Msg_InvalidPortNumber, true, "21", "65535", "0021");
            // The last accepted value was "0021", so the check stores it back without leading
            // zeros.
            Assert.Equal("21", form.InputFTPServerPort);
            // "2l" has a letter l in place of the digit 1; an empty port is refused as well.
            Check(v => form.InputFTPServerPort = v, form.CheckAndSetServerPort, () => form.FTPServerPortInvalidMsg, R.FTPSetting_Msg_InvalidPortNumber, false, "65536", "70000", "-1", "2l", "");
            Check(v => form.InputFTPProxyServerPort = v, form.CheckAndSetProxyServerPort, () => form.FTPProxyServerPortInvalidMsg, R.FTPSetting_Msg_InvalidPortNumber, true, "8080");
            Check(v => form.InputFTPProxyServerPort = v, form.CheckAndSetProxyServerPort, () => form.FTPProxyServerPortInvalidMsg, R.FTPSetting_Msg_InvalidPortNumber, false, "70000");
        }

        [Fact]
        public void FolderPathTakesLettersDigitsSpacesAndFewSignsUnder128()
        {
            var form = NewForm();
            Check(v => form.InputFtpFolderPath = v, form.CheckAndSetFolderPath, () => form.FTPFolderPathInvalidMsg, R.FTPSetting_Msg_InvalidFolderPath, true,
                "", "/photos/2024", "photos/a b(1)_[x]-y", "/" + new string('a', 126));
            Check(v => form.InputFtpFolderPath = v, form.CheckAndSetFolderPath, () => form.FTPFolderPathInvalidMsg, R.FTPSetting_Msg_InvalidFolderPath, false,
                "photos*", "a\\b", "/写真", "/" + new string('a', 127));
        }

        [Fact]
        public void ServerNameIsAHostUpTo39CharactersAndForSftpAnIPv4Address()
        {
            var form = NewForm();
            Check(v => form.InputFTPServerName = v, form.CheckAndSetServerName, () => form.FTPServerNameInvalidMsg, R.COMMON_Msg_Invalid_Input, true,
                "ftp.example.com", "192.168.1.10", new string('a', 39));
            Check(v => form.InputFTPServerName = v, form.CheckAndSetServerName, () => form.FTPServerNameInvalidMsg, R.COMMON_Msg_Invalid_Input, false,
                "", "ftp example", "ftp|example", new string('a', 40));

            form.SelectedFtpm = form.FtpmList[2];
            Check(v => form.InputFTPServerName = v, form.CheckAndSetServerName, () => form.FTPServerNameInvalidMsg, R.COMMON_Msg_Invalid_Input, true,
                "192.168.1.10", "223.255.255.254");
            Check(v => form.InputFTPServerName = v, form.CheckAndSetServerName, () => form.FTPServerNameInvalidMsg, R.COMMON_Msg_Invalid_Input, false,
                "ftp.example.com", "224.0.0.1", "0.1.2.3", "::1", "");
        }

        [Fact]
        public void UserNamesAreAsciiWithoutSpacesAndPasswordsOneByte()
        {
            var form = NewForm();
            Check(v => form.InputFtpUserName = v, form.CheckAndSetFtpUserName, () => form.FTPUserNameInvalidMsg, R.COMMON_Msg_Invalid_Input, true, "calsaria", "cam@example.com");
            Check(v => form.InputFtpUserName = v, form.CheckAndSetFtpUserName, () => form.FTPUserNameInvalidMsg, R.COMMON_Msg_Invalid_Input, false, "", "cam era", "cam~", "ユーザ");
            // Spaces, the tilde and an empty value are accepted as passwords, while two-byte
            // characters are refused under the Shift-JIS one-byte check.
            Check(v => form.InputFtpUserPass = v, form.CheckAndSetFtpUserPass, () => form.FTPUserPassInvalidMsg, R.COMMON_Msg_Error_InputPassword_2byte_short, true, "pass word~", "");
            Check(v => form.InputFtpUserPass = v, form.CheckAndSetFtpUserPass, () => form.FTPUserPassInvalidMsg, R.COMMON_Msg_Error_InputPassword_2byte_short, false, "パス");
            Check(v => form.InputSFTPUserName = v, form.CheckAndSetSFTPUserName, () => form.SFTPUserNameInvalidMsg, R.COMMON_Msg_Invalid_Input, true, "camera");
            Check(v => form.InputSFTPUserName = v, form.CheckAndSetSFTPUserName, () => form.SFTPUserNameInvalidMsg, R.COMMON_Msg_Invalid_Input, false, "cam era", "");
            Check(v => form.InputSFTPUserPassword = v, form.CheckAndSetSFTPUserPass, () => form.SFTPUserPassInvalidMsg, R.COMMON_Msg_Error_InputPassword_2byte_short, true, "s e c");
            Check(v => form.InputSFTPUserPassword = v, form.CheckAndSetSFTPUserPass, () => form.SFTPUserPassInvalidMsg, R.COMMON_Msg_Error_InputPassword_2byte_short, false, "パス");
        }

        [Fact]
        public void SaveChecksOnlyTheFieldsOfTheModeAndLoginMethod()
        {
            var form = NewForm();
            form.InputFTPServerName = "ftp.example";
            form.InputFTPProxyServerPort = "70000";
            // A new form logs in anonymously and does not use the proxy, so the invalid proxy port
            // does not stop CheckData.
            Assert.True(form.IsAnonymous);
            Assert.True(form.CheckData());

            // Index 1 of FpssList turns the proxy on, and the proxy port 70000 now fails; in the
            // mode at FtpmList index 1, the test expects the proxy port to be ignored again.
            form.SelectedFpss = form.FpssList[1];
            Assert.False(form.CheckData());
            form.SelectedFtpm = form.FtpmList[1];
            Assert.True(form.CheckData());

            // Index 1 of LoginMethodList asks for a user name; switching to it leaves the name
            // empty, so CheckData fails until one is typed.
            form.SelectedLoginMethod = form.LoginMethodList[1];
            Assert.Equal("", form.InputFtpUserName);
            Assert.False(form.CheckData());
            form.InputFtpUserName = "calsaria";
            Assert.True(form.CheckData());

            // In the mode at index 2, the invalid FTP user name is not checked, but an SFTP user
            // name must be present and valid before CheckData passes.
            form.SelectedFtpm = form.FtpmList[2];
            form.InputFTPServerName = "192.168.1.10";
            form.InputFtpUserName = "cam era";
            Assert.False(form.CheckData());
            form.InputSFTPUserName = "camera";
            Assert.True(form.CheckData());
        }
    }
}
