/*
 * Wraps the FTPS server trust setting with a localized label; Name is computed from Value through
 * FtpsTrustString each time it is read.
 */
using System;

using static DotnetEdsNIFParse.NIFParseWrap;
using CalsaRia.Properties;

namespace CalsaRia
{
	public class FtpsTrust
	{
		public FtpsTrust (NETWORK_FTPS_TRUST_N inValue)
		{
			Value = inValue;
		}

		public String Name 
		{
			get { return FtpsTrustString(Value); }
		}

		// モード
		public NETWORK_FTPS_TRUST_N Value {get; set;}

		/// <summary>
		/// The not-trusted and trusted values map to the shared COMMON trust labels. Every other
		/// value falls to the default and shows as "unknown:" plus its enum text.
		/// </summary>
		public static String FtpsTrustString(NETWORK_FTPS_TRUST_N inValue){
			String ret = null;

			switch (inValue) {
			case NETWORK_FTPS_TRUST_N.NETWORK_FTPS_TRUST_NOT_AIRE_SERVER:
				ret = Resources.COMMON_Picker_NotTrust;
				break;
			case NETWORK_FTPS_TRUST_N.NETWORK_FTPS_TRUST_AIRE_SERVER:
				ret = Resources.COMMON_Picker_Trust;
				break;
			default:
				ret = "unknown:" + inValue.ToString();
				break;
			}

			return ret;
		}
	}
}
