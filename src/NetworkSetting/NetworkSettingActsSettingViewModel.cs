/*
 * Specializes the shared NSET list view model for ACTS entries. It uses the ACTS pool data store,
 * the Guid Id and IsMatchBox for content matching. Entries are copied whenever they are read from
 * or written to the NSET being edited, so the pool and the NSET never share instances.
 */
using System;
using System.Collections.Generic;

namespace CalsaRia.NetworkSetting
{
    /// <summary>
    /// 設定画面 ACTS（機能設定）一覧のバインドクラス（共通部分は NetworkSettingItemsViewModel）
    /// </summary>
    class NetworkSettingActsSettingViewModel : NetworkSettingItemsViewModel<ActsBox>
    {
        protected override IDataStore<ActsBox> DataStore => DataManager.Instance.ActsBoxDataStore;
        protected override Guid IdOf(ActsBox item) => item.Id;
        protected override bool IsMatch(ActsBox item1, ActsBox item2) => ActsBox.IsMatchBox(item1, item2);
        /// <summary>
        /// Null when no NSET is being edited or it has no ACTS list; the base class then starts
        /// with no NSET-based selection.
        /// </summary>
        protected override List<ActsBox> NsetItems => DataManager.Instance.SavedNset?.ActsBox?.ConvertAll(box => new ActsBox(box));
        /// <summary>
        /// Writes a copy so that later edits to the pool entry do not change the NSET.
        /// </summary>
        protected override void SetNsetItem(ActsBox item, int index) => DataManager.Instance.SavedNset.SetActs(item == null ? null : new ActsBox(item), index);

        /// <summary>
        /// Returns false when the picker has no selection.
        /// </summary>
        public bool RememberPrimaryIndex() { return SelectForEdit(PrimarySelectedItem, false); }
        public bool RememberSecondaryIndex() { return SelectForEdit(SecondarySelectedItem, true); }
        public void EditNewActsData() { EditNew(new ActsBox()); }
        public void DeletePrimaryItem(ActsBox item) { Delete(item); }
        public void DeleteSecondaryItem(ActsBox item) { Delete(item); }
        public void ReloadItemList() { Reload(); }
    }
}
