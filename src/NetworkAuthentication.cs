/*
 * Pairs a wireless network authentication method from the NIFParseWrap enum with its localized
 * label; Name runs ModeString on the current Value each time it is read.
 */
using System;

using static DotnetEdsNIFParse.NIFParseWrap;
using CalsaRia.Properties;

namespace CalsaRia
{
	public class NetworkAuthentication
	{
		public NetworkAuthentication (NETWORK_AUTHENTICATION_N inValue)
		{
			Value = inValue;
		}

		public String Name 
		{
			get { return ModeString(Value); }
		}

		// モード
		public NETWORK_AUTHENTICATION_N Value {get; set;}

		public static String ModeString(NETWORK_AUTHENTICATION_N inValue){
			String ret = null;

			// Open system and shared key map to their own labels, and the WPA Enterprise value
			// maps to the WPA/WPA2 Enterprise label. Invalid uses the shared COMMON invalid label,
			// and any value without a case yields "unknown:" with its enum text.
			switch (inValue) {
			case NETWORK_AUTHENTICATION_N.NETWORK_AUTHENTICATION_INVALID:
				ret = Resources.COMMON_Picker_Choise_Invalid;
				break;
			case NETWORK_AUTHENTICATION_N.NETWORK_AUTHENTICATION_OPENSYSTEM:
				ret = Resources.WirelessLANSetting_Choise_NWAuth_Open;
				break;
			case NETWORK_AUTHENTICATION_N.NETWORK_AUTHENTICATION_SHAREKEY:
				ret = Resources.WirelessLANSetting_Choise_NWAuth_Shared;
				break;
			// WPA-PSK auto takes WPA or WPA2, so it carries the "WPA/WPA2" label; WPA2-PSK auto
			// carries the "WPA2" one.
			case NETWORK_AUTHENTICATION_N.NETWORK_AUTHENTICATION_WPAPSK_AUTO:
				ret = Resources.WirelessLANSetting_Choise_NWAuth_WPAWPA2PSK;
				break;
			case NETWORK_AUTHENTICATION_N.NETWORK_AUTHENTICATION_WPA2PSK_AUTO:
				ret = Resources.WirelessLANSetting_Choise_NWAuth_WPA2PSK;
				break;
			case NETWORK_AUTHENTICATION_N.NETWORK_AUTHENTICATION_WPA_1X_ENTERP:
				ret = Resources.WirelessLANSetting_Choise_NWAuth_WPAWPA2EnterPz;
				break;
			default:
				ret = "unknown:" + inValue.ToString();
				break;
			}

			return ret;
		}
	}
}
