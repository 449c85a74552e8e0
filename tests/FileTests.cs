/*
 * Drives setting files through the top screen's Open and Save buttons. Answer sets what the file
 * dialog returns, and an empty answer acts as a cancel. The tests follow the list through its
 * "(n)" count on the screen: a saved file can be opened again after its setting is deleted, and
 * opening a file whose setting is already listed is refused. A file that is not a setting file
 * shows a read error and adds nothing.
 */
using System.IO;
using Xunit;

namespace CalsaRia.Tests
{
    /// <summary>
    /// Setting files: save the selected setting, open one into the list, and the open dialog's other outcomes.
    /// </summary>
    public class FileTests
    {
        [Fact]
        public void SavedSettingFileOpensAgainAfterTheSettingWasDeleted()
        {
            using (var app = new TestApp())
            {
                app.Answer(StartTests.WriteSettingFile(app.Root)).Do("click Open NWST File", "answer OK");
                var saved = Path.Combine(app.Root, "copy.nif");

                app.Answer(saved).Do("click Save NWST File");
                // Saving under this file name first shows the name-length alert, which must be
                // answered before the success message appears.
                Assert.Contains(Properties.Resources.FileManager_Seve_NameLength_Alert, app.Screen);
                app.Do("answer OK");
                Assert.Contains(Properties.Resources.COMMON_Msg_Success, app.Screen);
                app.Do("answer OK");
                Assert.True(File.Exists(saved));

                app.Do("click DeleteNetworkSettingButton", "answer Delete");
                Assert.Contains("\"(0)\"", app.Screen);

                // Only the saved file brings the setting back, since the list was emptied by the
                // delete.
                app.Answer(saved).Do("click Open NWST File");
                Assert.Contains(Properties.Resources.COMMON_Msg_Success, app.Screen);
                app.Do("answer OK");
                Assert.Contains("\"(1)\"", app.Screen);
                Assert.Contains("Studio set", app.Screen);
                Assert.Contains("Office LAN", app.Screen);

                app.Answer(saved).Do("click Open NWST File");
                // The same file opened while its setting is still listed is refused as already
                // registered.
                Assert.Contains(Properties.Resources.TopFile_Msg_AlreadyRegisterd, app.Screen);
            }
        }

        [Fact]
        public void CancelledOrUnreadableFilesAddNothing()
        {
            using (var app = new TestApp())
            {
                app.Answer("").Do("click Open NWST File");
                // A cancelled dialog shows no message and stays on the top screen.
                Assert.StartsWith("Page: TopMainPage", app.Screen);

                var text = Path.Combine(app.Root, "notes.txt");
                File.WriteAllText(text, "not a setting file");
                app.Answer(text).Do("click Open NWST File");
                Assert.Contains(Properties.Resources.TopFile_Msg_ReadFileErr, app.Screen);
                app.Do("answer OK");
                Assert.Contains("\"(0)\"", app.Screen);
            }
        }
    }
}
