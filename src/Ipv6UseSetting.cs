/*
 * Wraps a use/no-use Boolean for IPv6 with a localized label, in the same Value and Name shape as
 * the enum wrappers beside it.
 */
using System;

using CalsaRia.Properties;

namespace CalsaRia
{
    public class Ipv6UseSetting
    {
        public Ipv6UseSetting(Boolean inValue)
        {
            Value = inValue;
        }

        public String Name
        {
            get { return ModeString(Value); }
        }

        // モード
        public Boolean Value { get; set; }

        public static String ModeString(Boolean inValue)
        {
            String ret = null;

            // false gives the no-use label and true gives the use label. A Boolean has only these
            // two values, so the default branch is never reached.
            switch (inValue)
            {
                case false:
                    ret = Resources.COMMON_Picker_Choise_NoUse;
                    break;
                case true:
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
