/*
 * Edits one NWST entry for the NWST screen and exposes it statically as CurrentEditingItem, so the
 * TCP/IP and wireless LAN view models edit the very same object. A new entry is edited in place
 * from the store's SelectedData. An existing entry is edited through a new box built from it, so
 * only Save hands changes back to the store. The interface and connection pickers map to Nmtd and
 * Wset.Ctyp. Changing either one clears IsWirelessSaved, which CheckData needs for wireless
 * interfaces.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using static DotnetEdsNIFParse.NIFParseWrap;

namespace CalsaRia.NwstSetting
{
	/// <summary>
	/// NWST 編集画面 バインドクラス
	/// </summary>
	class NwstSettingViewModel : INotifyPropertyChanged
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
		/// 編集中の NWST（TCP/IP・無線LAN 画面もこれを編集する）
		/// </summary>
		public static NwstBox CurrentEditingItem { get; private set; }

		public NwstBox EditingItem { get; }

		/// <summary>
		/// 無線LAN設定を保存済みか（既存の無線エントリは保存済み）
		/// </summary>
		public bool IsWirelessSaved { get; set; }

		public NwstSettingViewModel()
		{
			IDataStore<NwstBox> store = DataManager.Instance.NwstBoxDataStore;
			// 新規は一覧画面が作ったボックスを、既存は同じ Id のコピーを編集する（Cancel で元が変わらない）
			EditingItem = PageManager.Instance.IsNwstSettingNew ? store.SelectedData : new NwstBox(store.SelectedData);
			// Overwritten by every new instance, so the sub-pages see the entry of the most
			// recently built NWST view model.
			CurrentEditingItem = EditingItem;
			// A new entry starts unsaved; an existing entry starts saved only if it is already
			// wireless.
			IsWirelessSaved = !PageManager.Instance.IsNwstSettingNew && IsWireless;

			InterfaceList = new List<NetworkInterface>
			{
				new NetworkInterface(NETWORK_AVAILABLE_TRANS_METHOD_N.NETWORK_AVAILABLE_TRANS_METHOD_ETHERNET),
				new NetworkInterface(NETWORK_AVAILABLE_TRANS_METHOD_N.NETWORK_AVAILABLE_TRANS_METHOD_INWIRELESS),
				new NetworkInterface(NETWORK_AVAILABLE_TRANS_METHOD_N.NETWORK_AVAILABLE_TRANS_METHOD_WFTWIRELESS),
			};
			ConnectionList = new List<NetworkWirelessConnection>
			{
				new NetworkWirelessConnection(NETWORK_WIRELESS_CONNECTION_N.INFRA),
				new NetworkWirelessConnection(NETWORK_WIRELESS_CONNECTION_N.CAM_AP_AUTO),
				new NetworkWirelessConnection(NETWORK_WIRELESS_CONNECTION_N.CAM_AP_MANUAL),
			};
		}

		#region プロパティ
		public string InputNwstName
		{
			get { return EditingItem.Nmme; }
			set
			{
				EditingItem.Nmme = value;
				NotifyPropertyChanged("InputNwstName");
				NotifyDescription();
			}
		}

		public List<NetworkInterface> InterfaceList { get; }

		public NetworkInterface SelectedInterface
		{
			// Returns null when Nmtd is none of the three listed methods, which leaves the picker
			// empty.
			get { return InterfaceList.FirstOrDefault(i => i.Value == EditingItem.Nmtd); }
			set
			{
				// Null from the picker and re-selecting the current value are both ignored, so
				// IsWirelessSaved is cleared only by a real change.
				if (value == null || value.Value == EditingItem.Nmtd)
				{
					return;
				}
				EditingItem.Nmtd = value.Value;
				// インターフェースが変わると無線LAN設定の項目も変わるので、保存し直しが必要
				IsWirelessSaved = false;
				NotifyPropertyChanged("SelectedInterface");
				NotifyPropertyChanged("IsWireless");
				NotifyDescription();
			}
		}

		public List<NetworkWirelessConnection> ConnectionList { get; }

		public NetworkWirelessConnection SelectedConnection
		{
			// Like SelectedInterface, this returns null for a connection type outside the list,
			// and its setter ignores null and unchanged values.
			get { return ConnectionList.FirstOrDefault(c => c.Value == EditingItem.Wset.Ctyp); }
			set
			{
				if (value == null || value.Value == EditingItem.Wset.Ctyp)
				{
					return;
				}
				EditingItem.Wset.Ctyp = value.Value;
				// 接続形態が変わると無線LAN設定の項目も変わるので、保存し直しが必要
				IsWirelessSaved = false;
				NotifyPropertyChanged("SelectedConnection");
				NotifyDescription();
			}
		}

		/// <summary>
		/// 無線インターフェースか（接続形態と無線LAN設定を表示する）
		/// </summary>
		public bool IsWireless
		{
			get
			{
				// Both wireless methods count as wireless; Ethernet does not.
				return EditingItem.Nmtd == NETWORK_AVAILABLE_TRANS_METHOD_N.NETWORK_AVAILABLE_TRANS_METHOD_INWIRELESS
					|| EditingItem.Nmtd == NETWORK_AVAILABLE_TRANS_METHOD_N.NETWORK_AVAILABLE_TRANS_METHOD_WFTWIRELESS;
			}
		}

		public string DescriptionTag { get { return EditingItem.DescriptionTag; } }

		public string DescriptionData { get { return EditingItem.DescriptionData; } }
		#endregion

		private void NotifyDescription()
		{
			NotifyPropertyChanged("DescriptionTag");
			NotifyPropertyChanged("DescriptionData");
		}

		/// <summary>
		/// サブ画面から戻った時に表示を更新
		/// </summary>
		public void Refresh()
		{
			// Raises every bound property because the sub-pages change EditingItem directly,
			// bypassing these setters.
			NotifyPropertyChanged("InputNwstName");
			NotifyPropertyChanged("SelectedInterface");
			NotifyPropertyChanged("SelectedConnection");
			NotifyPropertyChanged("IsWireless");
			NotifyDescription();
		}

		/// <summary>
		/// 保存できるか（無線インターフェースは無線LAN設定の保存が必要）
		/// </summary>
		public bool CheckData()
		{
			// Example: Ethernet passes at once. A wireless interface passes only after the
			// wireless page has saved, and it fails again after the interface or connection
			// changes.
			return !IsWireless || IsWirelessSaved;
		}

		public void Save()
		{
			DataManager.Instance.NwstBoxDataStore.Save(EditingItem);
		}

		public void Cancel()
		{
			DataManager.Instance.NwstBoxDataStore.Cancel();
		}
	}
}
