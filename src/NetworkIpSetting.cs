/*
 * Wraps the IP addressing setting from the NIFParseWrap enum with a localized label; Name runs
 * ModeString on the current Value each time it is read.
 */
using System;

using static DotnetEdsNIFParse.NIFParseWrap;
using CalsaRia.Properties;

namespace CalsaRia
{
	public class NetworkIpSetting
	{
		public NetworkIpSetting (NETWORK_IP_ADDRESSING_N inValue)
		{
			Value = inValue;
		}

		public String Name 
		{
			get { return ModeString(Value); }
		}

		// モード
		public NETWORK_IP_ADDRESSING_N Value {get; set;}

		public static String ModeString(NETWORK_IP_ADDRESSING_N inValue){
			String ret = null;

			// Several values share labels. IPV4 and DHCP both show the TCP/IP automatic label,
			// STATIC shows the TCP/IP manual label, MANUAL shows the common manual label, and
			// VALIDCANDIDATE shows the automatic label with "(NOT_AVAIRABLE)" appended. Because
			// IPV4 and DHCP share a label, Name cannot tell them apart, and code must compare
			// Value.
			switch (inValue) {
			case NETWORK_IP_ADDRESSING_N.NETWORK_IP_ADDRESSING_INVALID:
				ret = Resources.COMMON_Picker_Choise_Invalid;
				break;
			case NETWORK_IP_ADDRESSING_N.NETWORK_IP_ADDRESSING_IPV4:
				ret = Resources.TCPIPSetting_Choise_Auto;
				break;
			case NETWORK_IP_ADDRESSING_N.NETWORK_IP_ADDRESSING_DHCP:
				ret = Resources.TCPIPSetting_Choise_Auto;
				break;
			case NETWORK_IP_ADDRESSING_N.NETWORK_IP_ADDRESSING_STATIC:
				ret = Resources.TCPIPSetting_Choise_Manual;
				break;
			case NETWORK_IP_ADDRESSING_N.NETWORK_IP_ADDRESSING_VALIDCANDIDATE:
				ret = Resources.TCPIPSetting_Choise_Auto + "(NOT_AVAIRABLE)";
				break;
			case NETWORK_IP_ADDRESSING_N.NETWORK_IP_ADDRESSING_MANUAL:
				ret = Resources.COMMON_Picker_Choise_Manual;
				break;
			default:
				ret = "unknown:" + inValue.ToString();
				break;
			}
			return ret;
		}
	}
}
