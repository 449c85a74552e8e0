// SKELETON: to be implemented
namespace CalsaRia.BrowserRemoteSetting
{
    class BrowserRemoteSettingViewModel
    {
        public void Save() { }
    }
}
