namespace CalsaRia.BrowserRemoteSetting
{
    /// <summary>
    /// ブラウザリモート設定のバインドクラス。ブラウザリモートのモードコンテナには項目がない
    /// （ActsModeContainer "BROWSER_REMOTE"）ため、モードとコンテナは ACTS 編集画面が書き込む
    /// </summary>
    class BrowserRemoteSettingViewModel
    {
        public void Save()
        {
            // 保存する項目はない
        }
    }
}
