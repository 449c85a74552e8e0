/*
 * Holds five values for a box of type SIMG under NETWORK_SHOWIMAGE_SETTING: the enums Swim and
 * Rtng and the numbers Days, Hsim and Heim, all kept as unsigned integers in the base store. The
 * numbers are exposed as strings, parsed on write and rendered in decimal on read. The screen tag
 * and data strings are built from empty lists, and IsMatchBox compares all five values.
 */
using System;
using System.Collections.Generic;
using System.Text;
using static DotnetEdsNIFParse.NIFParseWrap;

namespace CalsaRia
{
    [Serializable]
    public class SimgBox : AbsBox
    {
        protected override string boxType
        {
            get { return "SIMG"; }
        }


        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public SimgBox()
        {
            // 親クラスに対応するタグ値を設定
            this.containerId = ContainerID.NETWORK_SHOWIMAGE_SETTING;

            // The defaults are off, no rating and zero for each number; the numbers pass through
            // their parsing setters like any caller input.
            this.Swim = NETWORK_SHOWIMAGE_N.NETWORK_SHOWIMAGE_OFF;
            this.Days = "0";
            this.Rtng = NETWORK_SHOWIMAGE_RATING_N.NETWORK_SHOWIMAGE_RATING_NONE;
            this.Hsim = "0";
            this.Heim = "0";
        }

		/// <summary>
		/// コピーコンストラクタ
		/// </summary>
		public SimgBox(SimgBox source)
		{
			// 親クラスに対応するタグ値を設定
			this.containerId = ContainerID.NETWORK_SHOWIMAGE_SETTING;

			// The numeric values round-trip as decimal text through the source's getters and this
			// box's setters.
			this.Swim = source.Swim;
			this.Days = source.Days;
			this.Rtng = source.Rtng;
			this.Hsim = source.Hsim;
			this.Heim = source.Heim;
		}

		#region Property

		public NETWORK_SHOWIMAGE_N Swim
        {
            get { return (NETWORK_SHOWIMAGE_N)GetUInt32Data(ContainerID.NETWORK_SHOWIMAGE); }
            set { SetNewData(ContainerID.NETWORK_SHOWIMAGE, (UInt32)value); }
        }

        public string Days
        {
            get { return GetUInt32Data(ContainerID.NETWORK_SHOWIMAGE_RECINDAYS).ToString(); }
            set { 
                // A value that UInt32.Parse rejects is logged and replaced by 0. "abc" throws
                // FormatException, "-1" or "4294967296" throws OverflowException and null throws
                // ArgumentNullException, and each of these stores 0, while "7" stores 7.
                try {
                    SetNewData(ContainerID.NETWORK_SHOWIMAGE_RECINDAYS, UInt32.Parse(value)); }
                catch (Exception ex) {
                    Console.WriteLine("Error: exception \n" + ex.Message);
                    SetNewData(ContainerID.NETWORK_SHOWIMAGE_RECINDAYS, 0u); }
            }
        }

        public NETWORK_SHOWIMAGE_RATING_N Rtng
        {
            get { return (NETWORK_SHOWIMAGE_RATING_N)GetUInt32Data(ContainerID.NETWORK_SHOWIMAGE_RATING); }
            set { SetNewData(ContainerID.NETWORK_SHOWIMAGE_RATING, (UInt32)value); }
        }

        public string Hsim
        {
            get { return GetUInt32Data(ContainerID.NETWORK_SHOWIMAGE_HORVIMAGE).ToString(); }
            set {
                // Follows the same parse-or-zero rule as Days, so "12" stores 12 and "x" stores 0.
                try {
                    SetNewData(ContainerID.NETWORK_SHOWIMAGE_HORVIMAGE, UInt32.Parse(value)); }
                catch (Exception ex) {
                    Console.WriteLine("Error: exception \n" + ex.Message);
                    SetNewData(ContainerID.NETWORK_SHOWIMAGE_HORVIMAGE, 0u); }
            }
        }

        public string Heim
        {
            get { return GetUInt32Data(ContainerID.NETWORK_SHOWIMAGE_HORVIMGMOV).ToString(); }
            set {
                // Follows the same parse-or-zero rule. Unlike the FTP port setters, a failed parse
                // overwrites the old value with 0 instead of leaving it.
                try {
                    SetNewData(ContainerID.NETWORK_SHOWIMAGE_HORVIMGMOV, UInt32.Parse(value)); }
                catch (Exception ex) {
                    Console.WriteLine("Error: exception \n" + ex.Message);
                    SetNewData(ContainerID.NETWORK_SHOWIMAGE_HORVIMGMOV, 0u); }
            }
        }
        #endregion

        /// <summary>
        /// 画面イメージ用フォーマットを返す
        /// </summary>
        public string DescriptionTag
        {
            get
            {
                StringBuilder SB = new StringBuilder();
                // No tags are added, so the helper receives an empty list and none of these
                // settings appear on screen.
                List<string> TagList = new List<string>();

                SB.Append(CommonDescriptionUtil.ConvertTagString(TagList, 1));

                return SB.ToString();
            }
        }

        /// <summary>
        /// 画面イメージ用フォーマットを返す
        /// </summary>
        public string DescriptionData
        {
            get
            {
                StringBuilder SB = new StringBuilder();
                // This list is also empty, matching the empty tag list.
                List<string> DataList = new List<string>();

                SB.Append(CommonDescriptionUtil.ConvertDataString(DataList));

                return SB.ToString();
            }
        }

        /// <summary>
        /// The numbers are compared as decimal strings, which gives the same result as comparing
        /// the stored numbers because each string comes from a uint's ToString.
        /// </summary>
        public static bool IsMatchBox(SimgBox box1, SimgBox box2)
        {
            // NETWORK_SHOWIMAGE
            if (box1.Swim != box2.Swim)
                return false;
            // NETWORK_SHOWIMAGE_RECINDAYS
            if (box1.Days != box2.Days)
                return false;
            // NETWORK_SHOWIMAGE_RATING
            if (box1.Rtng != box2.Rtng)
                return false;
            // NETWORK_SHOWIMAGE_HORVIMAGE
            if (box1.Hsim != box2.Hsim)
                return false;
            // NETWORK_SHOWIMAGE_HORVIMGMOV
            if (box1.Heim != box2.Heim)
                return false;

            return true;
        }

    }
}
