/*
 * Wraps an FTP overwrite option from the NIFParseWrap enum together with its localized label; Name
 * runs FtpOptionString on the current Value each time it is read.
 */
using System;

using static DotnetEdsNIFParse.NIFParseWrap;
using CalsaRia.Properties;

namespace CalsaRia
{
	public class FtpOption
	{
		public FtpOption (NETWORK_FTP_OPTION_N inValue)
		{
			Value = inValue;
		}

		public String Name 
		{
			get { return FtpOptionString(Value); }
		}

		// モード
		public NETWORK_FTP_OPTION_N Value {get; set;}

		/// <summary>
		/// Invalid, no-overwrite and overwrite each map to a resource label. Any other value, such
		/// as a number cast to the enum that has no name, becomes "unknown:" plus that number as
		/// text.
		/// </summary>
		public static String FtpOptionString(NETWORK_FTP_OPTION_N inValue){
			String ret = null;

			switch (inValue) {
			case NETWORK_FTP_OPTION_N.NETWORK_FTP_OPTION_INVALID:
				ret = Resources.COMMON_Picker_Choise_Invalid;
				break;
			case NETWORK_FTP_OPTION_N.NETWORK_FTP_OPTION_NONE_OVERWRITE:
				ret = Resources.FTPSetting_Picker_Choise_FtpOption_NotPermitOverwrite;
				break;
			case NETWORK_FTP_OPTION_N.NETWORK_FTP_OPTION_OVERWRITE:
				ret = Resources.FTPSetting_Picker_Choise_FtpOption_PermitOverwrite;
				break;
			default:
				ret = "unknown:" + inValue.ToString();
				break;
			}

			return ret;
		}
	}
}
