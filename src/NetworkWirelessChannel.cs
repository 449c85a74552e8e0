using System;

using CalsaRia.Properties;

namespace CalsaRia
{
	public class NetworkWirelessChannel
	{
		/// <summary>
		/// isBelreno selects the transmitter's channel list (NetworkCommonUtil.ChannelList).
		/// </summary>
		public NetworkWirelessChannel (int inValue, bool isBelreno)
		{
			Value = inValue;
			IsBelreno = isBelreno;
		}

		public String Name 
		{
			get { return ModeString(Value, IsBelreno); }
		}

		// チャンネル
		public int Value {get; set;}

		public bool IsBelreno {get; set;}

		// Channel 0 lets the camera choose the channel.
		public static String ModeString(int inValue, bool isBelreno){
			if (inValue == 0) {
				return Resources.COMMON_Picker_Choise_Auto;
			}
			if (NetworkCommonUtil.ChannelList(isBelreno).Contains(inValue)) {
				return inValue.ToString();
			}
			return "unknown:" + inValue.ToString();
		}
	}
}
