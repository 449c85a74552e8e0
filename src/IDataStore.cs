/*
 * Keeps a list of items keyed by an identifier function, together with a current selection and at
 * most one pending new entry that is either committed or rolled back. Select, Save and IndexOf
 * compare identifiers with object.Equals, so Select and Save reuse or replace an entry with the
 * same id rather than adding a second one. SelectNewData is the exception: it appends without any
 * id check. The selection is held as a reference and is reported only while an entry with the same
 * id is still listed. A pending entry from SelectNewData stays until Save with its id, Remove
 * while it is selected, Cancel, or another SelectNewData call, which first cancels it.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace CalsaRia
{
    /// <summary>
    /// データストアに格納できるデータ
    /// </summary>
    public interface IStoreData
    {
    }

    /// <summary>
    /// 一覧と選択中のデータを持つデータストア
    /// </summary>
    public interface IDataStore<T> where T : IStoreData
    {
        ObservableCollection<T> DataList { get; }
        T SelectedData { get; }
        int SelectedIndex { get; }
        bool IsDataEmpty { get; }
        void Select(T item);
        void SelectNewData(T item);
        void Remove();
        void Save(T item);
        void Cancel();
    }

    /// <summary>
    /// 同じ識別子のデータを一度だけ一覧に持つデータストア
    /// </summary>
    public class DataStore<T> : IDataStore<T> where T : class, IStoreData
    {
        /// <summary>
        /// Maps an item to its identifier; identifiers are compared with object.Equals, so boxed
        /// value ids such as Guid compare by value.
        /// </summary>
        private readonly Func<T, object> idOf;
        /// <summary>
        /// Optional; when null, Select matches on identifier only.
        /// </summary>
        private readonly Func<T, T, bool> isSameContent;
        private T selectedData;
        /// <summary>
        /// Selection to restore when Cancel removes the pending new entry while it is still
        /// selected.
        /// </summary>
        private T previousData;
        /// <summary>
        /// Entry added by SelectNewData and not yet committed; cleared by a Save with the same id,
        /// by Remove while it is selected, or by Cancel.
        /// </summary>
        private T newData;

        /// <summary>
        /// inIsSameContent: 識別子の違うコピー（ファイルやカメラから読んだ設定のエントリ）を同じデータとみなす判定
        /// </summary>
        public DataStore(Func<T, object> inIdOf, Func<T, T, bool> inIsSameContent = null)
        {
            idOf = inIdOf;
            isSameContent = inIsSameContent;
        }

        public ObservableCollection<T> DataList { get; } = new ObservableCollection<T>();

        /// <summary>
        /// 選択中のデータ（一覧から消えたデータは選択されていない）
        /// </summary>
        public T SelectedData
        {
            // Returns the stored reference, which can be a different object from the listed entry
            // that carries the same id.
            get { return selectedData != null && IndexOf(selectedData) != -1 ? selectedData : null; }
        }

        public int SelectedIndex
        {
            // -1 both when nothing is selected and when the selected id is no longer listed.
            get { return selectedData == null ? -1 : IndexOf(selectedData); }
        }

        public bool IsDataEmpty
        {
            get { return DataList.Count == 0; }
        }

        /// <summary>
        /// 同じデータが一覧に無ければ追加し、一覧の方を選択する（null は選択を変えない）
        /// </summary>
        public void Select(T item)
        {
            if (item == null)
            {
                return;
            }
            int index = IndexOf(item);
            if (index == -1 && isSameContent != null)
            {
                // A content match reuses an existing entry even though the ids differ; for
                // example, a copy loaded with a new id but matching content selects the listed
                // entry, and the list does not grow.
                index = DataList.ToList().FindIndex(data => isSameContent(data, item));
            }
            if (index == -1)
            {
                DataList.Add(item);
                index = DataList.Count - 1;
            }
            // Selects the listed instance rather than the argument whenever an id or content match
            // was found.
            selectedData = DataList[index];
        }

        /// <summary>
        /// 新規データを一覧に加えて選択する（Save で確定、Cancel で取り消し）
        /// </summary>
        public void SelectNewData(T item)
        {
            // Cancelling first keeps at most one pending new entry.
            Cancel();
            previousData = selectedData;
            newData = item;
            // Appended without an id check, so an item whose id is already listed appears twice.
            DataList.Add(item);
            selectedData = item;
        }

        /// <summary>
        /// 選択中のデータを一覧から削除する
        /// </summary>
        public void Remove()
        {
            int index = SelectedIndex;
            if (index != -1)
            {
                // Only the first entry with the selected id is removed.
                DataList.RemoveAt(index);
            }
            // Once the pending entry is removed, Cancel has nothing left to undo.
            if (ReferenceEquals(selectedData, newData))
            {
                newData = null;
            }
            selectedData = null;
        }

        /// <summary>
        /// 同じ識別子のデータを置き換え、無ければ追加して選択する
        /// </summary>
        public void Save(T item)
        {
            int index = IndexOf(item);
            if (index == -1)
            {
                DataList.Add(item);
            }
            else if (!ReferenceEquals(DataList[index], item))
            {
                // Replacing in place keeps the entry's position. When the reference is already the
                // listed one, the set is skipped, so no replace notification is raised.
                DataList[index] = item;
            }
            // Saving an item with the pending entry's id commits it, so a later Cancel will not
            // remove it.
            if (newData != null && Equals(idOf(newData), idOf(item)))
            {
                newData = null;
            }
            selectedData = item;
        }

        /// <summary>
        /// 保存されていない新規データを一覧から除き、前の選択に戻す
        /// </summary>
        public void Cancel()
        {
            if (newData != null)
            {
                DataList.Remove(newData);
                if (ReferenceEquals(selectedData, newData))
                {
                    // The earlier selection is restored only while the pending entry is still
                    // selected. previousData may itself have been removed since then.
                    selectedData = previousData;
                }
                newData = null;
            }
        }

        private int IndexOf(T item)
        {
            // Linear scan that returns the first index with an equal id.
            object id = idOf(item);
            for (int i = 0; i < DataList.Count; i++)
            {
                if (Equals(idOf(DataList[i]), id))
                {
                    return i;
                }
            }
            return -1;
        }
    }
}
