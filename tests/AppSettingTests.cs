using System.IO;
using Xunit;

namespace CalsaRia.Tests
{
    /// <summary>
    /// App settings: clearing all data asks first, then empties the lists and deletes the data files.
    /// </summary>
    public class AppSettingTests
    {
        [Fact]
        public void ClearingDataEmptiesTheListAndDeletesTheFiles()
        {
            using (var app = new TestApp())
            {
                app.Answer(StartTests.WriteSettingFile(app.Root)).Do("click Open NWST File", "answer OK");
                app.Restart();

                app.Do("click ClearData", "answer Cancel");
                Assert.Contains("\"(1)\"", app.Screen);

                app.Do("click ClearData", "answer OK");
                Assert.Contains("\"(0)\"", app.Screen);
                Assert.False(File.Exists(app.DataDir + "SettingData.bin"));
                Assert.False(File.Exists(app.DataDir + "NwstData.bin"));
                Assert.False(File.Exists(app.DataDir + "ActsData.bin"));

                // The screen takes commands again after the dialog.
                app.Answer("").Do("click Open NWST File");
            }
        }
    }
}
