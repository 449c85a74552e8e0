/*
 * Wraps a wireless connection mode value from the parsing library and turns it into a display
 * label taken from the localized string resources.
 */
namespace CalsaRia
{
	public class NetworkWirelessConnection
	{
		public NetworkWirelessConnection(DotnetEdsNIFParse.NIFParseWrap.NETWORK_WIRELESS_CONNECTION_N inValue)
		{
			Value = inValue;
		}

		public string Name
		{
			// Computed on each read, so the label follows any later change made through the Value
			// setter.
			get { return ModeString(Value); }
		}

		public DotnetEdsNIFParse.NIFParseWrap.NETWORK_WIRELESS_CONNECTION_N Value { get; set; }

		public static string ModeString(DotnetEdsNIFParse.NIFParseWrap.NETWORK_WIRELESS_CONNECTION_N inValue)
		{
			string retValue = null;

			switch (inValue)
			{
				case DotnetEdsNIFParse.NIFParseWrap.NETWORK_WIRELESS_CONNECTION_N.INVALID:
					retValue = CalsaRia.Properties.Resources.COMMON_Picker_Choise_Invalid;
					break;
				case DotnetEdsNIFParse.NIFParseWrap.NETWORK_WIRELESS_CONNECTION_N.INFRA:
					retValue = CalsaRia.Properties.Resources.WirelessLANSetting_Choise_Connection_Infra;
					break;
				case DotnetEdsNIFParse.NIFParseWrap.NETWORK_WIRELESS_CONNECTION_N.CAM_AP_AUTO:
					retValue = CalsaRia.Properties.Resources.WirelessLANSetting_Choise_Connection_CameraAP_Auto;
					break;
				case DotnetEdsNIFParse.NIFParseWrap.NETWORK_WIRELESS_CONNECTION_N.CAM_AP_MANUAL:
					retValue = CalsaRia.Properties.Resources.WirelessLANSetting_Choise_Connection_CameraAP_Manual;
					break;
				// Any value outside the four named cases gets a text of "unknown:" plus the enum's
				// ToString, which for an undefined member is its number.
				default:
					retValue = "unknown:" + inValue.ToString();
					break;
			}
			return retValue;
	}   }
}
