/*
 * Wraps a key character-format value from the parse library. Name maps it on every read to a
 * localized label for invalid, string or hex. Any other value gives "unknown:" followed by the
 * enum's ToString text.
 */
using System;

using static DotnetEdsNIFParse.NIFParseWrap;
using CalsaRia.Properties;

namespace CalsaRia
{
	public class NetworkKeyFormat
	{
		public NetworkKeyFormat (NETWORK_KEY_CHAR_TYPE_N inValue)
		{
			Value = inValue;
		}

		public String Name 
		{
			get { return ModeString(Value); }
		}

		// 暗号化キー書式
		public NETWORK_KEY_CHAR_TYPE_N Value {get; set;}

		public static String ModeString(NETWORK_KEY_CHAR_TYPE_N inValue){
			String ret = null;

			switch (inValue) {
			case NETWORK_KEY_CHAR_TYPE_N.KEY_CHAR_TYPE_INVALID:
				ret = Resources.COMMON_Picker_Choise_Invalid;
				break;
			case NETWORK_KEY_CHAR_TYPE_N.KEY_CHAR_TYPE_ASCII:
				ret = Resources.COMMON_Picker_Choise_String;
				break;
			case NETWORK_KEY_CHAR_TYPE_N.KEY_CHAR_TYPE_HEX:
				ret = Resources.COMMON_Picker_Choise_HEX;
				break;
			default:
				ret = "unknown:" + inValue.ToString();
				break;
			}

			return ret;
		}
	}
}
