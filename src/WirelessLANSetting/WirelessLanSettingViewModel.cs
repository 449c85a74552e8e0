/*
 * Edits the wireless settings of the NWST being edited, working on a new NwstBox built from
 * NwstSettingViewModel.CurrentEditingItem. The constructor builds the picker lists and selects the
 * entries that match the stored values, falling back to fixed defaults. It then calls
 * SetEncryption, which depends on the authentication already written to the copy. Authentication
 * and encryption choices go straight into the copy because SetEncryption and CurrentKeyRule read
 * them from it. Channel, key index, SSID and key stay in the view model until OnSave. Saving is
 * meant to run CheckData first, then OnSave, which assigns the copy's Wset back to the current
 * editing item.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CalsaRia.NwstSetting;
using static DotnetEdsNIFParse.NIFParseWrap;

namespace CalsaRia.WirelessLANSetting
{
	/// <summary>
	/// 無線LAN 設定画面 バインドクラス（NWST 編集画面で編集中の NWST の無線設定を編集する）
	/// </summary>
	class WirelessLanSettingViewModel : INotifyPropertyChanged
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
		/// SSID の最大文字数（入力欄の MaxLength と同じ）
		/// </summary>
		private const int SSID_MAX_LENGTH = 32;

		/// <summary>
		/// 編集用コピー（接続形態は NWST 編集画面で選んだもの）。OnSave で編集中の NWST に書き込む
		/// </summary>
		public NwstBox EditingItem { get; }

		public WirelessLanSettingViewModel()
		{
			// Edits go into this new NwstBox. OnSave is the step that assigns its Wset back to the
			// item the NWST edit screen holds.
			EditingItem = new NwstBox(NwstSettingViewModel.CurrentEditingItem);
			WsetBox wset = EditingItem.Wset;

			// The channel list and each channel item depend on whether the transfer method is
			// WFTWIRELESS, so the flag is passed to both.
			bool isBelreno = EditingItem.Nmtd == NETWORK_AVAILABLE_TRANS_METHOD_N.NETWORK_AVAILABLE_TRANS_METHOD_WFTWIRELESS;
			WirelessChannelChoiceList = NetworkCommonUtil.ChannelList(isBelreno).Select(c => new NetworkWirelessChannel(c, isBelreno)).ToList();
			WirelessAuthenticationChoiceList = new List<NetworkAuthentication>
			{
				new NetworkAuthentication(NETWORK_AUTHENTICATION_N.NETWORK_AUTHENTICATION_N_OPEN),
				new NetworkAuthentication(NETWORK_AUTHENTICATION_N.NETWORK_AUTHENTICATION_N_SHARED),
				new NetworkAuthentication(NETWORK_AUTHENTICATION_N.NETWORK_AUTHENTICATION_N_WPA2PSK),
				new NetworkAuthentication(NETWORK_AUTHENTICATION_N.NETWORK_AUTHENTICATION_N_WPA2),
			};
			WirelesKeyInputFormatChoiceList = new List<NetworkKeyFormat>
			{
				new NetworkKeyFormat(NETWORK_KEY_CHAR_TYPE_N.KEY_CHAR_TYPE_ASCII),
				new NetworkKeyFormat(NETWORK_KEY_CHAR_TYPE_N.KEY_CHAR_TYPE_HEX),
			};
			// Key index names are each index's ToString. That lets the constructor match Ewki by
			// string and lets OnSave parse the chosen name back to a uint.
			WirelessKeyIndexChoiceList = NetworkCommonUtil.KeyIndexList().Select(i => new CommonPickerListName(i.ToString())).ToList();

			// Each selection falls back to a fixed entry when the stored value is not in its list;
			// for example, an unknown channel selects the first channel.
			_selectedWirelessChannelChoice = WirelessChannelChoiceList.FirstOrDefault(c => c.Value == wset.Nwch) ?? WirelessChannelChoiceList[0];
			// Uses the setter rather than the field, so Wnau is written into the copy before
			// SetEncryption reads it. An unknown stored authentication becomes index 2, which is
			// WPA2PSK in the list order above.
			SelectedWirelessAuthenticationChoice = WirelessAuthenticationChoiceList.FirstOrDefault(a => a.Value == wset.Wnau) ?? WirelessAuthenticationChoiceList[2];
			_selectedWirelesKeyInputFormatChoice = WirelesKeyInputFormatChoiceList.FirstOrDefault(f => f.Value == wset.Wnab.Ekct) ?? WirelesKeyInputFormatChoiceList[0];
			_selectedWirelessKeyIndexChoice = WirelessKeyIndexChoiceList.FirstOrDefault(k => k.Name == wset.Wnab.Ewki.ToString()) ?? WirelessKeyIndexChoiceList[0];
			// Must come after the authentication is set, because the encryption choices depend on
			// it. It also selects an encryption and writes it to Crtp.
			SetEncryption();

			// Texts are loaded without checking. Both messages stay empty until CheckAndSetSSID,
			// CheckAndSetPass or CheckData runs.
			_inputSSIDText = wset.SSID;
			_inputKeyText = wset.Wnab.Ekey;
		}

		#region 選択肢
		public List<NetworkWirelessChannel> WirelessChannelChoiceList { get; }
		public List<NetworkAuthentication> WirelessAuthenticationChoiceList { get; }
		public List<NetworkKeyFormat> WirelesKeyInputFormatChoiceList { get; }
		public List<CommonPickerListName> WirelessKeyIndexChoiceList { get; }

		private List<NetworkEncryption> _wirelessEncryptionChoiceList;
		public List<NetworkEncryption> WirelessEncryptionChoiceList
		{
			get { return _wirelessEncryptionChoiceList; }
			set { _wirelessEncryptionChoiceList = value; NotifyPropertyChanged("WirelessEncryptionChoiceList"); }
		}

		// The pickers push null while their list is being (re)set: keep the choice then.
		private NetworkWirelessChannel _selectedWirelessChannelChoice;
		public NetworkWirelessChannel SelectedWirelessChannelChoice
		{
			get { return _selectedWirelessChannelChoice; }
			set { if (value != null) { _selectedWirelessChannelChoice = value; NotifyPropertyChanged("SelectedWirelessChannelChoice"); } }
		}

		/// <summary>
		/// 認証方式（OnChangeAuth が EditingItem を読むので、選択と同時に書き込む）
		/// </summary>
		private NetworkAuthentication _selectedWirelessAuthenticationChoice;
		public NetworkAuthentication SelectedWirelessAuthenticationChoice
		{
			get { return _selectedWirelessAuthenticationChoice; }
			set
			{
				if (value == null) { return; }
				_selectedWirelessAuthenticationChoice = value;
				EditingItem.Wset.Wnau = value.Value;
				NotifyPropertyChanged("SelectedWirelessAuthenticationChoice");
			}
		}

		/// <summary>
		/// 暗号方式（OnChangeEncryption が EditingItem を読むので、選択と同時に書き込む）
		/// </summary>
		private NetworkEncryption _selectedWirelessEncryptionChoice;
		public NetworkEncryption SelectedWirelessEncryptionChoice
		{
			get { return _selectedWirelessEncryptionChoice; }
			set
			{
				if (value == null) { return; }
				_selectedWirelessEncryptionChoice = value;
				EditingItem.Wset.Wnab.Crtp = value.Value;
				NotifyPropertyChanged("SelectedWirelessEncryptionChoice");
			}
		}

		private NetworkKeyFormat _selectedWirelesKeyInputFormatChoice;
		public NetworkKeyFormat SelectedWirelesKeyInputFormatChoice
		{
			get { return _selectedWirelesKeyInputFormatChoice; }
			set { if (value != null) { _selectedWirelesKeyInputFormatChoice = value; NotifyPropertyChanged("SelectedWirelesKeyInputFormatChoice"); } }
		}

		private CommonPickerListName _selectedWirelessKeyIndexChoice;
		public CommonPickerListName SelectedWirelessKeyIndexChoice
		{
			get { return _selectedWirelessKeyIndexChoice; }
			set { if (value != null) { _selectedWirelessKeyIndexChoice = value; NotifyPropertyChanged("SelectedWirelessKeyIndexChoice"); } }
		}
		#endregion

		#region 入力値・エラーメッセージ
		private string _inputSSIDText;
		public string InputSSIDText
		{
			get { return _inputSSIDText; }
			set { _inputSSIDText = value; NotifyPropertyChanged("InputSSIDText"); }
		}

		private string _inputKeyText;
		public string InputKeyText
		{
			get { return _inputKeyText; }
			set { _inputKeyText = value; NotifyPropertyChanged("InputKeyText"); }
		}

		private string _SSIDInvalidMessage;
		public string SSIDInvalidMessage
		{
			get { return _SSIDInvalidMessage; }
			set { _SSIDInvalidMessage = value; NotifyPropertyChanged("SSIDInvalidMessage"); }
		}

		private string _passKeyInvalidMessage;
		public string PassKeyInvalidMessage
		{
			get { return _passKeyInvalidMessage; }
			set { _passKeyInvalidMessage = value; NotifyPropertyChanged("PassKeyInvalidMessage"); }
		}
		#endregion

		/// <summary>
		/// 接続形態と認証方式で選べる暗号方式を作り直す（今の暗号方式が選べればそのまま、無ければ先頭）
		/// </summary>
		public void SetEncryption()
		{
			var values = new List<NETWORK_ENCRYPTION_N>();
			// A WPS connection type gets its two fixed choices whatever the authentication. Other
			// types choose by Wnau, and any authentication other than OPEN or SHARED gets AES
			// only.
			if (EditingItem.Wset.Ctyp == NETWORK_WIRELESS_CONNECTION_N.NETWORK_WIRELESS_CONNECTION_N_WPS)
			{
				// カメラAP（手動）: 暗号なし / 8文字キーの AES
				values.Add(NETWORK_ENCRYPTION_N.ENCRYPTION_NONE);
				values.Add(NETWORK_ENCRYPTION_N.NETWORK_ENCRYPTION_N_NONE);
			}
			else
			{
				switch (EditingItem.Wset.Wnau)
				{
					case NETWORK_AUTHENTICATION_N.NETWORK_AUTHENTICATION_N_OPEN:
						values.Add(NETWORK_ENCRYPTION_N.ENCRYPTION_NONE);
						values.Add(NETWORK_ENCRYPTION_N.NETWORK_ENCRYPTION_N_WEP);
						break;
					case NETWORK_AUTHENTICATION_N.NETWORK_AUTHENTICATION_N_SHARED:
						values.Add(NETWORK_ENCRYPTION_N.NETWORK_ENCRYPTION_N_WEP);
						break;
					default:
						values.Add(NETWORK_ENCRYPTION_N.ENCRYPTION_AES);
						break;
				}
			}

			// Read before the list is rebuilt so the stored encryption can be kept. For example,
			// with WEP stored and Wnau now SHARED, the list is [WEP] and WEP stays; with Wnau now
			// WPA2PSK, the list is [AES] and the setter writes AES to Crtp.
			NETWORK_ENCRYPTION_N current = EditingItem.Wset.Wnab.Crtp;
			WirelessEncryptionChoiceList = values.Select(v => new NetworkEncryption(v)).ToList();
			SelectedWirelessEncryptionChoice = WirelessEncryptionChoiceList.FirstOrDefault(c => c.Value == current) ?? WirelessEncryptionChoiceList[0];
		}

		/// <summary>
		/// Clears the message together with the key so that no stale error stays shown next to the
		/// emptied field.
		/// </summary>
		public void ResetInputPassword()
		{
			InputKeyText = "";
			PassKeyInvalidMessage = "";
		}

		private enum KeyRule { None, WEP, TKIP_AES, AES }

		/// <summary>
		/// 画面に出るキー欄の種類（WirelessLANSettingMainView の表示条件と同じ）
		/// </summary>
		private KeyRule CurrentKeyRule()
		{
			// Only the EAP and WPS connection types ask for a key. Under EAP, OPEN needs a WEP key
			// only when Crtp is WEP, SHARED always needs WEP, WPA2PSK uses the TKIP/AES rule, and
			// WPA2 falls through to None. Under WPS, the AES rule applies only when Crtp is
			// NETWORK_ENCRYPTION_N_NONE.
			WsetBox wset = EditingItem.Wset;
			if (wset.Ctyp == NETWORK_WIRELESS_CONNECTION_N.NETWORK_WIRELESS_CONNECTION_N_EAP)
			{
				switch (wset.Wnau)
				{
					case NETWORK_AUTHENTICATION_N.NETWORK_AUTHENTICATION_N_OPEN:
						return wset.Wnab.Crtp == NETWORK_ENCRYPTION_N.NETWORK_ENCRYPTION_N_WEP ? KeyRule.WEP : KeyRule.None;
					case NETWORK_AUTHENTICATION_N.NETWORK_AUTHENTICATION_N_SHARED:
						return KeyRule.WEP;
					case NETWORK_AUTHENTICATION_N.NETWORK_AUTHENTICATION_N_WPA2PSK:
						return KeyRule.TKIP_AES;
				}
			}
			else if (wset.Ctyp == NETWORK_WIRELESS_CONNECTION_N.NETWORK_WIRELESS_CONNECTION_N_WPS
				&& wset.Wnab.Crtp == NETWORK_ENCRYPTION_N.NETWORK_ENCRYPTION_N_NONE)
			{
				return KeyRule.AES;
			}
			return KeyRule.None;
		}

		public void CheckAndSetSSID()
		{
			string ssid = InputSSIDText;
			// Valid means non-empty, at most 32 characters and passing CheckAsciiNormalStr. A null
			// or 33-character SSID gets the invalid-input message, and an empty message means
			// valid.
			bool isValid = !string.IsNullOrEmpty(ssid) && ssid.Length <= SSID_MAX_LENGTH && NetworkCommonUtil.CheckAsciiNormalStr(ssid);
			SSIDInvalidMessage = isValid ? "" : Properties.Resources.COMMON_Msg_Invalid_Input;
		}

		public void CheckAndSetPass()
		{
			bool isValid;
			// The check follows the key field the current settings show. With rule None, any key
			// passes, even an empty one.
			switch (CurrentKeyRule())
			{
				case KeyRule.WEP:
					isValid = NetworkCommonUtil.CheckPasswordWEP(InputKeyText);
					break;
				case KeyRule.TKIP_AES:
					isValid = NetworkCommonUtil.CheckPasswordTKIP_AES_Mixed(InputKeyText);
					break;
				case KeyRule.AES:
					isValid = NetworkCommonUtil.CheckPasswordAES(InputKeyText);
					break;
				default:
					isValid = true;
					break;
			}
			PassKeyInvalidMessage = isValid ? "" : Properties.Resources.COMMON_Msg_Invalid_Input;
		}

		public bool CheckData()
		{
			// Both checks run before the result is tested, so each message is refreshed even when
			// the SSID already fails.
			CheckAndSetSSID();
			CheckAndSetPass();
			return string.IsNullOrEmpty(SSIDInvalidMessage) && string.IsNullOrEmpty(PassKeyInvalidMessage);
		}

		/// <summary>
		/// 編集中の NWST に無線設定を書き込む（CheckData の後）
		/// </summary>
		public void OnSave()
		{
			// Channel and key index are read only here, unlike authentication and encryption,
			// which were written into the copy as they were picked.
			WsetBox wset = EditingItem.Wset;
			wset.SSID = InputSSIDText;
			wset.Nwch = (uint)SelectedWirelessChannelChoice.Value;
			wset.Wnab.Ewki = uint.Parse(SelectedWirelessKeyIndexChoice.Name);

			KeyRule rule = CurrentKeyRule();
			// When no key field is shown, the stored key is emptied instead of keeping the typed
			// text.
			string key = rule == KeyRule.None ? "" : InputKeyText;
			// キー書式の欄は出ないので、キーの長さから決める（WEP 10/26 桁、WPA 64 桁は16進数）
			bool isHex = (rule == KeyRule.WEP && key.Length != NetworkCommonUtil.WEP_STR_PASS_LENGTH_5 && key.Length != NetworkCommonUtil.WEP_STR_PASS_LENGTH_13)
				|| (rule == KeyRule.TKIP_AES && key.Length == NetworkCommonUtil.TKIP_AES_HEX_PASS_LENGTH_64);
			// Index 1 is HEX and index 0 is ASCII in the list the constructor builds.
			SelectedWirelesKeyInputFormatChoice = WirelesKeyInputFormatChoiceList[isHex ? 1 : 0];
			wset.Wnab.Ekct = SelectedWirelesKeyInputFormatChoice.Value;
			wset.Wnab.Ekey = key;

			// Assigns the edited Wset to the item the NWST edit screen holds. Without this step,
			// that item is not given the new settings.
			NwstSettingViewModel.CurrentEditingItem.Wset = wset;
		}

		/// <summary>
		/// 編集用コピーを捨てるだけ（編集中の NWST は変わらない）
		/// </summary>
		public void OnCancel()
		{
		}
	}
}
