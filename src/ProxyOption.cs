/*
 * Wraps the proxy server setting from the NIFParseWrap enum with a localized label; Name runs
 * ProxyOptionString on Value each time it is read.
 */
using System;

using static DotnetEdsNIFParse.NIFParseWrap;
using CalsaRia.Properties;

namespace CalsaRia
{
	public class ProxyOption
	{
		public ProxyOption (NETWORK_PROXY_SERVER_N inValue)
		{
			Value = inValue;
		}

		public String Name 
		{
			get { return ProxyOptionString(Value); }
		}

		// モード
		public NETWORK_PROXY_SERVER_N Value {get; set;}

		public static String ProxyOptionString(NETWORK_PROXY_SERVER_N inValue){
			String ret = null;

			// Invalid, not used and used map to the shared COMMON picker labels, and any value
			// without a case becomes "unknown:" plus its enum text.
			switch (inValue) {
			case NETWORK_PROXY_SERVER_N.NETWORK_PROXY_SERVER_INVALID:
				ret = Resources.COMMON_Picker_Choise_Invalid;
				break;
			case NETWORK_PROXY_SERVER_N.NETWORK_PROXY_SERVER_NONE_USE:
				ret = Resources.COMMON_Picker_Choise_NoUse;
				break;
			case NETWORK_PROXY_SERVER_N.NETWORK_PROXY_SERVER_USE:
				ret = Resources.COMMON_Picker_Choise_Use;
				break;
			default:
				ret = "unknown:" + inValue.ToString();
				break;
			}

			return ret;
		}
	}
}
