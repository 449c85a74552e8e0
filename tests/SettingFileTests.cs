/*
 * Builds one setting with two network entries and two function entries, encodes it with
 * UpdateBinary and checks that NifBox.Decode gives back an equal set. MakeSetting is also the
 * source of the setting file that the start, top-screen and wizard tests open. Further checks
 * cover dropping the second entry of each list and rejecting bytes that are arbitrary or cut
 * short.
 */
using System;
using DotnetEdsNIFParse;
using Xunit;
using static DotnetEdsNIFParse.NIFParseWrap;

namespace CalsaRia.Tests
{
    /// <summary>
    /// A setting encodes to setting-file bytes and decodes back through the app's own box code.
    /// </summary>
    public class SettingFileTests
    {
        /// <summary>
        /// Slot order matters to the tests: slot 0 holds the wired fixed-address entry and the FTP
        /// entry, and slot 1 holds the Wi-Fi entry and the browser-remote entry. Later asserts
        /// index ActsBox[0] and ActsBox[1], and the pickers show these names.
        /// </summary>
        internal static SettingData MakeSetting()
        {
            var lan = new NwstBox { Nmme = "Office LAN" };
            lan.Ipv4.Ipat = NETWORK_IP_ADDRESSING_N.NETWORK_IP_ADDRESSING_FIXED;
            lan.Ipv4.Ipad = NetworkCommonUtil.ConvertIPv4StrToByte("192.168.1.10");
            lan.Ipv4.Sbnm = NetworkCommonUtil.ConvertIPv4StrToByte("255.255.255.0");
            lan.Ipv4.Gwad = NetworkCommonUtil.ConvertIPv4StrToByte("192.168.1.1");

            var wifi = new NwstBox { Nmme = "Studio", Nmtd = NETWORK_AVAILABLE_TRANS_METHOD_N.NETWORK_AVAILABLE_TRANS_METHOD_WIFI };
            wifi.Wset.SSID = "studio-ap";
            wifi.Wset.Wnau = NETWORK_AUTHENTICATION_N.NETWORK_AUTHENTICATION_N_WPA2PSK;
            wifi.Wset.Wnab.Ekey = "secret-key-1";

            var ftp = new ActsBox { Anme = "Upload" };
            ftp.CurrentActsModeContainer.Ftfs.Ftsn = "ftp.example";
            ftp.CurrentActsModeContainer.Ftfs.Ftsp = "2121";
            ftp.CurrentActsModeContainer.Ftfs.Ftun = "camera";

            var remote = new ActsBox { Anme = "Remote", Mode = NETWORK_COMMUNICATION_MODE_N.BROWSER_REMOTE };
            // The mode is set on the box, and a container built for the same mode is assigned, so
            // both describe a browser-remote entry.
            remote.CurrentActsModeContainer = new ActsModeContainer(NETWORK_COMMUNICATION_MODE_N.BROWSER_REMOTE);

            var setting = new SettingData { Name = "Studio set" };
            var nset = setting.NifData.Data.Nset;
            nset.SetNwst(lan, 0);
            nset.SetNwst(wifi, 1);
            nset.SetActs(ftp, 0);
            nset.SetActs(remote, 1);
            // Binary is read only after this call, and the round-trip and file-writing code use it
            // as the encoded file.
            setting.UpdateBinary();
            return setting;
        }

        [Fact]
        public void SettingRoundTripsThroughTheFileBytes()
        {
            var setting = MakeSetting();
            Assert.NotNull(setting.Binary);

            var decoded = NifBox.Decode(setting.Binary);

            Assert.NotNull(decoded);
            var before = setting.NifData.Data.Nset;
            var after = decoded.Data.Nset;
            // Beyond IsMatchBox, the counts, the second entry's mode, the FTP port text, the
            // description and the header id are each checked directly.
            Assert.True(NsetBox.IsMatchBox(before, after));
            Assert.Equal(2, after.NwstBox.Count);
            Assert.Equal(2, after.ActsBox.Count);
            Assert.Equal(NETWORK_COMMUNICATION_MODE_N.BROWSER_REMOTE, after.ActsBox[1].Mode);
            Assert.Equal("2121", after.ActsBox[0].CurrentActsModeContainer.Ftfs.Ftsp);
            Assert.Equal(before.DescriptionTag, after.DescriptionTag);
            Assert.Equal(before.DescriptionData, after.DescriptionData);
            Assert.Equal(setting.NifData.Head.Mdid, decoded.Head.Mdid);
        }

        [Fact]
        public void RemovingTheSecondEntriesKeepsTheCountsAndSetsWithoutListsMatch()
        {
            var nset = MakeSetting().NifData.Data.Nset;
            nset.RemoveSecondaryNwst();
            nset.RemoveSecondaryActs();
            Assert.Single(nset.NwstBox);
            Assert.Single(nset.ActsBox);
            // Nwnm and Acnm are counts kept beside the lists, and they fall from 2 to 1 along with
            // the lists. The shortened set still makes a valid DataBox.
            Assert.Equal(1u, nset.Nwnm);
            Assert.Equal(1u, nset.Acnm);
            Assert.True(new DataBox { Nset = nset }.IsValid);
            Assert.True(NsetBox.IsMatchBox(new NsetBox(), new NsetBox()));
        }

        [Fact]
        public void BytesThatAreNoSettingFileDoNotDecode()
        {
            // Eight arbitrary bytes and the first half of a real file both make Decode return null
            // rather than throw.
            Assert.Null(NifBox.Decode(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }));
            var bytes = MakeSetting().Binary;
            Assert.Null(NifBox.Decode(bytes.AsSpan(0, bytes.Length / 2).ToArray()));
        }
    }
}
