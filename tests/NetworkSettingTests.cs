/*
 * Drives the app through TestApp with command strings ("click", "type", "pick", "answer") and
 * checks the text screen it renders after each step. Elements are found by text on a screen line.
 * Where a name appears in both the NWST part and the ACTS part, the number before that line's
 * first dot addresses the first or the last occurrence. Each helper returns the same TestApp, so
 * steps chain: CreateSetting builds on AddEntries, which builds on AddNwst and AddActs. Picker and
 * Shown turn a picker's line into one comparable string, so asserts check both the selection and
 * the exact item order.
 */
using System.Linq;
using Xunit;

namespace CalsaRia.Tests
{
    /// <summary>
    /// Network-setting screen: a setting made of new NWST/ACTS entries is listed; a secondary NWST is added and
    /// dropped; an NWST entry is deleted; Cancel keeps the top list. Rules: the secondary list never offers the
    /// primary, an edited entry comes back selected on its side, an empty pool disables its buttons, and a setting
    /// without NWST or ACTS is not saved, and a setting's entry that is not in the pool is listed for it and kept.
    /// </summary>
    public class NetworkSettingTests
    {
        /// <summary>
        /// Picker items for NWST entries show the entry name followed by this bracketed Ethernet
        /// interface label, so expected items are written as "LAN" + Ether.
        /// </summary>
        internal static readonly string Ether = " [" + Properties.Resources.NwstSetting_Picker_Choise_NWInterface_Ether + "]";

        /// <summary>The screen line holding the text: the first, or the last (the ACTS part lies below the NWST part).</summary>
        internal static string Line(TestApp app, string text, bool last = false)
        {
            // First and Last throw InvalidOperationException when no line contains the text, so a
            // missing element fails the test there rather than at an Assert.
            var lines = app.Screen.Split('\n').Where(line => line.Contains(text));
            return last ? lines.Last() : lines.First();
        }

        /// <summary>The number of that line's element, for the names the NWST and ACTS parts share.</summary>
        internal static string Number(TestApp app, string text, bool last = false) => Line(app, text, last).Split('.')[0].Trim();

        /// <summary>On the network-setting screen: a new Ethernet NWST entry and a new browser-remote ACTS entry, made on their edit pages.</summary>
        internal static TestApp AddEntries(TestApp app, string nwst = "LAN", string acts = "Remote") => AddActs(AddNwst(app, nwst), acts);

        /// <summary>
        /// NWST "Create new" is the first match, because the NWST part is rendered above the ACTS
        /// part. On the edit page the name field and Save are unique, so they are addressed by
        /// name.
        /// </summary>
        static TestApp AddNwst(TestApp app, string name) => app.Do("click " + Number(app, "\"Create new\""), "type NwstName_Entry " + name, "click Save");

        /// <summary>
        /// The function picker on the ACTS edit page is addressed by the fixed number 6. Moving
        /// elements above it on that page would make this pick a different element.
        /// </summary>
        static TestApp AddActs(TestApp app, string name) => app.Do("click " + Number(app, "\"Create new\"", true), "type ActsName_Entry " + name, "pick 6 Browser remote", "click Save");

        /// <summary>From the top screen: a new setting of new entries, saved under the name.</summary>
        internal static TestApp CreateSetting(TestApp app, string name)
        {
            app.Do("click Create new");
            // AddEntries keeps its default names LAN and Remote, which the description checks in
            // NewSettingIsListedWithItsDescription rely on.
            return AddEntries(app).Do("type SettingName_Entry " + name, "click Save");
        }

        /// <summary>A picker as the screen shows it: the selected item (or none), then the items.</summary>
        static string Picker(string selected, params string[] items) => (selected == null ? "(none)" : "\"" + selected + "\"") + " [" + string.Join(" | ", items) + "]";

        /// <summary>
        /// Takes the text after the element name and a space. If the name appears again later on
        /// the line, [1] stops at that second occurrence.
        /// </summary>
        static string Shown(TestApp app, string picker, bool last = false) => Line(app, picker, last).Split(picker + " ")[1];

        /// <summary>The NWST part (0) or the ACTS part (1) of the network-setting screen.</summary>
        static string Part(TestApp app, int part) => app.Screen.Split(Properties.Resources.NetworkSettingActs_Label_ActsSetting)[part];

        /// <summary>
        /// "answer Delete" presses the Delete button of the confirmation dialog that the delete
        /// button opens.
        /// </summary>
        static TestApp Delete(TestApp app, bool acts = false) => app.Do("click " + Number(app, "DeletePrimary_Button", acts), "answer Delete");

