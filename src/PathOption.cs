/*
 * Wraps the FTP path option from the NIFParseWrap enum with a localized label; Name derives the
 * label from Value on every read.
 */
using System;

using static DotnetEdsNIFParse.NIFParseWrap;
using CalsaRia.Properties;

namespace CalsaRia
{
	public class PathOption
	{
		public PathOption (NETWORK_FTP_PATH_OPTION_N inValue)
		{
			Value = inValue;
		}

		public String Name 
		{
			get { return PathOptionString(Value); }
		}

		// モード
		public NETWORK_FTP_PATH_OPTION_N Value {get; set;}

		public static String PathOptionString(NETWORK_FTP_PATH_OPTION_N inValue){
			String ret = null;

			// The no-date-time and date-time values map to the two FTPSetting path option labels.
			// Invalid uses the shared COMMON invalid label, and any other value becomes "unknown:"
			// plus its enum text.
			switch (inValue) {
			case NETWORK_FTP_PATH_OPTION_N.NETWORK_FTP_PATH_OPTION_INVALID:
				ret = Resources.COMMON_Picker_Choise_Invalid;
				break;
			case NETWORK_FTP_PATH_OPTION_N.NETWORK_FTP_PATH_OPTION_NODATETIME:
				ret = Resources.FTPSetting_Picker_Choise_PathOption_NotCameraSync;
				break;
			case NETWORK_FTP_PATH_OPTION_N.NETWORK_FTP_PATH_OPTION_DATETIME:
				ret = Resources.FTPSetting_Picker_Choise_PathOption_CameraSync;
				break;
			default:
				ret = "unknown:" + inValue.ToString();
				break;
			}

			return ret;
		}
	}
}
