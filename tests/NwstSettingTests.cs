/*
 * Tests the NWST edit page in two ways. The UI tests start from NewNwst and address fields through
 * "pick N" and "type N" commands that use on-screen numbers, then read the result from the NWST
 * list's description line through NetworkSettingTests.Line. The direct tests call Edit so that a
 * box becomes the NWST page's current item, build the TCP/IP or wireless view model, which reads
 * that item, and run its check methods through AssertCheck. The check tests show where each rule's
 * bounds lie by listing texts on both sides of them.
 */
using System;
using System.Linq;
using CalsaRia.NwstSetting;
using CalsaRia.TCPIPSetting;
using CalsaRia.WirelessLANSetting;
using Xunit;
using static DotnetEdsNIFParse.NIFParseWrap;

namespace CalsaRia.Tests
{
    /// <summary>
    /// NWST edit page with its TCP/IP and wireless LAN pages: a LAN entry with fixed IPv4, manual DNS and IPv6; a bad
    /// address refused; an infrastructure entry with a searched SSID and a WPA2-PSK key; a camera-AP (manual) entry
    /// and WEP keys. Rules of the view models' checks: IPv4, IPv6 address/prefix/gateway, WEP and WPA keys, SSID.
    /// </summary>
    public class NwstSettingTests
    {
        /// <summary>The app on the edit page of a new NWST entry of a new setting, with the name typed.</summary>
        static TestApp NewNwst(string name)
        {
            var app = new TestApp().Do("click Create new");
            // The caller owns the returned app and disposes it with its using block.
            return app.Do("click " + NetworkSettingTests.Number(app, "\"Create new\""), "type NwstName_Entry " + name);
        }

        /// <summary>
        /// The message a refused field shows. AssertCheck expects it for refused texts and an empty
        /// message for accepted ones.
        /// </summary>
        static string Invalid => Properties.Resources.COMMON_Msg_Invalid_Input;

        [Fact]
        public void FixedAddressesAndIpv6AreShownInTheNwstList()
        {
            using (var app = NewNwst("LAN"))
            {
                // Bottom-up, so the fields a choice shows do not shift the numbers of the fields above it.
                app.Do("click TCPIP_Button", "pick 3 Use", "pick 11 Manual", "type 13 2001:db8::10", "type 17 64",
                    "pick 8 Manual", "type 10 192.168.1.1",
                    "pick 6 Manual", "type 8 192.168.1.10", "type 12 255.255.255.0", "type 16 192.168.1.1", "click Save", "click Save");

                var data = NetworkSettingTests.Line(app, "PrimaryDescriptionDataNwst");
                // The description joins its fields with a literal backslash-n in the screen text,
                // hence "\\n". Manual DNS is shown as the Manual label followed by the address in
                // parentheses.
                Assert.Contains("\\n192.168.1.10\\n255.255.255.0\\n192.168.1.1\\n" + Properties.Resources.COMMON_Picker_Choise_Manual + "(192.168.1.1)\\n", data);
                Assert.Contains("\\n2001:db8::10\\n64\\n", data);
            }
        }

        [Fact]
        public void BadAddressIsShownAndNotSaved()
        {
            using (var app = NewNwst("LAN"))
            {
                app.Do("click TCPIP_Button", "pick 6 Manual", "type 8 300.1.1.1");
                // The invalid label appears as soon as the bad address is typed, before any save.
                Assert.Contains("Label \"" + Invalid + "\"", app.Screen);

                app.Do("click Save");
                Assert.Contains(Properties.Resources.COMMON_Msg_CannotSaveMsg, app.Screen);
                app.Do("answer OK");
                // A refused save keeps the TCP/IP page open.
                Assert.StartsWith("Page: TCPIPSettingMainPage", app.Screen);
            }
        }

        [Fact]
        public void InfrastructureEntryTakesASearchedSsidAndAWpaKey()
        {
            using (var app = NewNwst("WLAN"))
            {
                app.Do("pick Interface_Picker Built-in wireless", "click Save");
                // A wireless interface cannot be saved until its wireless page has been filled in.
                Assert.Contains(Properties.Resources.NwstSetting_Msg_NeedWirelessSetting, app.Screen);

                // The SSID search is answered with "Studio", and a 7-character key is refused at
                // save.
                app.Do("answer OK", "click WirelessLAN_Button", "click SSID_Button_Search", "answer Studio", "type Pass_Entry 1234567", "click Save");
                Assert.Contains(Properties.Resources.COMMON_Msg_CannotSaveMsg, app.Screen);

                // Eight characters are accepted, and the list shows the SSID followed by the
                // WPA2-PSK label.
                app.Do("answer OK", "type Pass_Entry 12345678", "click Save", "click Save");
                Assert.Contains("\\nStudio\\n" + Properties.Resources.WirelessLANSetting_Choise_NWAuth_WPA2PSK + "\\n",
                    NetworkSettingTests.Line(app, "PrimaryDescriptionDataNwst"));
                // The auto WPA/WPA2 value maps to the combined WPA/WPA2-PSK label.
                Assert.Equal(Properties.Resources.WirelessLANSetting_Choise_NWAuth_WPAWPA2PSK, NetworkAuthentication.ModeString(NETWORK_AUTHENTICATION_N.NETWORK_AUTHENTICATION_WPAPSK_AUTO));

                // A changed interface offers other wireless values, so its page must be saved again.
                app.Do("click " + NetworkSettingTests.Number(app, "\"Change setting\""), "pick Interface_Picker Wireless transmitter", "click Save");
                Assert.Contains(Properties.Resources.NwstSetting_Msg_NeedWirelessSetting, app.Screen);
            }
        }