        [Fact]
        public void NewSettingIsListedWithItsDescription()
        {
            using (var app = new TestApp())
            {
                CreateSetting(app, "Office");

                Assert.Contains("\"(1)\"", app.Screen);
                Assert.Contains("SettingNamePicker \"Office [", app.Screen);
                // Screen strings are shown escaped, so "\"Office\\n" matches the quoted setting
                // data whose first line is Office. Each entry name is then bounded by a literal \n
                // on both sides.
                var data = Line(app, "\"Office\\n");
                Assert.Contains("\\nLAN\\n", data);
                Assert.Contains("\\nRemote\\n", data);
            }
        }

        [Fact]
        public void PickedSecondaryNwstIsSavedIntoTheDescription()
        {
            using (var app = new TestApp())
            {
                CreateSetting(app, "Office").Do("click Edit");
                // The new Backup entry becomes the primary, so LAN is the only entry the secondary
                // picker can offer.
                AddNwst(app, "Backup").Do("click " + Number(app, "SecondaryValidateButton"), "pick SecondaryPicker LAN" + Ether, "click Save");

                Assert.Contains(Properties.Resources.NetworkSettingNwst_Label_Nwst2, app.Screen);
                var data = Line(app, "\"Office\\n");
                Assert.Contains("\\nBackup\\n", data);
                Assert.Contains("\\nLAN\\n", data);
            }
        }

        [Fact]
        public void ClosingTheSecondaryFormDropsTheSecondary()
        {
            using (var app = new TestApp())
            {
                app.Do("click Create new");
                AddEntries(app);
                AddNwst(app, "Backup").Do("click " + Number(app, "SecondaryValidateButton"), "pick SecondaryPicker LAN" + Ether);
                // Backup is the primary here, so it is absent from the secondary list
                // (Picker(selected, items)).
                Assert.Equal(Picker("LAN" + Ether, "LAN" + Ether), Shown(app, "SecondaryPicker"));

                app.Do("click Secondary close");
                Assert.DoesNotContain("SecondaryPicker", app.Screen);
                // Closing the form removes the picker and brings the button that opens it back
                // into the NWST part.
                Assert.Contains("SecondaryValidateButton", Part(app, 0));

                app.Do("click Save");
                Assert.DoesNotContain(Properties.Resources.NetworkSettingNwst_Label_Nwst2, app.Screen);
            }
        }

        [Fact]
        public void DeletedNwstEntryLeavesTheListAfterConfirming()
        {
            using (var app = new TestApp())
            {
                app.Do("click Create new");
                AddNwst(AddNwst(app, "LAN"), "Backup");

                // The first click only opens the confirmation. Cancel must leave both entries,
                // with Backup still selected.
                app.Do("click " + Number(app, "DeletePrimary_Button"));
                Assert.Contains(Properties.Resources.NetworkSettingNwst_Msg_DeleteSettingCinfirm, app.Screen);
                app.Do("answer Cancel");
                Assert.Equal(Picker("Backup" + Ether, "LAN" + Ether, "Backup" + Ether), Shown(app, "PrimaryPicker"));

                Delete(app);
                Assert.Equal(Picker("LAN" + Ether, "LAN" + Ether), Shown(app, "PrimaryPicker"));
                Assert.Contains("\"(1)\"", app.Screen);
                Assert.Contains("PrimaryDescriptionDataNwst \"LAN\\n", app.Screen);
                // One entry remains, so the primary edit and delete buttons stay enabled.
                Assert.DoesNotContain("(disabled)", Line(app, "EditPrimary_Button") + Line(app, "DeletePrimary_Button"));
            }
        }

        [Fact]
        public void CancelLeavesTheTopListAsItWas()
        {
            using (var app = new TestApp())
            {
                CreateSetting(app, "Office");
                var top = app.Screen;

                app.Do("click Edit", "type SettingName_Entry Renamed");
                AddNwst(app, "Backup").Do("click Cancel");
                // The whole screen text is compared, so any change left behind by the rename or
                // the added entry would fail here.
                Assert.Equal(top, app.Screen);

                app.Do("click Create new", "click Cancel");
                Assert.Equal(top, app.Screen);
            }
        }

