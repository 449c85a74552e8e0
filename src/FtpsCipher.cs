/*
 * Wraps the FTPS data cipher setting with a localized label, where Name derives the label from
 * Value on every read.
 */
using System;

using static DotnetEdsNIFParse.NIFParseWrap;
using CalsaRia.Properties;

namespace CalsaRia
{
	public class FtpsCipher
	{
		public FtpsCipher (NETWORK_FTPS_DATA_N inValue)
		{
			Value = inValue;
		}

		public String Name 
		{
			get { return FtpsCipherString(Value); }
		}

		// モード
		public NETWORK_FTPS_DATA_N Value {get; set;}

		/// <summary>
		/// Only the absent and present cipher values have labels, and there is no invalid case
		/// here, so any other value becomes "unknown:" plus its enum text.
		/// </summary>
		public static String FtpsCipherString(NETWORK_FTPS_DATA_N inValue){
			String ret = null;

			switch (inValue) {
			case NETWORK_FTPS_DATA_N.NETWORK_FTPS_DATA_ABSENT_CIPHER:
				ret = Resources.COMMON_Picker_NotCipher;
				break;
			case NETWORK_FTPS_DATA_N.NETWORK_FTPS_DATA_PRESENT_CIPHER:
				ret = Resources.COMMON_Picker_Cipher;
				break;
			default:
				ret = "unknown:" + inValue.ToString();
				break;
			}

			return ret;
		}
	}
}