        [Fact]
        public void CameraApManualShowsChannelAndEncryptionAndWepKeysSave()
        {
            using (var app = NewNwst("AP"))
            {
                app.Do("pick Interface_Picker Built-in wireless", "pick Connection_Picker Camera AP (manual)", "click WirelessLAN_Button");
                Assert.Contains("Label \"" + Properties.Resources.Box_Label_Nwch + "\"", app.Screen);
                Assert.Contains("Label \"" + Properties.Resources.Box_Label_Crtp + "\"", app.Screen);
                // A manual camera-AP entry shows channel and encryption but no authentication
                // field.
                Assert.DoesNotContain("Label \"" + Properties.Resources.Box_Label_Wnau + "\"", app.Screen);

                // Hiding the key by a change of encryption clears it.
                app.Do("type SSID_Entry CamAP", "pick 6 6", "type Pass_Entry abcdefgh", "pick 8 None", "pick 8 AES");
                Assert.Contains("Pass_Entry \"\"", app.Screen);
                app.Do("type Pass_Entry abcdefgh", "click Save");
                // The entry's line starts with its quoted name, and the channel 6 follows the
                // SSID.
                Assert.Contains("\\nCamAP\\n6\\n", NetworkSettingTests.Line(app, "\"AP\\n"));

                app.Do("pick Connection_Picker Infrastructure", "click WirelessLAN_Button", "pick 7 Shared", "type Pass_Entry abcdefghijklm", "click Save");
                // Shared authentication with a 13-character key is shown as WEP encryption.
                Assert.Contains("\\n" + Properties.Resources.WirelessLANSetting_Choise_Encryption_WEP + "\\n", NetworkSettingTests.Line(app, "\"AP\\n"));

                app.Do("click WirelessLAN_Button", "type Pass_Entry 0123456789abcdef0123456789", "click Save", "click Save");
                var key = DataManager.Instance.NwstBoxDataStore.SelectedData.Wset.Wnab;
                Assert.Equal("0123456789abcdef0123456789", key.Ekey);
                // 26 hex digits are stored as the typed key, with the hex key type.
                Assert.Equal(NETWORK_KEY_CHAR_TYPE_N.KEY_CHAR_TYPE_HEX, key.Ekct);
            }
        }

        /// <summary>Makes the box the entry the NWST edit page edits, as the TCP/IP and wireless pages find it.</summary>
        static void Edit(NwstBox box)
        {
            DataManager.Instance.NwstBoxDataStore.SelectNewData(box);
            PageManager.Instance.IsNwstSettingNew = true;
            // The new view model is not kept: building it is what makes the box the
            // CurrentEditingItem that the other pages and OnSave use.
            new NwstSettingViewModel();
        }

        static NwstBox Wireless(NETWORK_AUTHENTICATION_N auth)
        {
            // A built-in wireless interface with an infrastructure connection, so the wireless
            // page shows the authentication and key fields for the given auth.
            var box = new NwstBox { Nmtd = NETWORK_AVAILABLE_TRANS_METHOD_N.NETWORK_AVAILABLE_TRANS_METHOD_INWIRELESS };
            box.Wset.Ctyp = NETWORK_WIRELESS_CONNECTION_N.INFRA;
            box.Wset.Wnau = auth;
            return box;
        }

        /// <summary>Sets each text and runs the check: no message for the accepted texts, the invalid-input message for the refused ones.</summary>
        static void AssertCheck(Action<string> set, Action check, Func<string> message, string[] accepted, string[] refused)
        {
            // Accepted and refused texts run through one loop, and each check overwrites the
            // message the previous text left.
            foreach (var text in accepted.Concat(refused))
            {
                set(text);
                check();
                // The text is the failure message, so a wrong verdict names its input.
                Assert.True(message() == (accepted.Contains(text) ? "" : Invalid), "'" + text + "'");
            }
        }

        [Fact]
        public void Ipv4NeedsFourOctetsOf0To255AndOnlyShownFieldsAreChecked()
        {
            Edit(new NwstBox());
            var vm = new TCPIPSettingViewModel();
            AssertCheck(t => vm.InputIpv4AdrText = t, vm.CheckIpv4Adr, () => vm.Ipv4AdrInvalidMessage,
                new[] { "192.168.1.10", "0.0.0.0", "255.255.255.255" },
                new[] { "300.1.1.1", "1.2.-3.4", "1.2.3", "a.b.c.d", "" });

            // With automatic addressing the address fields are hidden and not checked.
            Assert.True(vm.CheckData());
            vm.SelectedIPv4AutoOrManualChoice = vm.IPv4AutoOrManualChoiceList[1];
            // Choice 1 makes the address field checked, so the same empty text now fails
            // CheckData.
            Assert.False(vm.CheckData());
        }