        [Fact]
        public void SecondaryNeverOffersThePrimaryAndEditedEntriesComeBackOnTheirSide()
        {
            using (var app = new TestApp())
            {
                app.Do("click Create new");
                AddNwst(AddNwst(app, "LAN"), "Backup");
                string lan = "LAN" + Ether, backup = "Backup" + Ether;
                // A new entry becomes the primary.
                Assert.Equal(Picker(backup, lan, backup), Shown(app, "PrimaryPicker"));

                app.Do("click " + Number(app, "SecondaryValidateButton"), "pick SecondaryPicker " + lan);
                Assert.Equal(Picker(lan, lan), Shown(app, "SecondaryPicker"));

                // The secondary that becomes the primary leaves the secondary list.
                app.Do("pick " + Number(app, "PrimaryPicker") + " " + lan);
                // LAN becomes the primary and leaves the secondary list. Nothing is selected
                // there, which disables the secondary edit and delete buttons.
                Assert.Equal(Picker(null, backup), Shown(app, "SecondaryPicker"));
                Assert.Contains("(disabled)", Line(app, "EditSecondary_Button"));
                Assert.Contains("(disabled)", Line(app, "DeleteSecondary_Button"));

                // The edited secondary comes back selected as the secondary, while the primary
                // stays LAN.
                app.Do("pick SecondaryPicker " + backup, "click EditSecondary_Button", "type NwstName_Entry Backup 2", "click Save");
                Assert.Equal(Picker(lan, lan, "Backup 2" + Ether), Shown(app, "PrimaryPicker"));
                Assert.Equal(Picker("Backup 2" + Ether, "Backup 2" + Ether), Shown(app, "SecondaryPicker"));

                app.Do("click " + Number(app, "EditPrimary_Button"), "type NwstName_Entry LAN 2", "click Save");
                Assert.Equal(Picker("LAN 2" + Ether, "LAN 2" + Ether, "Backup 2" + Ether), Shown(app, "PrimaryPicker"));
                Assert.Equal(Picker("Backup 2" + Ether, "Backup 2" + Ether), Shown(app, "SecondaryPicker"));
            }
        }

        [Fact]
        public void EditAndSaveKeepTheSettingsFunctionEntryThatIsNotInThePool()
        {
            using (var app = new TestApp())
            {
                CreateSetting(app, "Studio Set").Do("click Create new");
                // Deletes the ACTS entry Remote from the pool, which Studio Set still uses. The
                // setting screen is then left by Cancel.
                AddActs(Delete(app, true), "Remote Z").Do("click Cancel");
                app.Restart();
                // The top screen's setting picker is addressed by the fixed number 19. Its item is
                // the setting name followed by bracketed labels. The screen after the pick is the
                // reference for the final comparison.
                var top = app.Do("pick 19 Studio Set [Browser remote] [Ethernet]").Screen;

                app.Do("click Edit");
                // The setting's own ACTS entry, which is no longer in the pool, is still listed
                // and selected in the ACTS primary picker.
                Assert.StartsWith("\"Remote [", Shown(app, "PrimaryPicker", true));
                app.Do("click Save");
                Assert.Equal(top, app.Screen);
            }
        }

        [Fact]
        public void EmptyPoolsDisableTheirButtonsAndASettingNeedsNwstAndActs()
        {
            using (var app = new TestApp())
            {
                app.Do("click Create new");
                // The pools now hold LAN and Backup for NWST, and Remote and Upload for ACTS. Each
                // pair of deletes below empties one pool.
                AddEntries(AddEntries(app), "Backup", "Upload");
                Delete(Delete(app, true), true);
                Assert.Equal(Picker(null), Shown(app, "PrimaryPicker", true));
                Assert.Contains("(disabled)", Line(app, "EditPrimary_Button", true));
                Assert.Contains("(disabled)", Line(app, "DeletePrimary_Button", true));
                // With the ACTS pool empty, the ACTS part offers no secondary.
                Assert.DoesNotContain("SecondaryValidateButton", Part(app, 1));
                Refused(app);

                Delete(Delete(app));
                Assert.Equal(Picker(null), Shown(app, "PrimaryPicker"));
                Assert.Contains("(disabled)", Line(app, "EditPrimary_Button"));
                Assert.Contains("(disabled)", Line(app, "DeletePrimary_Button"));
                Assert.DoesNotContain("SecondaryValidateButton", app.Screen);

                app.Do("click Cancel", "click Create new");
                // A new setting is refused with no entries, and again with only an ACTS entry,
                // because a NWST entry is also required.
                Refused(app);
                AddActs(app, "Remote");
                Refused(app);
            }
        }

        static void Refused(TestApp app)
        {
            // Saving must show the cannot-save message. After OK the app must still be on the
            // network-setting page, not back at the top list.
            app.Do("click Save");
            Assert.Contains(Properties.Resources.COMMON_Msg_CannotSaveMsg, app.Screen);
            app.Do("answer OK");
            Assert.StartsWith("Page: NetworkSettingMainPage", app.Screen);
        }
    }
}
