/*
 * Pairs a communication mode from the NIFParseWrap enum with a localized label, read through Name,
 * which runs ModeString on Value at each read.
 */
using System;

using static DotnetEdsNIFParse.NIFParseWrap;
using CalsaRia.Properties;

namespace CalsaRia
{
	public class NetworkCommunication
	{
		public NetworkCommunication (NETWORK_COMMUNICATION_MODE_N inValue)
		{
			Value = inValue;
		}

		public String Name 
		{
			get { return ModeString(Value); }
		}

		// モード
		public NETWORK_COMMUNICATION_MODE_N Value {get; set;}

		public static String ModeString(NETWORK_COMMUNICATION_MODE_N inValue){
			String ret = null;

			// The Ethernet, wireless, EU wireless and cellular phone modes map to four ActsEdit
			// picker resource labels. There is no invalid case here, so any other value shows
			// "unknown:" with its enum text.
			switch (inValue) {
			case NETWORK_COMMUNICATION_MODE_N.NETWORK_COMMUNICATION_MODE_ETHERNET:
				ret = Resources.ActsEdit_Picker_Choise_FTP;
				break;
			case NETWORK_COMMUNICATION_MODE_N.NETWORK_COMMUNICATION_MODE_WIRELESS:
				ret = Resources.ActsEdit_Picker_Choise_BR;
				break;
			case NETWORK_COMMUNICATION_MODE_N.NETWORK_COMMUNICATION_MODE_EU_RC_6561_WIRELESS:
				ret = Resources.ActsEdit_Picker_Choise_EU;
				break;
			case NETWORK_COMMUNICATION_MODE_N.NETWORK_COMMUNICATION_MODE_CELLULAR_COMMUN_PHONE:
				ret = Resources.ActsEdit_Picker_Choise_SP;
				break;
			default:
				ret = "unknown:" + inValue.ToString();
				break;
			}

			return ret;
		}
	}
}
