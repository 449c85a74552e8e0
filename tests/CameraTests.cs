/*
 * Drives the app's camera features through TestApp: Do runs scripted screen commands, and Screen
 * returns the current page as text that the tests assert against. Each camera is an XML file named
 * after its port in CameraDir. The tests add, edit, blank or delete these files to simulate
 * plugging, unplugging, failed commands and dead cameras, and StoredSet reads back what a write
 * put into a set. Settings are built in code, written as .nif files and opened through the top
 * screen's file dialog. After each camera page is closed, the tests check through EOSCore that the
 * connected camera's UI lock was released.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using com.canon.eos;
using Xunit;
using static DotnetEdsNIFParse.NIFParseWrap;

namespace CalsaRia.Tests
{
    /// <summary>
    /// Camera operation on the top screen and the camera pages: the picker lists supported cameras only
    /// (and numbers cameras of the same name), a setting is written to a set, read back and deleted (writing
    /// over a set warns first; closing a page releases the camera's UI lock), the MAC page, a camera that is
    /// gone, cameras plugged in and out while the app runs, the set page's error messages, and the write-enable
    /// rule (model 0x80000421 takes no LAN setting).
    /// </summary>
    public class CameraTests
    {
        /// <summary>
        /// The names the picker shows for the two supported cameras. The picker and write-enable
        /// asserts build expected screen text from them, so they must match the names the app reads
        /// for these cameras.
        /// </summary>
        const string X1 = "Lumora X1 <Not Official Name>";
        const string X8 = "Lumora X8 <Not Official Name>";

        /// <summary>The camera picker (the first picker named SettingNamePicker on the top screen).</summary>
        static string CameraPicker(TestApp app) =>
            app.Screen.Split('\n').First(l => l.Contains("Picker SettingNamePicker")).Trim().Split('.')[0];

        /// <summary>Opens a setting file into the app's list (it is then selected).</summary>
        static void OpenSetting(TestApp app, SettingData setting)
        {
            // The file goes under the test's root, named after the setting with the .nif
            // extension, so the open dialog can be answered with its full path.
            var path = Path.Combine(app.Root, setting.Name + ".nif");
            File.WriteAllBytes(path, setting.Binary);
            // Answer gives the file dialog this path, and "answer OK" dismisses the success
            // message so the top screen takes commands again.
            app.Answer(path).Do("click Open NWST File", "answer OK");
        }

        /// <summary>A setting with one NWST entry, so the setting's interface is that entry's.</summary>
        static SettingData MakeSetting(string name, NETWORK_AVAILABLE_TRANS_METHOD_N method)
        {
            var setting = new SettingData { Name = name };
            // Index 0 makes this entry the setting's primary, which decides the interface that the
            // write-enable rule looks at.
            setting.NifData.Data.Nset.SetNwst(new NwstBox { Nmme = name, Nmtd = method }, 0);
            setting.NifData.Data.Nset.SetActs(new ActsBox { Anme = "Upload" }, 0);
            // Binary is what OpenSetting writes to disk, so it is rebuilt here after the entries
            // are set.
            setting.UpdateBinary();
            return setting;
        }

        /// <summary>Runs empty commands until the camera events posted to the UI thread show the change.</summary>
        static void WaitFor(TestApp app, Func<string, bool> shown)
        {
            // At most 100 rounds of 50 ms, which gives the change about five seconds to show.
            for (int i = 0; i < 100 && !shown(app.Screen); i++)
            {
                System.Threading.Thread.Sleep(50);
                app.Do("");
            }
            // The screen text is the failure message, so a timeout shows what was actually
            // displayed.
            Assert.True(shown(app.Screen), app.Screen);
        }

        /// <summary>
        /// Sets are numbered from 1, so set 1 is the first Set element in document order. An empty
        /// element decodes to an empty array, and the delete test relies on this.
        /// </summary>
        static byte[] StoredSet(TestApp app, string port, int set) =>
            Convert.FromBase64String(XDocument.Load(Path.Combine(app.CameraDir, port + ".xml")).Descendants("Set").ElementAt(set - 1).Value);

        [Fact]
        public void CameraPickerListsTheSupportedCamerasOnly()
        {
            using (var app = new TestApp(withCameras: true))
            {
                // The picker line reads "selected" [item | item]: X1 is selected and both
                // supported cameras are listed.
                Assert.Contains("\"" + X1 + "\" [" + X1 + " | " + X8 + "]", app.Screen);
                Assert.DoesNotContain("Lumora Z0", app.Screen);
            }
        }

        [Fact]
        public void SettingIsWrittenToASetReadBackAndDeleted()
        {
            using (var app = new TestApp(withCameras: true))
            {
                var setting = SettingFileTests.MakeSetting();
                OpenSetting(app, setting);
                var set1 = Properties.Resources.CameraBelrenoDatas_Msg_Index + " 1: ";
                // The line set 1 must show after the write: the setting name, then the primary
                // mode and interface, then the secondary label with its mode and interface. It is
                // built from the same formatters and resources the page uses.
                var shown = set1 + "Studio set [" + NetworkCommunication.ModeString(NETWORK_COMMUNICATION_MODE_N.COM_MODE_FTS)
                    + "] [" + NetworkInterface.NetworkIFString(NETWORK_AVAILABLE_TRANS_METHOD_N.NETWORK_AVAILABLE_TRANS_METHOD_LAN) + "] "
                    + Properties.Resources.CameraBelrenoDatas_Label_HasSecondary
                    + " [" + NetworkCommunication.ModeString(NETWORK_COMMUNICATION_MODE_N.BROWSER_REMOTE)
                    + "] [" + NetworkInterface.NetworkIFString(NETWORK_AVAILABLE_TRANS_METHOD_N.NETWORK_AVAILABLE_TRANS_METHOD_WIFI) + "]";

                // Write to the empty set 1: no warning.
                app.Do("click WriteToCameraButton");
                // The write page opens with set 1 empty, shown by the "none" label.
                Assert.Contains(set1 + Properties.Resources.CameraBelrenoDatas_Label_SettingNone, app.Screen);
                app.Do("click ActionButton");
                Assert.Contains(Properties.Resources.CameraBelrenoDatas_Msg_Success, app.Screen);
                app.Do("answer OK");
                // The bytes in the camera file must equal the setting's binary byte for byte.
                Assert.Equal(setting.Binary, StoredSet(app, "usb1", 1));
                Assert.Contains(shown, app.Screen);

                // Writing over it warns first.
                app.Do("click ActionButton");
                // Set 1 now holds data, so a second write stops at the overwrite warning.
                Assert.Contains(Properties.Resources.CameraBelrenoDatas_Msg_OverWriteWarning, app.Screen);
                app.Do("answer Cancel", "click Close");
                // Cancel and Close must still release the lock taken for the write page.
                Assert.False(EOSCore.getInstance().getConnectedCamera().IsUILocked);

                // Read set 1 into the app after the setting was deleted from the list.
                app.Do("click DeleteNetworkSettingButton", "answer Delete");
                Assert.Contains("\"(0)\"", app.Screen);
                // The list count goes back from (0) to (1) only because the set read from the
                // camera was added to it.
                app.Do("click ReadFromCameraButton", "click ActionButton", "answer OK", "click Close");
                Assert.False(EOSCore.getInstance().getConnectedCamera().IsUILocked);
                Assert.Contains("\"(1)\"", app.Screen);
                Assert.Contains("Studio set", app.Screen);
                Assert.Contains("Office LAN", app.Screen);

                // Delete set 1 (confirmed): it shows "none".
                app.Do("click ChangeToCameraButton", "click ActionButton");
                // The delete action on the change page asks first.
                Assert.Contains(Properties.Resources.TopNetworkSetting_Msg_DeleteSettingConfirm, app.Screen);
                app.Do("answer " + Properties.Resources.COMMON_Button_Delete, "answer OK");
                Assert.Contains(set1 + Properties.Resources.CameraBelrenoDatas_Label_SettingNone, app.Screen);
                // After the delete, the camera file holds an empty set 1.
                Assert.Empty(StoredSet(app, "usb1", 1));
                app.Do("click Close");
                Assert.False(EOSCore.getInstance().getConnectedCamera().IsUILocked);
            }
        }

        [Fact]
        public void MacButtonShowsTheCameraMac()
        {
            using (var app = new TestApp(withCameras: true))
            {
                app.Do("click ReadMacAddressCamera");
                // The quoted MAC must appear as a label's text on the MAC page.
                Assert.Contains("\"02:1A:2B:3C:4D:01\"", app.Screen);
                app.Do("click Close");
                Assert.False(EOSCore.getInstance().getConnectedCamera().IsUILocked);
            }
        }

        [Fact]
        public void CameraGoneAfterStartFailsToConnect()
        {
            using (var app = new TestApp(withCameras: true))
            {
                // The file stays (a removed one is seen as unplugged), but the camera no longer answers.
                File.WriteAllText(Path.Combine(app.CameraDir, "usb1.xml"), "");
                app.Do("click ReadFromCameraButton");
                // Opening the read page cannot reach the blanked camera and reports a failed
                // connection.
                Assert.Contains(Properties.Resources.COMMON_Msg_CameraConnection_Failed, app.Screen);
            }
        }

        [Fact]
        public void CameraPluggedInIsListedAndUnpluggingItClosesItsSetPage()
        {
            using (var app = new TestApp())
            {
                // The app starts without cameras. Copying the sample file in while it runs stands
                // for plugging a camera in.
                File.Copy(Path.Combine(TestApp.SourceDir, "stubs", "CameraSdk", "sample", "usb2.xml"), Path.Combine(app.CameraDir, "usb2.xml"));
                WaitFor(app, screen => screen.Contains("\"" + X8 + "\" [" + X8 + "]"));

                app.Do("click ReadFromCameraButton");
                // The read page is open for the new camera before it is unplugged.
                Assert.StartsWith("Page: CameraBelrenoDatasMainPage", app.Screen);
                File.Delete(Path.Combine(app.CameraDir, "usb2.xml"));
                // Deleting the file stands for unplugging, and the open set page must close back
                // to the top screen.
                WaitFor(app, screen => screen.StartsWith("Page: TopMainPage"));
                Assert.DoesNotContain(X8, app.Screen);
            }
        }

        [Fact]
        public void SetPageSaysCommandFailedOrCameraNotConnected()
        {
            using (var app = new TestApp(withCameras: true))
            {
                // Set 5 is picked while the camera still reports more sets.
                app.Do("click ChangeToCameraButton", "pick SetPicker " + Properties.Resources.CameraBelrenoDatas_Msg_Index + " 5: "
                    + Properties.Resources.CameraBelrenoDatas_Label_SettingNone);
                var file = Path.Combine(app.CameraDir, "usb1.xml");
                var camera = XDocument.Load(file);
                // Lowering SetCount to 4 puts the picked set 5 beyond the camera's sets, so the
                // delete is refused as a failed command.
                camera.Root.Element("SetCount").Value = "4";
                camera.Save(file);
                app.Do("click ActionButton", "answer " + Properties.Resources.COMMON_Button_Delete);
                Assert.Contains(Properties.Resources.CameraBelrenoDatas_Msg_CommandFail, app.Screen);

                // A blanked file is a camera that no longer answers (as in
                // CameraGoneAfterStartFailsToConnect), so the next delete reports "not connected".
                File.WriteAllText(file, "");
                app.Do("answer OK", "pick SetPicker " + Properties.Resources.CameraBelrenoDatas_Msg_Index + " 1: " + Properties.Resources.CameraBelrenoDatas_Label_SettingNone,
                    "click ActionButton", "answer " + Properties.Resources.COMMON_Button_Delete);
                Assert.Contains(Properties.Resources.CameraBelrenoDatas_Msg_CamNotConnect, app.Screen);
            }
        }

        [Fact]
        public void WriteIsOffWithoutASettingAndForALanSettingOnModel0421()
        {
            using (var app = new TestApp(withCameras: true))
            {
                // The write button's screen line when it is disabled. It is checked against the
                // whole screen text.
                var disabled = "WriteToCameraButton \"" + Properties.Resources.TopCamera_Button_Write_Data_To_Camera + "\" (disabled)";
                Assert.Contains(disabled, app.Screen);
                OpenSetting(app, MakeSetting("Wired", NETWORK_AVAILABLE_TRANS_METHOD_N.NETWORK_AVAILABLE_TRANS_METHOD_LAN));
                // X1 is selected when the app starts, and with a LAN setting selected the button
                // stays off.
                Assert.Contains(disabled, app.Screen);
                app.Do("pick " + CameraPicker(app) + " " + X8);
                // The same LAN setting enables writing to X8 and disables it again for X1.
                Assert.DoesNotContain(disabled, app.Screen);
                app.Do("pick " + CameraPicker(app) + " " + X1);
                Assert.Contains(disabled, app.Screen);

                OpenSetting(app, MakeSetting("Wireless", NETWORK_AVAILABLE_TRANS_METHOD_N.NETWORK_AVAILABLE_TRANS_METHOD_WIFI));
                // The opened setting becomes the selected one, and a wireless setting is writable
                // to X1.
                Assert.DoesNotContain(disabled, app.Screen);
            }
        }

        [Fact]
        public void CamerasOfTheSameNameAreNumbered()
        {
            using (var app = new TestApp(withCameras: true))
            {
                // The copies are made inside Restart, so the restarted app finds two more files
                // with usb1's content and therefore two more cameras named X1.
                app.Restart(() =>
                {
                    File.Copy(Path.Combine(app.CameraDir, "usb1.xml"), Path.Combine(app.CameraDir, "usb4.xml"));
                    File.Copy(Path.Combine(app.CameraDir, "usb1.xml"), Path.Combine(app.CameraDir, "usb5.xml"));
                });
                // The expected order and the ~(n)~ suffixes are as the picker shows them: two of
                // the three X1 cameras are numbered, and one keeps the plain name.
                Assert.Contains("[" + X1 + "~(2)~ | " + X8 + " | " + X1 + "~(1)~ | " + X1 + "]", app.Screen);
            }
        }
    }
}
