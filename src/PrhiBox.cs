/*
 * Marks a box of type PRHI bound to the NETWORK_PSWE_REMOVED_DEVICEID container; it adds no
 * properties and relies on the base class for data.
 */
using System;
using static DotnetEdsNIFParse.NIFParseWrap;

namespace CalsaRia
{
    [Serializable]
    public class PrhiBox : AbsBox
    {
        protected override string boxType
        {
            get { return "PRHI"; }
        }


        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public PrhiBox()
        {
            // 親クラスに対応するタグ値を設定
            this.containerId = ContainerID.NETWORK_PSWE_REMOVED_DEVICEID;
        }
    }
}
