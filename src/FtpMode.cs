/*
 * Pairs an FTP, FTPS or SFTP mode value from the NIFParseWrap enum with a localized display label,
 * so a list of these objects can show Name while Value carries the chosen mode. Name is recomputed
 * from Value on every read, so assigning Value also changes the label.
 */
using System;

using static DotnetEdsNIFParse.NIFParseWrap;
using CalsaRia.Properties;

namespace CalsaRia
{
    public class FtpMode
    {
        public FtpMode(NETWORK_FTPS_MODE_N inValue)
        {
            Value = inValue;
        }

        public String Name
        {
			get { return FtpsModeString(Value); }
		}

		// モード
		public NETWORK_FTPS_MODE_N Value {get; set;}

		/// <summary>
		/// Each of the four named modes maps to its resource string, with invalid using the shared
		/// COMMON invalid label. Any value outside those cases yields "unknown:" followed by the
		/// enum's ToString text, so an unmapped value still shows a label.
		/// </summary>
		public static String FtpsModeString(NETWORK_FTPS_MODE_N inValue){
			String ret = null;

			switch (inValue) {
			case NETWORK_FTPS_MODE_N.NETWORK_FTPS_MODE_INVALID:
				ret = Resources.COMMON_Picker_Choise_Invalid;
				break;
			case NETWORK_FTPS_MODE_N.NETWORK_FTPS_MODE_FTP:
				ret = Resources.FTPSetting_Picker_Choise_FtpsMode_FTP;
				break;
			case NETWORK_FTPS_MODE_N.NETWORK_FTPS_MODE_FTPS:
				ret = Resources.FTPSetting_Picker_Choise_FtpsMode_FTPS;
				break;
           		case NETWORK_FTPS_MODE_N.NETWORK_FTPS_MODE_SFTP:
				ret = Resources.FTPSetting_Picker_Choise_FtpsMode_SFTP;
				break;
			default:
				ret = "unknown:" + inValue.ToString();
				break;
			}

			return ret;
		}
	}
}
