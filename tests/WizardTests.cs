/*
 * Runs the setting wizard on an app whose pools were filled by opening and editing the generated
 * setting. One case makes a new network entry, takes a pooled FTP entry and saves. The other picks
 * a pooled network entry, cancels a sub-step and exits without saving.
 */
using Xunit;

namespace CalsaRia.Tests
{
    /// <summary>
    /// The setting wizard: create a setting step by step; a cancelled step and exit without saving change nothing.
    /// </summary>
    public class WizardTests
    {
        /// <summary>Opens a setting file and edits it once, so its entries are in the NWST and ACTS pools.</summary>
        static TestApp AppWithPools()
        {
            var app = new TestApp();
            app.Answer(StartTests.WriteSettingFile(app.Root)).Do("click Open NWST File", "answer OK");
            app.Do("click EditNetworkSettingButton", "click Cancel");
            return app;
        }

        [Fact]
        public void WizardCreatesASettingFromANewNetworkEntryAndAPooledFunctionEntry()
        {
            using (var app = AppWithPools())
            {
                // Saving the new network entry moves the wizard on to the function step, shown by
                // the ACTS setting label.
                app.Do("click Setting wizard", "click Create new", "type NwstName_Entry Wired", "click Save");
                Assert.Contains(Properties.Resources.NetworkSettingActs_Label_ActsSetting, app.Screen);

                app.Do("pick ActsPicker Upload [FTP]", "click Select from list", "click Save");
                Assert.Contains(Properties.Resources.Wizard_Msg_Complete, app.Screen);
                app.Do("answer " + Properties.Resources.Wizard_Btn_BackToTop);

                Assert.StartsWith("Page: TopMainPage", app.Screen);
                // The opened setting plus the one the wizard made give a count of (2).
                Assert.Contains("\"(2)\"", app.Screen);
                Assert.Contains("Wired\\nEthernet", app.Screen);
                Assert.Contains("Upload\\nFTP", app.Screen);
            }
        }

        [Fact]
        public void CancelledStepStaysAndExitWithoutSavingKeepsTheList()
        {
            using (var app = AppWithPools())
            {
                app.Do("click Setting wizard", "pick NwstPicker Office LAN [Ethernet]", "click Select from list");
                var stepTwo = app.Screen;

                // Create new followed by Cancel returns to the same step with an identical screen.
                app.Do("click Create new", "click Cancel");
                Assert.Equal(stepTwo, app.Screen);

                app.Do("click Exit without saving");
                Assert.StartsWith("Page: TopMainPage", app.Screen);
                Assert.Contains("\"(1)\"", app.Screen);
                // After the exit, the pools hold two network entries and one function entry, and
                // the setting count stays at (1).
                Assert.Equal(2, DataManager.Instance.NwstBoxDataStore.DataList.Count);
                Assert.Single(DataManager.Instance.ActsBoxDataStore.DataList);
            }
        }
    }
}
