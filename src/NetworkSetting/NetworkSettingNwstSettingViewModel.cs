// SKELETON: to be implemented
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace CalsaRia.NetworkSetting
{
    class NetworkSettingNwstSettingViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public ObservableCollection<NwstBox> PrimaryItems { get; } = new ObservableCollection<NwstBox>();
        public ObservableCollection<NwstBox> SecondaryItems { get; } = new ObservableCollection<NwstBox>();
        public NwstBox PrimarySelectedItem { get; set; }
        public NwstBox SecondarySelectedItem { get; set; }
        public string PrimaryItemsCountLabel { get { return "(" + PrimaryItems.Count + ")"; } }
        public bool IsDataEmptyCheck() { return true; }
        public void ReleaseSecondary() { }
        public void EditNewNwstData() { }
        public bool SelectPrimaryIndex() { return false; }
        public bool SelectSecondaryIndex() { return false; }
        public void DeleteItem(NwstBox item) { }
        public void ReloadItemList() { }
        public bool IsShowValidateSecondaryButton() { return false; }
        public void Save() { }
        public void UpdatePrimaryItems() { }
    }
}
