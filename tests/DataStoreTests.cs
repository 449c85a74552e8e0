/*
 * Tests DataStore<T> directly. Each store is built with a key function that decides when two
 * objects are the same entry: NwstBox entries match by Id, and SettingData entries match by
 * reference. Select adds an entry whose key is new and selects it. SelectNewData appends a new
 * entry that Cancel drops and Save keeps. Save of an edited copy replaces the entry with the same
 * key, and Remove deletes the selected entry and leaves nothing selected.
 */
using Xunit;

namespace CalsaRia.Tests
{
    /// <summary>
    /// The selection rules of the stores the screens share (pools of NWST/ACTS entries, the setting list).
    /// </summary>
    public class DataStoreTests
    {
        [Fact]
        public void CopiesSharingAnIdAreListedOnceAndSelectTheListedEntry()
        {
            var store = new DataStore<NwstBox>(box => box.Id);
            var entry = new NwstBox { Nmme = "LAN" };
            store.Select(entry);
            // The copy shares entry's Id, so this Select finds the listed entry and does not add
            // one.
            store.Select(new NwstBox(entry));

            Assert.Single(store.DataList);
            Assert.Same(entry, store.SelectedData);
            Assert.Equal(0, store.SelectedIndex);
        }

        [Fact]
        public void SavingAnEditedCopyReplacesTheEntryAndCancelDropsOnlyNewData()
        {
            var store = new DataStore<NwstBox>(box => box.Id);
            var entry = new NwstBox { Nmme = "LAN" };
            store.Select(entry);

            var copy = new NwstBox(entry) { Nmme = "LAN 2" };
            // The copy has the same Id, so Save puts it in place of the original entry.
            store.Save(copy);
            Assert.Single(store.DataList);
            Assert.Equal("LAN 2", store.DataList[0].Nmme);

            store.SelectNewData(new NwstBox());
            Assert.Equal(2, store.DataList.Count);
            Assert.Equal(1, store.SelectedIndex);
            store.Cancel();
            // Cancel drops the unsaved new entry and returns the selection to the copy that was
            // selected before.
            Assert.Same(copy, store.SelectedData);
            Assert.Single(store.DataList);

            var added = new NwstBox();
            store.SelectNewData(added);
            store.Save(added);
            Assert.Equal(2, store.DataList.Count);
            Assert.Equal(1, store.SelectedIndex);
        }

        [Fact]
        public void RemoveDeletesTheSelectedEntryOnly()
        {
            // An identity key, so two new SettingData objects count as two entries.
            var store = new DataStore<SettingData>(data => data);
            var first = new SettingData();
            var second = new SettingData();
            store.Select(first);
            store.Select(second);
            store.Remove();

            Assert.Single(store.DataList);
            Assert.Same(first, store.DataList[0]);
            Assert.Null(store.SelectedData);
            Assert.False(store.IsDataEmpty);
        }
    }
}
