/*
 * Exposes the connected camera's MAC address for display. getMacAddress reads the address when
 * called, stores it, raises the change notification and returns it.
 */
using System;
using System.ComponentModel;

using com.canon.eos;

namespace CalsaRia.CameraMacAddress
{
    /// <summary>
    /// カメラの MAC アドレス表示画面用　バインドクラス
    /// </summary>
    public class CameraMacAddressViewModel : INotifyPropertyChanged
    {
        #region INotifyPropertyChangedメンバ
        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(String inName)
        {
            PropertyChangedEventArgs e = new PropertyChangedEventArgs(inName);
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
        #endregion

        /// <summary>
        /// Starts empty, so the page shows nothing until getMacAddress has run.
        /// </summary>
        private string _MacAddress = "";

        /// <summary>
        /// 表示する MAC アドレス
        /// </summary>
        public string MacAddress
        {
            get { return _MacAddress; }
        }

        /// <summary>
        /// 接続中のカメラから MAC アドレスを読む（requestMacAddress 成功後に呼ぶ）
        /// </summary>
        public string getMacAddress()
        {
            EOSCamera camera = EOSCore.getInstance().getConnectedCamera();
            // With no camera connected, the address becomes empty instead of keeping an old value.
            _MacAddress = camera != null ? camera.getMacAddress() : "";
            NotifyPropertyChanged("MacAddress");
            return _MacAddress;
        }
    }
}
