/*
 * Marks a box of type PRST bound to the NETWORK_PSWE_TRANSMISSION container; it adds no properties
 * and relies on the base class for data.
 */
using System;
using static DotnetEdsNIFParse.NIFParseWrap;

namespace CalsaRia
{
    [Serializable]
    public class PrstBox : AbsBox
    {
        protected override string boxType
        {
            get { return "PRST"; }
        }


        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public PrstBox()
        {
            // 親クラスに対応するタグ値を設定
            this.containerId = ContainerID.NETWORK_PSWE_TRANSMISSION;
        }
    }
}
