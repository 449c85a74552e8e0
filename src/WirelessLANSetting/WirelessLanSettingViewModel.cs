// SKELETON: to be implemented
using System.ComponentModel;

namespace CalsaRia.WirelessLANSetting
{
    class WirelessLanSettingViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public NwstBox EditingItem { get; } = new NwstBox();
        public string InputSSIDText { get; set; }
        public NetworkEncryption SelectedWirelessEncryptionChoice { get; set; }
        public void OnCancel() { }
        public bool CheckData() { return false; }
        public void OnSave() { }
        public void ResetInputPassword() { }
        public void SetEncryption() { }
        public void CheckAndSetSSID() { }
        public void CheckAndSetPass() { }
    }
}
