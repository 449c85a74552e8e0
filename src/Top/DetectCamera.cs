/*
 * Wraps a string-keyed dictionary of camera detection values and exposes them as read-only typed
 * properties, each returning a default when its key is absent. Name_forDisp builds the display
 * name from Name and the public, writable SubName field, and can assign SubName as a side effect.
 */
using System;
using System.Collections.Generic;

namespace CalsaRia.Top
{
    /// <summary>
    /// カメラ検出情報クラス
    /// </summary>
    class DetectCamera
    {
        private Dictionary<string, object> dictionary;
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="inDict">カメラ検出情報</param>
        public DetectCamera(Dictionary<string, object> inDict)
        {
            dictionary = inDict;
        }

        /// <summary>
        /// USB接続フラグ取得
        /// </summary>
        public bool IsUsbConnected
        {
            // Connection is judged only by whether the USB ID key is present; its value is not
            // checked.
            get { return dictionary.ContainsKey("EOS_DETECT_CAMERA_USB_ID"); }
        }

        /// <summary>
        /// カメラ名取得
        /// </summary>
        public string Name
        {
            get
            {
                if (dictionary.ContainsKey("EOS_DETECT_CAMERA_NAME"))
                {
                    string name = (string)dictionary["EOS_DETECT_CAMERA_NAME"];
                    // For example, "Canon EOS R" becomes "EOS R", while "EOS R" becomes "EOS R
                    // <Not Official Name>".
                    if (name.Contains("Canon"))
                    {
                        return name.Replace("Canon ", "");
                    }
                    return name + " <Not Official Name>";
                }
                // With no name key, the USB ID string is used as the name; with neither key, the
                // result is the empty string.
                if (dictionary.ContainsKey("EOS_DETECT_CAMERA_USB_ID"))
                {
                    return (string)dictionary["EOS_DETECT_CAMERA_USB_ID"];
                }
                return "";
            }
        }

        /// <summary>
        /// 表示用カメラ名取得
        /// </summary>
        public string Name_forDisp
        {
            get
            {
                // When both names are empty, this getter writes the placeholder into SubName, so
                // every later read returns that placeholder.
                if (Name.Equals("") && SubName.Equals(""))
                {
                    SubName = "(" + Properties.Resources.COMMON_Picker_Setting_NoName + ")";
                }

                // A non-empty SubName always takes precedence over Name.
                if (SubName.Equals(""))
                {
                    return Name;
                }
                else
                {
                    return SubName;
                }
            }
        }

        /// <summary>
        /// ポート名取得
        /// </summary>
        public string PortName
        {
            get
            {
                if (dictionary.ContainsKey("EOS_DETECT_CAMERA_PORT_NAME"))
                {
                    return (string)dictionary["EOS_DETECT_CAMERA_PORT_NAME"];
                }
                return "";
            }
        }

        /// <summary>
        /// モデルID取得
        /// </summary>
        public uint ModelID
        {
            get
            {
                if (dictionary.ContainsKey("EOS_DETECT_CAMERA_MODEL_ID"))
                {
                    // The unboxing cast needs the stored object to be exactly a UInt32; a missing
                    // key yields 0.
                    return (UInt32)dictionary["EOS_DETECT_CAMERA_MODEL_ID"];
                }
                return UInt32.MinValue;
            }
        }

        /// <summary>
        /// 会社名
        /// </summary>
        public string SubName = "";
    }
}
