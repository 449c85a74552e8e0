using System;

using static DotnetEdsNIFParse.NIFParseWrap;
using CalsaRia.Properties;

namespace CalsaRia
{
    public class NetworkInterface
	{
		public NetworkInterface (NETWORK_AVAILABLE_TRANS_METHOD_N inValue)
		{
			Value = inValue;
		}

		public String Name 
		{
			get { return NetworkIFString(Value); }
		}

		// モード
		public NETWORK_AVAILABLE_TRANS_METHOD_N Value {get; set;}

		/// <summary>
		/// Maps the transfer method to its label, with Ethernet, built-in wireless and BELRENO wireless
		/// each kept separate; any other value gives "unknown:" plus its name.
		/// </summary>
		public static String NetworkIFString(NETWORK_AVAILABLE_TRANS_METHOD_N inValue){
			String ret = null;

			switch (inValue) {
			case NETWORK_AVAILABLE_TRANS_METHOD_N.NETWORK_AVAILABLE_TRANS_METHOD_INVALID:
				ret = Resources.COMMON_Picker_Choise_Invalid;
				break;
			case NETWORK_AVAILABLE_TRANS_METHOD_N.NETWORK_AVAILABLE_TRANS_METHOD_ETHERNET:
				ret = Resources.NwstSetting_Picker_Choise_NWInterface_Ether;
				break;
			case NETWORK_AVAILABLE_TRANS_METHOD_N.NETWORK_AVAILABLE_TRANS_METHOD_INWIRELESS:
				ret = Resources.NwstSetting_Picker_Choise_NWInterface_InWireless;
				break;
			case NETWORK_AVAILABLE_TRANS_METHOD_N.NETWORK_AVAILABLE_TRANS_METHOD_WFTWIRELESS:
				ret = Resources.NwstSetting_Picker_Choise_NWInterface_BELRENOWireless;
				break;
			default:
				ret = "unknown:" + inValue.ToString();
				break;
			}

			return ret;
		}
	}
}