        [Fact]
        public void Ipv6NeedsAnAddressAndAPrefixOf1To128()
        {
            Edit(new NwstBox());
            var vm = new TCPIPSettingViewModel();
            AssertCheck(t => vm.InputIpv6V6adText = t, vm.CheckIpv6V6ad, () => vm.Ipv6V6adInvalidMessage,
                new[] { "2001:db8::10", "fe80::1" },
                new[] { "2001:db8::zz", "192.168.1.10", "0000:0000:0000:0000:0000:ffff:192.168.100.200", "" });
            AssertCheck(t => vm.InputIpv6V6pfText = t, vm.CheckIpv6V6pf, () => vm.Ipv6V6pfInvalidMessage,
                new[] { "1", "64", "128" },
                new[] { "0", "129", "-1", "sixty", "" });
            AssertCheck(t => vm.InputIpv6V6gwText = t, vm.CheckIpv6V6gw, () => vm.Ipv6V6gwInvalidMessage,
                new[] { "", "fe80::1" },
                new[] { "gateway" });
        }

        [Fact]
        public void WepKeysAre5Or13CharactersOr10Or26HexDigits()
        {
            Edit(Wireless(NETWORK_AUTHENTICATION_N.NETWORK_AUTHENTICATION_N_SHARED));
            var vm = new WirelessLanSettingViewModel();
            AssertCheck(t => vm.InputKeyText = t, vm.CheckAndSetPass, () => vm.PassKeyInvalidMessage,
                new[] { "abcde", "abcdefghijklm", "0123456789", "0123456789abcdef0123456789" },
                new[] { "abcd", "abcdef", "abcdefghij", "0123456789abcdef012345678g", "abcdefghijkl|", "" });

            // The key format follows the key.
            vm.InputKeyText = "abcdefghijklm";
            vm.OnSave();
            Assert.Equal(NETWORK_KEY_CHAR_TYPE_N.KEY_CHAR_TYPE_ASCII, NwstSettingViewModel.CurrentEditingItem.Wset.Wnab.Ekct);
            // The same save stores a 10-character key as hex, because all its characters are hex
            // digits.
            vm.InputKeyText = "0123456789";
            vm.OnSave();
            Assert.Equal(NETWORK_KEY_CHAR_TYPE_N.KEY_CHAR_TYPE_HEX, NwstSettingViewModel.CurrentEditingItem.Wset.Wnab.Ekct);

            // Open authentication checks the key only with WEP encryption.
            vm.SelectedWirelessAuthenticationChoice = vm.WirelessAuthenticationChoiceList[0];
            vm.SetEncryption();
            vm.InputKeyText = "abc";
            vm.CheckAndSetPass();
            // Right after SetEncryption the 3-character key is still refused.
            Assert.Equal(Invalid, vm.PassKeyInvalidMessage);
            vm.SelectedWirelessEncryptionChoice = vm.WirelessEncryptionChoiceList.First(c => c.Value == NETWORK_ENCRYPTION_N.ENCRYPTION_NONE);
            vm.CheckAndSetPass();
            // With no encryption the same key passes with an empty message.
            Assert.Equal("", vm.PassKeyInvalidMessage);
        }

        [Fact]
        public void WpaKeysAre8To63CharactersOr64HexDigits()
        {
            Edit(Wireless(NETWORK_AUTHENTICATION_N.NETWORK_AUTHENTICATION_N_WPA2PSK));
            var vm = new WirelessLanSettingViewModel();
            AssertCheck(t => vm.InputKeyText = t, vm.CheckAndSetPass, () => vm.PassKeyInvalidMessage,
                new[] { "12345678", new string('a', 63), new string('f', 64) },
                new[] { "1234567", new string('g', 64), new string('a', 65), "" });

            vm.InputKeyText = new string('f', 64);
            vm.OnSave();
            // A 64-hex-digit key is saved with the hex key type.
            Assert.Equal(NETWORK_KEY_CHAR_TYPE_N.KEY_CHAR_TYPE_HEX, NwstSettingViewModel.CurrentEditingItem.Wset.Wnab.Ekct);
        }

        [Fact]
        public void SsidIs1To32PlainCharacters()
        {
            Edit(Wireless(NETWORK_AUTHENTICATION_N.NETWORK_AUTHENTICATION_N_WPA2PSK));
            var vm = new WirelessLanSettingViewModel();
            AssertCheck(t => vm.InputSSIDText = t, vm.CheckAndSetSSID, () => vm.SSIDInvalidMessage,
                new[] { "Studio", "my ap 1", new string('s', 32) },
                new[] { "", new string('s', 33), "a|b", "caf\u00e9" });
        }
    }
}
