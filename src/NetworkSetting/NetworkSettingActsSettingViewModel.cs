// SKELETON: to be implemented
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace CalsaRia.NetworkSetting
{
    class NetworkSettingActsSettingViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public ObservableCollection<ActsBox> PrimaryItems { get; } = new ObservableCollection<ActsBox>();
        public ObservableCollection<ActsBox> SecondaryItems { get; } = new ObservableCollection<ActsBox>();
        public ActsBox PrimarySelectedItem { get; set; }
        public ActsBox SecondarySelectedItem { get; set; }
        public string PrimaryItemsCountLabel { get { return "(" + PrimaryItems.Count + ")"; } }
        public bool IsDataEmptyCheck() { return true; }
        public void ReleaseSecondary() { }
        public void EditNewActsData() { }
        public bool RememberPrimaryIndex() { return false; }
        public bool RememberSecondaryIndex() { return false; }
        public void DeletePrimaryItem(ActsBox item) { }
        public void DeleteSecondaryItem(ActsBox item) { }
        public void ReroadItemList() { }
        public bool IsShowValidateSecondaryButton() { return false; }
        public void Save() { }
    }
}
