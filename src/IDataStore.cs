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
        private readonly Func<T, object> idOf;
        private T selectedData;
        private T previousData;
        private bool isNewData;

        public DataStore(Func<T, object> inIdOf)
        {
            idOf = inIdOf;
        }

        public ObservableCollection<T> DataList { get; } = new ObservableCollection<T>();

        /// <summary>
        /// 選択中のデータ（一覧から消えたデータは選択されていない）
        /// </summary>
        public T SelectedData
        {
            get { return isNewData || (selectedData != null && IndexOf(selectedData) != -1) ? selectedData : null; }
        }

        public int SelectedIndex
        {
            get { return SelectedData == null ? -1 : IndexOf(SelectedData); }
        }

        public bool IsDataEmpty
        {
            get { return DataList.Count == 0; }
        }

        /// <summary>
        /// 同じ識別子のデータが一覧に無ければ追加し、一覧の方を選択する（null は選択を変えない）
        /// </summary>
        public void Select(T item)
        {
            if (item == null)
            {
                return;
            }
            isNewData = false;
            if (IndexOf(item) == -1)
            {
                DataList.Add(item);
            }
            selectedData = DataList[IndexOf(item)];
        }

        /// <summary>
        /// 一覧に無い新規データを選択する（Save で一覧に入る）
        /// </summary>
        public void SelectNewData(T item)
        {
            if (!isNewData)
            {
                previousData = selectedData;
            }
            selectedData = item;
            isNewData = true;
        }

        /// <summary>
        /// 選択中のデータを一覧から削除する
        /// </summary>
        public void Remove()
        {
            if (selectedData != null && !isNewData)
            {
                int index = IndexOf(selectedData);
                if (index != -1)
                {
                    DataList.RemoveAt(index);
                }
            }
            selectedData = null;
            isNewData = false;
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
                DataList[index] = item;
            }
            selectedData = item;
            isNewData = false;
        }

        /// <summary>
        /// 保存されていない新規データを破棄し、前の選択に戻す
        /// </summary>
        public void Cancel()
        {
            if (isNewData)
            {
                selectedData = previousData != null && IndexOf(previousData) != -1 ? previousData : null;
                isNewData = false;
            }
        }

        private int IndexOf(T item)
        {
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
