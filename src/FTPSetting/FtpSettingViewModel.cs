// SKELETON: to be implemented
using System.ComponentModel;

namespace CalsaRia.FTPSetting
{
    class FtpSettingViewModel : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;
        public bool CheckData() { return false; }
    }
}
