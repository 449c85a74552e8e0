/*
 * Exposes the stored setting data to the Top page: the item list with numbered suffixes for
 * duplicate names, the selection, a count label and the app version. It also offers commands to
 * delete, edit, reload and start a new entry. Items reads DataManager.Instance.SettingDataStore
 * directly, while the selection and edits go through settingDataDataStore, the same store captured
 * by the constructor's Initialize call. Every read of Items, including those through
 * ItemsCountLabel and ReloadItemList, reruns the numbering and may rewrite SnmeSubName on entries.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using Xamarin.Forms;

namespace CalsaRia.Top
{
	/// <summary>
	/// Top 画面コントロール用　バインドクラス
	/// </summary>
	class TopMainViewModel : INotifyPropertyChanged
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
		/// 設定データデータストア（モデル）
		/// </summary>
		protected IDataStore<SettingData> settingDataDataStore;
		
		/// <summary>
		/// 設定データピッカー
		/// </summary>
		private Picker			_networkSettingViewPicker;
		
		#region プロパティ
		/// <summary>
		/// バインド用 設定データピッカー取得
		/// </summary>
		public Picker NetworkSettingViewPicker
		{
			get { return _networkSettingViewPicker; }
			set
			{
				_networkSettingViewPicker = value;
				NotifyPropertyChanged("NetworkSettingViewPicker");
			}
		}


		/// <summary>
		/// バインド用 設定データ配列取得
		/// </summary>
		public ObservableCollection<SettingData> Items
		{
			get
			{ 			
				ObservableCollection<SettingData> dataList = DataManager.Instance.SettingDataStore.DataList;
				if (dataList.Count >= 2)
				{
					//ナンバリング作成
					for (int i = dataList.Count - 1; i >= 0; i--)
					{
						int cnt = 1;
						for (int j = i - 1; j >= 0; j--)
						{
							//項目名が同じだったら、ナンバリングする
							if (dataList[i].Name_ForDisp.Equals(dataList[j].Name_ForDisp))
							{
								string subName = "";								
								//サフィックス作成
								if (dataList[j].NifData != null && dataList[j].NifData.Data != null
									&& dataList[j].NifData.Data.Nset != null)
								{
									subName = dataList[j].NifData.Data.Nset.SnmeSubName;
								}
								
								//既にサフィックスが付いて表示名が変わっていたら、番号を１だけ上げてサブ名を作る。
								int wave_FirstIndex = subName.IndexOf('~');
								int wave_LastIndex = subName.LastIndexOf('~');
								if (wave_FirstIndex != -1 && wave_LastIndex != -1)
								{
									int Need_FirstIndex = wave_FirstIndex + 2;	//1文字目の数値の位置
									int Need_LastIndex = wave_LastIndex - 2;	//最後の数値の位置
									int no = int.Parse(subName.Substring(Need_FirstIndex, Need_LastIndex - Need_FirstIndex + 1));
									string subNameNew = subName.Substring(0, wave_FirstIndex);
									subNameNew += "~(" + (no + 1) + ")~";
									dataList[j].NifData.Data.Nset.SnmeSubName = subNameNew;
								}
								else if (dataList[j].NifData != null && dataList[j].NifData.Data != null
									&& dataList[j].NifData.Data.Nset != null)
								{
									// An entry without NifData.Data.Nset gets no suffix.
									// With three equal names, the pass for the last entry gives
									// the middle one "~(1)~" and the first one "~(2)~".
									dataList[j].NifData.Data.Nset.SnmeSubName = subName + "~(" + cnt + ")~";
									cnt++;
								}								
							}
						}
					}
				}
		
				return dataList;
			}
		}


		/// <summary>
		/// 選択中のアイテム取得
		/// </summary>
		public SettingData SelectedItem
		{
			get
			{
				return settingDataDataStore.SelectedData;
			}

			set
			{
				// The selection is held by the store, so the getter returns whatever the store
				// holds, including a selection made by EditNewData.
				settingDataDataStore.Select(value);
				NotifyPropertyChanged("SelectedItem");
			}
		}

		/// <summary>
		/// 「設定データ情報ラベル」で件数を「(」「)」で囲んで表示する文字列を取得する。
		/// </summary>
		public string ItemsCountLabel
		{
			get
			{
				// Three items give "(3)", and reading this label also runs the Items numbering.
				return "(" + Items.Count.ToString() + ")";
			}
		}

		/// <summary>
		/// 現在、PCにインストールされている ENSTのバーションを返します。
		/// </summary>
		public string EnstVersion
		{
			get
			{
				string version = "";
				var service = DependencyService.Get<IAppVersion>();
				// DependencyService.Get returns null when no IAppVersion implementation is
				// registered, which leaves the version empty.
				if (service != null)
				{
					version = service.GetAppVersionString();
				}
				return version;
			}
		}
		#endregion
		
		public TopMainViewModel()
		{
			Initialize();			
		}

		/// <summary>
		/// データ初期化
		/// </summary>
		protected void Initialize()
		{
			settingDataDataStore = DataManager.Instance.SettingDataStore;
		}

		/// <summary>
		/// データ削除
		/// </summary>
		public void Delete()
		{
			settingDataDataStore.Remove();
			// Items and SelectedItem are not notified here; ReloadItemList raises those.
			NotifyPropertyChanged("ItemsCountLabel");	// 削除後に格納件数を表示するラベルを更新する
		}

		/// <summary>
		/// データ編集
		/// </summary>
		public void EditData()
		{
			// The null-conditional covers only a missing selection; NifData and NifData.Data are
			// dereferenced without checks.
			SelectedItem?.NifData.Data.PrepareNsetBox();
		}

		/// <summary>
		/// データ一覧の表示を変更する
		/// </summary>
		public void ReloadItemList()
		{
			ObservableCollection<SettingData> buf_datalist = new ObservableCollection<SettingData>();
			int selectedIndex = 0;
			foreach (SettingData data in Items)
			{
				buf_datalist.Add(data);
			}
			// The index is taken before the rebuild so the same position can be selected again. A
			// result of -1, when nothing is selected or the item is gone, falls back to the first
			// entry if any exist.
			selectedIndex = buf_datalist.IndexOf(SelectedItem);
			// Clearing and re-adding the same items makes the ObservableCollection raise Reset and
			// Add notifications, so the view redraws every entry with its current suffix.
			Items.Clear();
			foreach (SettingData data in buf_datalist)
			{
				Items.Add(data);
			}
			if (selectedIndex != -1)
			{
				SelectedItem = settingDataDataStore.DataList[selectedIndex];
			}
			else if (settingDataDataStore.DataList.Count > 0)
			{
				SelectedItem = settingDataDataStore.DataList[0];
			}
			NotifyPropertyChanged("Items");
			NotifyPropertyChanged("SelectedItem");
			NotifyPropertyChanged("ItemsCountLabel");	// 選択中の項目が削除された時に格納件数を表示するラベルを更新する
		}
		
		/// <summary>
		/// 新規データ編集画面、バインド
		/// </summary>
		public void EditNewData()
		{
			SettingData setdata = new SettingData();
			// The default name is "SET_" plus the 24-hour time, so 14:05:09 gives "SET_14:05:09",
			// and two new entries made within one second share a name.
			string str_name = System.DateTime.Now.ToString("HH:mm:ss");
			setdata.Name = "SET_" + str_name;
			// The new data goes to the store through SelectNewData, and only SelectedItem is
			// notified.
			settingDataDataStore.SelectNewData(setdata);
			NotifyPropertyChanged("SelectedItem");
		}
	}
}
