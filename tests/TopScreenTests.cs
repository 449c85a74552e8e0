/*
 * Opens the generated setting file on a fresh app and walks the top screen's Create new, Edit and
 * Delete buttons, reading each result from the rendered screen text. A second case saves three
 * settings named Office to check how the picker tells them apart.
 */
using Xunit;

namespace CalsaRia.Tests
{
    /// <summary>
    /// Top screen: the setting picker with its count and description; Create new, Edit and Delete of a setting.
    /// Rule: settings of the same name are numbered in the picker.
    /// </summary>
    public class TopScreenTests
    {
        [Fact]
        public void SettingsAreListedCreatedEditedAndDeleted()
        {
            using (var app = new TestApp())
            {
                app.Answer(StartTests.WriteSettingFile(app.Root)).Do("click Open NWST File", "answer OK");
                Assert.Contains("\"(1)\"", app.Screen);
                Assert.Contains("SettingNamePicker \"Studio set [", app.Screen);
                Assert.Contains("\\nOffice LAN\\n", NetworkSettingTests.Line(app, "\"Studio set\\n"));

                app.Do("click Create new");
                // Create new prefills the name as SET_ followed by a two-digit
                // hours:minutes:seconds value.
                Assert.Matches("SettingName_Entry \"SET_\\d\\d:\\d\\d:\\d\\d\"", app.Screen);
                app.Do("click Cancel", "click Edit");
                Assert.Contains("SettingName_Entry \"Studio set\"", app.Screen);
                // Edit opens the selected setting with its name and primary network entry filled
                // in.
                Assert.Contains("PrimaryPicker \"Office LAN" + NetworkSettingTests.Ether + "\"", app.Screen);
                app.Do("click Cancel");

                app.Do("click DeleteNetworkSettingButton");
                Assert.Contains(Properties.Resources.TopNetworkSetting_Msg_DeleteSettingConfirm, app.Screen);
                // Cancel on the delete confirmation keeps the count at (1). Only answer Delete
                // removes the setting, after which Edit is disabled because there is nothing to
                // edit.
                app.Do("answer Cancel");
                Assert.Contains("\"(1)\"", app.Screen);

                app.Do("click DeleteNetworkSettingButton", "answer Delete");
                Assert.Contains("\"(0)\"", app.Screen);
                Assert.Contains("(disabled)", NetworkSettingTests.Line(app, "EditNetworkSettingButton"));
            }
        }

        [Fact]
        public void SettingsOfTheSameNameAreNumbered()
        {
            using (var app = new TestApp())
            {
                NetworkSettingTests.CreateSetting(app, "Office");
                app.Do("click Create new", "type SettingName_Entry Office", "click Save");
                app.Do("click Create new", "type SettingName_Entry Office", "click Save");

                // Each Office setting shows the same kinds text, and the plain name comes last,
                // after Office~(2)~ and Office~(1)~.
                var kinds = " [" + Properties.Resources.ActsEdit_Picker_Choise_BR + "]" + NetworkSettingTests.Ether;
                Assert.EndsWith("[Office~(2)~" + kinds + " | Office~(1)~" + kinds + " | Office" + kinds + "]",
                    NetworkSettingTests.Line(app, "SettingNamePicker", true));
            }
        }
    }
}
