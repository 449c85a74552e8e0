/*
 * Edits the IPv4 and IPv6 settings of the NWST entry that NwstSettingViewModel is editing. The
 * constructor reads the entry into picker choices and text fields, and the view binds to them. The
 * Check methods fill per-field error messages, and CheckData runs only the checks for visible
 * fields. Save builds IPv4 and IPv6 boxes from the current ones plus the inputs and puts them back
 * on the entry. Nothing reaches the store here; the NWST screen saves the entry later.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CalsaRia.NwstSetting;
using static DotnetEdsNIFParse.NIFParseWrap;

namespace CalsaRia.TCPIPSetting
{
	/// <summary>
	/// TCP/IP 設定画面 バインドクラス（NWST 編集画面で編集中の NWST の IPv4/IPv6 を編集する）
	/// </summary>
	class TCPIPSettingViewModel : INotifyPropertyChanged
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
		/// IPv6 アドレス 自動/手動 の選択肢の並び（0: 自動、1: 手動）
		/// </summary>
		private const int IPV6_MANUAL_INDEX = 1;

		/// <summary>
		/// The same object as NwstSettingViewModel.CurrentEditingItem, so Save changes the entry
		/// that the NWST screen later saves.
		/// </summary>
		private NwstBox editingItem;

		public TCPIPSettingViewModel()
		{
			// Reads the static entry, so an NWST view model must have been created before this
			// one.
			editingItem = NwstSettingViewModel.CurrentEditingItem;
			Ipv4Box ipv4 = editingItem.Ipv4;
			Ipv6Box ipv6 = editingItem.Ipv6;

			IPv6UseChoiceList = new List<Ipv6UseSetting> { new Ipv6UseSetting(false), new Ipv6UseSetting(true) };
			IPv4AutoOrManualChoiceList = new List<NetworkIpSetting>
			{
				new NetworkIpSetting(NETWORK_IP_ADDRESSING_N.NETWORK_IP_ADDRESSING_DHCP),
				new NetworkIpSetting(NETWORK_IP_ADDRESSING_N.NETWORK_IP_ADDRESSING_STATIC),
			};
			IPv4DNSChoiceList = new List<NetworkDnsSetting>
			{
				new NetworkDnsSetting(NETWORK_DNS_SETTING_N.NETWORK_DNS_SETTING_AUTO_USE),
				new NetworkDnsSetting(NETWORK_DNS_SETTING_N.NETWORK_DNS_SETTING_MANUAL_USE),
			};
			IPv6AutoOrManualChoiceList = new List<CommonPickerListName>
			{
				new CommonPickerListName(Properties.Resources.COMMON_Picker_Choise_Auto),
				new CommonPickerListName(Properties.Resources.COMMON_Picker_Choise_Manual),
			};
			IPv6DNSChoiceList = new List<NetworkDnsSetting>
			{
				new NetworkDnsSetting(NETWORK_DNS_SETTING_N.NSETING_DEFAULT),
				new NetworkDnsSetting(NETWORK_DNS_SETTING_N.NSETING_ORDER),
			};

			// First rather than FirstOrDefault: the two choices cover both values of V6us, so a
			// match always exists.
			_selectedIPv6UseChoice = IPv6UseChoiceList.First(c => c.Value == editingItem.V6us);
			// A value outside the list falls back to the first choice; for example, an unknown
			// Ipat shows DHCP, and an unknown Dnss shows automatic DNS.
			_selectedIPv4AutoOrManualChoice = IPv4AutoOrManualChoiceList.FirstOrDefault(c => c.Value == ipv4.Ipat) ?? IPv4AutoOrManualChoiceList[0];
			_selectedIPv4DNSChoice = IPv4DNSChoiceList.FirstOrDefault(c => c.Value == ipv4.Dnss) ?? IPv4DNSChoiceList[0];
			// IPv6 manual mode is a flag rather than an enum, so it indexes the list: true gives
			// Manual at index 1, and false gives Auto at 0.
			_selectedIPv6AutoOrManualChoice = IPv6AutoOrManualChoiceList[ipv6.Ivms ? IPV6_MANUAL_INDEX : 0];
			_selectedIPv6DNSChoice = IPv6DNSChoiceList.FirstOrDefault(c => c.Value == ipv6._6dss) ?? IPv6DNSChoiceList[0];

			// Null addresses become empty fields rather than being passed to the converter.
			InputIpv4AdrText = IPv4String(ipv4.Ipad);
			InputIpv4SbnmText = IPv4String(ipv4.Sbnm);
			InputIpv4GwadText = IPv4String(ipv4.Gwad);
			InputIpv4PdnsText = IPv4String(ipv4.Pdns);
			InputIpv6V6adText = ipv6.V6ad;
			// The prefix is shown as decimal text, so 64 becomes "64".
			InputIpv6V6pfText = ipv6.V6pf.ToString();
			InputIpv6V6gwText = ipv6.V6gw;
			InputIpv6V6pdText = ipv6.V6pd;
		}

		private static string IPv4String(byte[] inBytes)
		{
			return inBytes == null ? "" : NetworkCommonUtil.ConvertIPv4ByteToStr(inBytes);
		}

		#region 選択肢
		public List<Ipv6UseSetting> IPv6UseChoiceList { get; }
		public List<NetworkIpSetting> IPv4AutoOrManualChoiceList { get; }
		public List<NetworkDnsSetting> IPv4DNSChoiceList { get; }
		public List<CommonPickerListName> IPv6AutoOrManualChoiceList { get; }
		public List<NetworkDnsSetting> IPv6DNSChoiceList { get; }

		// The pickers push null while their list is being (re)set: keep the choice then.
		private Ipv6UseSetting _selectedIPv6UseChoice;
		public Ipv6UseSetting SelectedIPv6UseChoice
		{
			get { return _selectedIPv6UseChoice; }
			set { if (value != null) { _selectedIPv6UseChoice = value; NotifyPropertyChanged("SelectedIPv6UseChoice"); } }
		}

		private NetworkIpSetting _selectedIPv4AutoOrManualChoice;
		public NetworkIpSetting SelectedIPv4AutoOrManualChoice
		{
			get { return _selectedIPv4AutoOrManualChoice; }
			set { if (value != null) { _selectedIPv4AutoOrManualChoice = value; NotifyPropertyChanged("SelectedIPv4AutoOrManualChoice"); } }
		}

		private NetworkDnsSetting _selectedIPv4DNSChoice;
		public NetworkDnsSetting SelectedIPv4DNSChoice
		{
			get { return _selectedIPv4DNSChoice; }
			set { if (value != null) { _selectedIPv4DNSChoice = value; NotifyPropertyChanged("SelectedIPv4DNSChoice"); } }
		}

		private CommonPickerListName _selectedIPv6AutoOrManualChoice;
		public CommonPickerListName SelectedIPv6AutoOrManualChoice
		{
			get { return _selectedIPv6AutoOrManualChoice; }
			set { if (value != null) { _selectedIPv6AutoOrManualChoice = value; NotifyPropertyChanged("SelectedIPv6AutoOrManualChoice"); } }
		}

		private NetworkDnsSetting _selectedIPv6DNSChoice;
		public NetworkDnsSetting SelectedIPv6DNSChoice
		{
			get { return _selectedIPv6DNSChoice; }
			set { if (value != null) { _selectedIPv6DNSChoice = value; NotifyPropertyChanged("SelectedIPv6DNSChoice"); } }
		}

		/// <summary>
		/// These read the selected choices, not the entry, so visibility follows the pickers before
		/// Save.
		/// </summary>
		public bool IsIPv6Use { get { return SelectedIPv6UseChoice.Value; } }
		public bool IsIPv4Manual { get { return SelectedIPv4AutoOrManualChoice.Value == NETWORK_IP_ADDRESSING_N.NETWORK_IP_ADDRESSING_STATIC; } }
		public bool IsIPv4DNSManual { get { return SelectedIPv4DNSChoice.Value == NETWORK_DNS_SETTING_N.NETWORK_DNS_SETTING_MANUAL_USE; } }
		/// <summary>
		/// Compares by reference to the list item, which holds while selections are items of this
		/// list, as the constructor's are.
		/// </summary>
		public bool IsIPv6Manual { get { return SelectedIPv6AutoOrManualChoice == IPv6AutoOrManualChoiceList[IPV6_MANUAL_INDEX]; } }
		public bool IsIPv6DNSManual { get { return SelectedIPv6DNSChoice.Value == NETWORK_DNS_SETTING_N.NSETING_ORDER; } }
		#endregion

		#region 入力値・エラーメッセージ
		private string _inputIpv4AdrText, _inputIpv4SbnmText, _inputIpv4GwadText, _inputIpv4PdnsText;
		private string _inputIpv6V6adText, _inputIpv6V6pfText, _inputIpv6V6gwText, _inputIpv6V6pdText;
		public string InputIpv4AdrText { get { return _inputIpv4AdrText; } set { _inputIpv4AdrText = value; NotifyPropertyChanged("InputIpv4AdrText"); } }
		public string InputIpv4SbnmText { get { return _inputIpv4SbnmText; } set { _inputIpv4SbnmText = value; NotifyPropertyChanged("InputIpv4SbnmText"); } }
		public string InputIpv4GwadText { get { return _inputIpv4GwadText; } set { _inputIpv4GwadText = value; NotifyPropertyChanged("InputIpv4GwadText"); } }
		public string InputIpv4PdnsText { get { return _inputIpv4PdnsText; } set { _inputIpv4PdnsText = value; NotifyPropertyChanged("InputIpv4PdnsText"); } }
		public string InputIpv6V6adText { get { return _inputIpv6V6adText; } set { _inputIpv6V6adText = value; NotifyPropertyChanged("InputIpv6V6adText"); } }
		public string InputIpv6V6pfText { get { return _inputIpv6V6pfText; } set { _inputIpv6V6pfText = value; NotifyPropertyChanged("InputIpv6V6pfText"); } }
		public string InputIpv6V6gwText { get { return _inputIpv6V6gwText; } set { _inputIpv6V6gwText = value; NotifyPropertyChanged("InputIpv6V6gwText"); } }
		public string InputIpv6V6pdText { get { return _inputIpv6V6pdText; } set { _inputIpv6V6pdText = value; NotifyPropertyChanged("InputIpv6V6pdText"); } }

		private string _ipv4AdrInvalidMessage, _ipv4SbnmInvalidMessage, _ipv4GwadInvalidMessage, _ipv4PdnsInvalidMessage;
		private string _ipv6V6adInvalidMessage, _ipv6V6pfInvalidMessage, _ipv6V6gwInvalidMessage, _ipv6V6pdInvalidMessage;
		public string Ipv4AdrInvalidMessage { get { return _ipv4AdrInvalidMessage; } set { _ipv4AdrInvalidMessage = value; NotifyPropertyChanged("Ipv4AdrInvalidMessage"); } }
		public string Ipv4SbnmInvalidMessage { get { return _ipv4SbnmInvalidMessage; } set { _ipv4SbnmInvalidMessage = value; NotifyPropertyChanged("Ipv4SbnmInvalidMessage"); } }
		public string Ipv4GwadInvalidMessage { get { return _ipv4GwadInvalidMessage; } set { _ipv4GwadInvalidMessage = value; NotifyPropertyChanged("Ipv4GwadInvalidMessage"); } }
		public string Ipv4PdnsInvalidMessage { get { return _ipv4PdnsInvalidMessage; } set { _ipv4PdnsInvalidMessage = value; NotifyPropertyChanged("Ipv4PdnsInvalidMessage"); } }
		public string Ipv6V6adInvalidMessage { get { return _ipv6V6adInvalidMessage; } set { _ipv6V6adInvalidMessage = value; NotifyPropertyChanged("Ipv6V6adInvalidMessage"); } }
		public string Ipv6V6pfInvalidMessage { get { return _ipv6V6pfInvalidMessage; } set { _ipv6V6pfInvalidMessage = value; NotifyPropertyChanged("Ipv6V6pfInvalidMessage"); } }
		public string Ipv6V6gwInvalidMessage { get { return _ipv6V6gwInvalidMessage; } set { _ipv6V6gwInvalidMessage = value; NotifyPropertyChanged("Ipv6V6gwInvalidMessage"); } }
		public string Ipv6V6pdInvalidMessage { get { return _ipv6V6pdInvalidMessage; } set { _ipv6V6pdInvalidMessage = value; NotifyPropertyChanged("Ipv6V6pdInvalidMessage"); } }
		#endregion

		#region 入力チェック
		/// <summary>
		/// An empty string means valid, and CheckData treats null or empty as no error.
		/// </summary>
		private static string Message(bool isValid)
		{
			return isValid ? "" : Properties.Resources.COMMON_Msg_Invalid_Input;
		}

		private static bool IsIPv4(string inStr)
		{
			// Valid when the converter returns bytes; null text or text it cannot convert fails.
			return inStr != null && NetworkCommonUtil.ConvertIPv4StrToByte(inStr) != null;
		}

		private static bool IsIPv6(string inStr)
		{
			return inStr != null && NetworkCommonUtil.CheckIPv6Str(inStr);
		}

		public void CheckIpv4Adr() { Ipv4AdrInvalidMessage = Message(IsIPv4(InputIpv4AdrText)); }
		public void CheckIpv4Sbnm() { Ipv4SbnmInvalidMessage = Message(IsIPv4(InputIpv4SbnmText)); }
		public void CheckIpv4Gwad() { Ipv4GwadInvalidMessage = Message(IsIPv4(InputIpv4GwadText)); }
		public void CheckIpv4Pdns() { Ipv4PdnsInvalidMessage = Message(IsIPv4(InputIpv4PdnsText)); }
		public void CheckIpv6V6ad() { Ipv6V6adInvalidMessage = Message(IsIPv6(InputIpv6V6adText)); }
		/// <summary>
		/// The converter returns -1 for text it rejects, and any other value passes.
		/// </summary>
		public void CheckIpv6V6pf() { Ipv6V6pfInvalidMessage = Message(NetworkCommonUtil.ConvertIPv6NetworkPrefixLength(InputIpv6V6pfText) != -1); }
		// The IPv6 gateway may stay empty (the new-entry default).
		public void CheckIpv6V6gw() { Ipv6V6gwInvalidMessage = Message(string.IsNullOrEmpty(InputIpv6V6gwText) || IsIPv6(InputIpv6V6gwText)); }
		public void CheckIpv6V6pd() { Ipv6V6pdInvalidMessage = Message(IsIPv6(InputIpv6V6pdText)); }

		/// <summary>
		/// 表示中の入力欄をすべてチェック
		/// </summary>
		public bool CheckData()
		{
			// Only fields in visible sections are checked and collected, so stale messages from
			// hidden fields do not block saving. Example: with IPv4 on DHCP, DNS automatic and
			// IPv6 off, the list stays empty and the result is true.
			var messages = new List<string>();
			if (IsIPv4Manual)
			{
				CheckIpv4Adr();
				CheckIpv4Sbnm();
				CheckIpv4Gwad();
				messages.AddRange(new[] { Ipv4AdrInvalidMessage, Ipv4SbnmInvalidMessage, Ipv4GwadInvalidMessage });
			}
			if (IsIPv4DNSManual)
			{
				CheckIpv4Pdns();
				messages.Add(Ipv4PdnsInvalidMessage);
			}
			// IPv6 fields count only when IPv6 is in use as well as manual; the same holds for the
			// IPv6 DNS field.
			if (IsIPv6Use && IsIPv6Manual)
			{
				CheckIpv6V6ad();
				CheckIpv6V6pf();
				CheckIpv6V6gw();
				messages.AddRange(new[] { Ipv6V6adInvalidMessage, Ipv6V6pfInvalidMessage, Ipv6V6gwInvalidMessage });
			}
			if (IsIPv6Use && IsIPv6DNSManual)
			{
				CheckIpv6V6pd();
				messages.Add(Ipv6V6pdInvalidMessage);
			}
			// All returns true on an empty list.
			return messages.All(string.IsNullOrEmpty);
		}
		#endregion

		/// <summary>
		/// 編集中の NWST に書き込む（CheckData の後。隠れている欄は前の値のまま）
		/// </summary>
		public void Save()
		{
			// Works on new boxes built from the current ones, so untouched fields carry over and
			// both boxes replace the entry's at the end.
			Ipv4Box ipv4 = new Ipv4Box(editingItem.Ipv4);
			Ipv6Box ipv6 = new Ipv6Box(editingItem.Ipv6);

			// Mode choices are always written, but addresses only when their manual section is on,
			// so switching to DHCP keeps the old addresses in the box.
			ipv4.Ipat = SelectedIPv4AutoOrManualChoice.Value;
			if (IsIPv4Manual)
			{
				ipv4.Ipad = NetworkCommonUtil.ConvertIPv4StrToByte(InputIpv4AdrText);
				ipv4.Sbnm = NetworkCommonUtil.ConvertIPv4StrToByte(InputIpv4SbnmText);
				ipv4.Gwad = NetworkCommonUtil.ConvertIPv4StrToByte(InputIpv4GwadText);
			}
			ipv4.Dnss = SelectedIPv4DNSChoice.Value;
			if (IsIPv4DNSManual)
			{
				ipv4.Pdns = NetworkCommonUtil.ConvertIPv4StrToByte(InputIpv4PdnsText);
			}

			// With IPv6 off nothing in ipv6 changes, including Ivms and the DNS choice; only V6us
			// records the off state.
			if (IsIPv6Use)
			{
				ipv6.Ivms = IsIPv6Manual;
				if (IsIPv6Manual)
				{
					ipv6.V6ad = InputIpv6V6adText;
					// Relies on CheckData having accepted the prefix, since the converter's -1 for
					// rejected text would cast to 4294967295.
					ipv6.V6pf = (uint)NetworkCommonUtil.ConvertIPv6NetworkPrefixLength(InputIpv6V6pfText);
					// A null gateway is stored as empty, which matches CheckIpv6V6gw accepting an
					// empty gateway.
					ipv6.V6gw = InputIpv6V6gwText ?? "";
				}
				ipv6._6dss = SelectedIPv6DNSChoice.Value;
				if (IsIPv6DNSManual)
				{
					ipv6.V6pd = InputIpv6V6pdText;
				}
			}

			// Written last, once both boxes are complete.
			editingItem.V6us = IsIPv6Use;
			editingItem.Ipv4 = ipv4;
			editingItem.Ipv6 = ipv6;
		}
	}
}
