/*
 * One row of the camera's setting set list: the set's validity, its name, the primary and optional
 * secondary mode strings, and its position. Name_ForDisp joins these into one display line.
 */
namespace CalsaRia
{
    /// <summary>
    /// カメラの通信設定セット一覧の 1 行（TopCameraViewModel.GetBelrenoDataList が作る）
    /// </summary>
    public class BelrenoCameraData
    {
        public bool isValid { get; set; }
        public string Name { get; set; }
        public string ActMode1 { get; set; }
        public string NetMode1 { get; set; }
        public string ActMode2 { get; set; }
        public string NetMode2 { get; set; }
        public bool HasSecondary { get; set; }

        /// <summary>
        /// セット番号（1 始まり、一覧の並び順）
        /// </summary>
        public int SetNumber { get; set; }

        /// <summary>
        /// 表示用："Set 1: 名前 [通信モード] [I/F] (セカンダリ有) [通信モード] [I/F]"
        /// </summary>
        public string Name_ForDisp
        {
            get
            {
                // Example: SetNumber 2, Name "A", ActMode1 "FTP" and an empty NetMode1 give the
                // index label followed by " 2: A [FTP]"; the empty mode adds nothing.
                string str = Properties.Resources.CameraBelrenoDatas_Msg_Index + " " + SetNumber + ": " + Name + ModeStr(ActMode1) + ModeStr(NetMode1);
                if (HasSecondary)
                {
                    str += " " + Properties.Resources.CameraBelrenoDatas_Label_HasSecondary + ModeStr(ActMode2) + ModeStr(NetMode2);
                }
                return str;
            }
        }

        /// <summary>
        /// A null or empty mode produces no bracket, so a missing part leaves no stray "[]".
        /// </summary>
        private static string ModeStr(string mode)
        {
            return string.IsNullOrEmpty(mode) ? "" : " [" + mode + "]";
        }
    }
}
