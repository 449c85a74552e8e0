/*
 * Marks a box of type PAHI bound to the NETWORK_ALTERNATIVE_DEVICEID container; it adds no
 * properties and relies on the base class for data.
 */
using System;
using static DotnetEdsNIFParse.NIFParseWrap;

namespace CalsaRia
{
    [Serializable]
    public class PahiBox : AbsBox
    {
        protected override string boxType
        {
            get { return "PAHI"; }
        }


        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public PahiBox()
        {
            // 親クラスに対応するタグ値を設定
            this.containerId = ContainerID.NETWORK_ALTERNATIVE_DEVICEID;
        }
    }
}
