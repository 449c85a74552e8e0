/*
 * Marks a box of type ISIF bound to the NETWORK_ITEM_SYNC container; it adds no properties, so all
 * data handling stays in the base class.
 */
using System;
using static DotnetEdsNIFParse.NIFParseWrap;

namespace CalsaRia
{
    [Serializable]
    public class IsifBox : AbsBox
    {
        protected override string boxType
        {
            get { return "ISIF"; }
        }


        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public IsifBox()
        {
            // 親クラスに対応するタグ値を設定
            this.containerId = ContainerID.NETWORK_ITEM_SYNC;
        }
    }
}
