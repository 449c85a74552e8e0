/*
 * Wraps an encryption mode value from the parse library and turns it into a localized label. Name
 * calls ModeString on every read, so changing Value also changes the label. Any value not covered
 * by a case gives "unknown:" followed by the enum's ToString text.
 */
using System;

using static DotnetEdsNIFParse.NIFParseWrap;
using CalsaRia.Properties;

namespace CalsaRia
{
	public class NetworkEncryption
	{
		public NetworkEncryption (NETWORK_ENCRYPTION_N inValue)
		{
			Value = inValue;
		}

		public String Name 
		{
			get { return ModeString(Value); }
		}

		// 暗号種別
		public NETWORK_ENCRYPTION_N Value {get; set;}

		public static String ModeString(NETWORK_ENCRYPTION_N inValue){
			String ret = null;

			switch (inValue) {
			case NETWORK_ENCRYPTION_N.ENCRYPTION_INVALID:
				ret = Resources.COMMON_Picker_Choise_Invalid;
				break;
			case NETWORK_ENCRYPTION_N.ENCRYPTION_NONE:
				ret = Resources.WirelessLANSetting_Choise_Encryption_None;
				break;
			case NETWORK_ENCRYPTION_N.ENCRYPTION_WEP:
				ret = Resources.WirelessLANSetting_Choise_Encryption_WEP;
				break;
			case NETWORK_ENCRYPTION_N.ENCRYPTION_TKIP:
				ret = Resources.WirelessLANSetting_Choise_Encryption_TKIP;
				break;
			case NETWORK_ENCRYPTION_N.ENCRYPTION_AES:
				ret = Resources.WirelessLANSetting_Choise_Encryption_AES;
				break;
			case NETWORK_ENCRYPTION_N.ENCRYPTION_TKIP_AES_MIXED:
				ret = Resources.WirelessLANSetting_Choise_Encryption_TKIP_AES_MIXED;
				break;
			// Enum ToString gives the member name, or the number if the value is undefined, for
			// example "unknown:99".
			default:
				ret = "unknown:" + inValue.ToString();
				break;
			}

			return ret;
		}
	}
}
