/*
 * Shares the logic behind two pickers, primary and secondary, that list data store pool entries
 * plus entries found only in the NSET being edited. Subclasses supply the store, the id, the
 * content match and how to read and write NSET entries. The constructor takes the NSET's first two
 * entries as the initial selections. SetItems rebuilds both lists, and SetSecondaryItems keeps the
 * primary out of the secondary list. Edit and delete go through the data store, after which Find
 * maps old selections to the current instances by Id. Save copies the selections back into the
 * NSET. The isUpdating flag ignores picker writes while a list is being swapped.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace CalsaRia.NetworkSetting
{
    /// <summary>
    /// 設定画面 NWST（通信設定）一覧のバインドクラス
    /// </summary>
    class NetworkSettingNwstSettingViewModel : NetworkSettingItemsViewModel<NwstBox>
    {
        protected override IDataStore<NwstBox> DataStore => DataManager.Instance.NwstBoxDataStore;
        protected override Guid IdOf(NwstBox item) => item.Id;
        protected override bool IsMatch(NwstBox item1, NwstBox item2) => NwstBox.IsMatchBox(item1, item2);
        /// <summary>
        /// Copies, so the pool and the NSET do not share instances.
        /// </summary>
        protected override List<NwstBox> NsetItems => DataManager.Instance.SavedNset?.NwstBox?.ConvertAll(box => new NwstBox(box));
        protected override void SetNsetItem(NwstBox item, int index) => DataManager.Instance.SavedNset.SetNwst(item == null ? null : new NwstBox(item), index);

        /// <summary>
        /// Returns false when the primary picker has no selection.
        /// </summary>
        public bool SelectPrimaryIndex() { return SelectForEdit(PrimarySelectedItem, false); }
        public bool SelectSecondaryIndex() { return SelectForEdit(SecondarySelectedItem, true); }
        public void EditNewNwstData() { EditNew(new NwstBox()); }
        public void DeleteItem(NwstBox item) { Delete(item); }
        public void ReloadItemList() { Reload(); }

        /// <summary>
        /// ACTS の選択が変わった時：一覧と件数を読み直す（選択はそのまま）
        /// </summary>
        public void UpdatePrimaryItems() { SetItems(Find(PrimarySelectedItem), Find(SecondarySelectedItem)); }
    }

    /// <summary>
    /// 設定画面の NWST・ACTS 一覧（プライマリ・セカンダリ）の共通部分。
    /// 一覧はデータストア（プール）のエントリ、保存時は選択したエントリのコピーを編集中の NSET に書く。
    /// </summary>
    abstract class NetworkSettingItemsViewModel<T> : INotifyPropertyChanged where T : AbsBox
    {
        #region INotifyPropertyChangedメンバ
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string inName)
        {
            PropertyChangedEventArgs e = new PropertyChangedEventArgs(inName);
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
        #endregion

        /// <summary>
        /// The collections are replaced, not cleared, in SetItems, which is why the property change
        /// is announced.
        /// </summary>
        private ObservableCollection<T> primaryItems = new ObservableCollection<T>();
        private ObservableCollection<T> secondaryItems = new ObservableCollection<T>();
        private T primarySelectedItem;
        private T secondarySelectedItem;
        /// <summary>
        /// 一覧の入れ替え中（ピッカーが一時的に戻す選択は無視する）
        /// </summary>
        private bool isUpdating;
        /// <summary>
        /// 編集ページで編集中のエントリと、それがセカンダリか（一覧で選び直すと忘れる）
        /// </summary>
        private T editingItem;
        /// <summary>
        /// Decides in Reload which picker receives the entry that was edited.
        /// </summary>
        private bool isEditingSecondary;
        /// <summary>
        /// 編集中の NSET のエントリでデータストアに無いもの（データストアには加えず、この設定の一覧にだけ載せる）
        /// </summary>
        private readonly List<T> nsetOnlyItems = new List<T>();

        protected abstract IDataStore<T> DataStore { get; }
        protected abstract Guid IdOf(T item);
        protected abstract bool IsMatch(T item1, T item2);
        /// <summary>
        /// 編集中の NSET のエントリのコピー（コピーで表示名が付く。0: プライマリ、1: セカンダリ）
        /// </summary>
        protected abstract List<T> NsetItems { get; }
        /// <summary>
        /// 編集中の NSET の index 番目にコピーを書く（null は削除）
        /// </summary>
        protected abstract void SetNsetItem(T item, int index);

        /// <summary>
        /// This calls abstract members from the base constructor, so subclass implementations must
        /// not depend on state set in a subclass constructor body.
        /// </summary>
        protected NetworkSettingItemsViewModel()
        {
            // 初期選択は編集中の NSET の 1 番目・2 番目のエントリ
            List<T> nsetItems = NsetItems;
            // Index 0 becomes the primary and index 1 the secondary.
            SetItems(FindNsetItem(nsetItems, 0), FindNsetItem(nsetItems, 1));
        }

        #region プロパティ
        public ObservableCollection<T> PrimaryItems
        {
            get { return primaryItems; }
        }

        public ObservableCollection<T> SecondaryItems
        {
            get { return secondaryItems; }
        }

        public T PrimarySelectedItem
        {
            get { return primarySelectedItem; }
            set
            {
                // Ignores picker writes during a list swap and repeated writes of the same
                // reference, so rebuilding a list does not feed back into the selection.
                if (isUpdating || ReferenceEquals(primarySelectedItem, value))
                {
                    return;
                }
                primarySelectedItem = value;
                // A new selection forgets the entry opened for editing, so Reload will not put it
                // back.
                editingItem = null;
                NotifyPropertyChanged("PrimarySelectedItem");
                // Rebuilds the secondary list without the new primary; if the kept secondary is
                // the new primary, it becomes null.
                SetSecondaryItems(secondarySelectedItem);
            }
        }

        public T SecondarySelectedItem
        {
            get { return secondarySelectedItem; }
            set
            {
                if (isUpdating || ReferenceEquals(secondarySelectedItem, value))
                {
                    return;
                }
                secondarySelectedItem = value;
                editingItem = null;
                NotifyPropertyChanged("SecondarySelectedItem");
            }
        }

        /// <summary>
        /// For example, three listed entries give "(3)".
        /// </summary>
        public string PrimaryItemsCountLabel
        {
            get { return "(" + primaryItems.Count.ToString() + ")"; }
        }
        #endregion

        public bool IsDataEmptyCheck()
        {
            return primaryItems.Count == 0;
        }

        /// <summary>
        /// プライマリがあり、セカンダリに選べるエントリがあるか
        /// </summary>
        public bool IsShowValidateSecondaryButton()
        {
            return primarySelectedItem != null && secondaryItems.Count > 0;
        }

        public void ReleaseSecondary()
        {
            SecondarySelectedItem = null;
        }

        /// <summary>
        /// 選択したエントリのコピーを編集中の NSET に書く（プライマリが無ければ NSET はそのまま）
        /// </summary>
        public void Save()
        {
            if (primarySelectedItem == null)
            {
                return;
            }
            // Index 1 is written even when the secondary is null, which asks SetNsetItem to delete
            // the second entry.
            SetNsetItem(primarySelectedItem, 0);
            SetNsetItem(secondarySelectedItem, 1);
        }

        /// <summary>
        /// 編集ページで編集するエントリとしてデータストアで選択する（未選択なら false）
        /// </summary>
        protected bool SelectForEdit(T item, bool isSecondary)
        {
            if (item == null)
            {
                return false;
            }
            // Select may add the item to the store when no id or content match exists; editingItem
            // is the store's instance either way.
            DataStore.Select(item);
            editingItem = DataStore.SelectedData;
            isEditingSecondary = isSecondary;
            return true;
        }

        protected void EditNew(T item)
        {
            // The item is a pending entry in the store. Reload puts it in the primary picker only
            // if it is still listed by then.
            DataStore.SelectNewData(item);
            editingItem = item;
            isEditingSecondary = false;
        }

        protected void Delete(T item)
        {
            DataStore.Select(item);
            DataStore.Remove();
            // The NSET-only entry with the same id is dropped as well; otherwise ListedItems would
            // show it again.
            nsetOnlyItems.RemoveAll(own => IdOf(own) == IdOf(item));
            // Deleted selections resolve to null; the primary then falls back to the first listed
            // entry.
            SetItems(Find(primarySelectedItem), Find(secondarySelectedItem));
        }

        /// <summary>
        /// 編集ページから戻った時：一覧を読み直し、保存されたエントリを編集した側で選択する
        /// </summary>
        protected void Reload()
        {
            // Find maps the old references to the current instances by Id, for example after the
            // store's Save replaced an entry with a new object.
            T primary = Find(primarySelectedItem);
            T secondary = Find(secondarySelectedItem);
            T edited = Find(editingItem);
            if (edited != null)
            {
                if (isEditingSecondary)
                {
                    secondary = edited;
                }
                else
                {
                    primary = edited;
                }
            }
            editingItem = null;
            SetItems(primary, secondary);
        }

        /// <summary>
        /// 一覧に載せるエントリ：データストアのエントリと、同じ Id がデータストアに無い NSET のエントリ
        /// </summary>
        private IEnumerable<T> ListedItems
        {
            // Store entries come first, then NSET-only entries whose Id is not in the store, so an
            // entry later saved to the store hides its NSET copy.
            get { return DataStore.DataList.Concat(nsetOnlyItems.Where(own => DataStore.DataList.All(data => IdOf(data) != IdOf(own)))); }
        }

        /// <summary>
        /// 同じ Id のエントリを一覧に載せるエントリから探す
        /// </summary>
        protected T Find(T item)
        {
            // Returns null when no listed entry has that Id.
            return item == null ? null : ListedItems.FirstOrDefault(data => IdOf(data) == IdOf(item));
        }

        /// <summary>
        /// NSET のエントリと同じ Id、無ければ同じ内容のエントリ（ファイルやカメラから読んだ設定）。
        /// データストアに無ければ NSET のエントリそのものを一覧に載せる
        /// </summary>
        private T FindNsetItem(List<T> nsetItems, int index)
        {
            // Null when there is no NSET list or it has no entry at that index.
            T item = nsetItems != null && nsetItems.Count > index ? nsetItems[index] : null;
            // An Id match is tried first, then a content match against the store, because data
            // read from a file or camera carries different ids.
            T found = item == null ? null : Find(item) ?? DataStore.DataList.FirstOrDefault(data => IsMatch(data, item));
            if (item != null && found == null)
            {
                // When nothing matched, the NSET copy is listed on its own without being added to
                // the store.
                nsetOnlyItems.Add(item);
            }
            return found ?? item;
        }

        /// <summary>
        /// 一覧を作り直して選択する（プライマリが無ければ先頭を選び、プライマリはセカンダリにしない）
        /// </summary>
        protected void SetItems(T primary, T secondary)
        {
            // isUpdating stays true while PrimaryItems is announced, so a temporary selection the
            // picker pushes during the swap is ignored by the setter.
            isUpdating = true;
            primaryItems = new ObservableCollection<T>(ListedItems);
            NotifyPropertyChanged("PrimaryItems");
            isUpdating = false;

            // Setting the field directly skips the setter's editingItem reset and its own
            // secondary rebuild. For example, a null primary with entries [A, B] selects A.
            primarySelectedItem = primary ?? primaryItems.FirstOrDefault();
            NotifyPropertyChanged("PrimarySelectedItem");
            NotifyPropertyChanged("PrimaryItemsCountLabel");
            SetSecondaryItems(secondary);
        }

        /// <summary>
        /// セカンダリの一覧（プライマリ以外）を作り直して選択する
        /// </summary>
        private void SetSecondaryItems(T secondary)
        {
            secondaryItems = new ObservableCollection<T>(primaryItems.Where(item => item != primarySelectedItem));
            // ピッカーは一覧の入れ替え中に選択の変更を通知する（後で選択を消しても通知は無い）ので、先に新しい選択にする
            secondarySelectedItem = secondaryItems.Contains(secondary) ? secondary : null;
            // Only the SecondaryItems announcement is guarded; the selection notice below runs
            // normally.
            isUpdating = true;
            NotifyPropertyChanged("SecondaryItems");
            isUpdating = false;
            // Announced after the list, so the picker shows the new selection, or none.
            NotifyPropertyChanged("SecondarySelectedItem");
        }
    }
}
