// SKELETON: to be implemented
using System.ComponentModel;

namespace CalsaRia.ActsEdit
{
    class ActsEditViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public NetworkCommunication SelectedMode { get; set; }
        public void Cancel() { }
        public bool CheckData() { return false; }
        public void Save() { }
        public void CheckAndSetActsName() { }
    }
}
