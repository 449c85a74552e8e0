/*
 * Marks a box of type ISST bound to the NETWORK_SETTING_AFTER_TRANS container; it adds no
 * properties and relies on the base class for data.
 */
using System;
using static DotnetEdsNIFParse.NIFParseWrap;

namespace CalsaRia
{
    [Serializable]
    public class IsstBox : AbsBox
    {
        protected override string boxType
        {
            get { return "ISST"; }
        }


        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public IsstBox()
        {
            // 親クラスに対応するタグ値を設定
            this.containerId = ContainerID.NETWORK_SETTING_AFTER_TRANS;
        }
    }
}
