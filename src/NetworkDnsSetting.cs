/*
 * Wraps the DNS setting from the NIFParseWrap enum with a localized label; Name recomputes the
 * label from Value on every read.
 */
using System;

using static DotnetEdsNIFParse.NIFParseWrap;
using CalsaRia.Properties;

namespace CalsaRia
{
	public class NetworkDnsSetting
	{
		public NetworkDnsSetting (NETWORK_DNS_SETTING_N inValue)
		{
			Value = inValue;
		}

		public String Name 
		{
			get { return ModeString(Value); }
		}

		// モード
		public NETWORK_DNS_SETTING_N Value {get; set;}

		public static String ModeString(NETWORK_DNS_SETTING_N inValue){
			String ret = null;

			// Invalid, not used, manual and automatic each have a label. The no-use and manual
			// labels are the shared COMMON picker strings that other wrappers here also show, and
			// any other value gives "unknown:" plus its enum text.
			switch (inValue) {
			case NETWORK_DNS_SETTING_N.NETWORK_DNS_SETTING_INVALID:
				ret = Resources.COMMON_Picker_Choise_Invalid;
				break;
			case NETWORK_DNS_SETTING_N.NETWORK_DNS_SETTING_NONE_USE:
				ret = Resources.COMMON_Picker_Choise_NoUse;
				break;
			case NETWORK_DNS_SETTING_N.NETWORK_DNS_SETTING_MANUAL_USE:
				ret = Resources.COMMON_Picker_Choise_Manual;
				break;
			case NETWORK_DNS_SETTING_N.NETWORK_DNS_SETTING_AUTO_USE:
				ret = Resources.COMMON_Picker_Choise_Auto;
				break;
			default:
				ret = "unknown:" + inValue.ToString();
				break;
			}

			return ret;
		}
	}
}
