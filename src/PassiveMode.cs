/*
 * Wraps the FTP passive mode setting, NETWORK_FTP_MODE_N, with a localized label. Name runs
 * PassiveModeString on the current Value each time it is read, so a change to Value shows up at
 * once.
 */
using System;
using CalsaRia.Properties;

using static DotnetEdsNIFParse.NIFParseWrap;

namespace CalsaRia
{
    public class PassiveMode
    {
        public PassiveMode(NETWORK_FTP_MODE_N inValue)
        {
            Value = inValue;
        }

        public String Name
        {
            get { return PassiveModeString(Value); }
        }

        // モード
        public NETWORK_FTP_MODE_N Value { get; set; }

        public static String PassiveModeString(NETWORK_FTP_MODE_N inValue)
        {
            String ret = null;

            // Invalid, not used and used map to the shared COMMON picker labels, the same three
            // that ProxyOption uses, so these labels alone don't show which setting they belong
            // to. Other values show "unknown:" plus their enum text.
            switch (inValue)
            {
                case NETWORK_FTP_MODE_N.NETWORK_FTP_MODE_INVALID:
                    ret = Resources.COMMON_Picker_Choise_Invalid;
                    break;
                case NETWORK_FTP_MODE_N.NETWORK_FTP_MODE_NONE_USE:
                    ret = Resources.COMMON_Picker_Choise_NoUse;
                    break;
                case NETWORK_FTP_MODE_N.NETWORK_FTP_MODE_USE:
                    ret = Resources.COMMON_Picker_Choise_Use;
                    break;
                default:
                    ret = "unknown:" + inValue.ToString();
                    break;
            }

            return ret;
        }
    }
}
