/*
 * Edits one ACTS entry on a copy of the store's selected item. The name is typed into
 * InputActsSettingName, and the communication mode picks which mode container and input view are
 * shown. Containers and views are created the first time a mode is selected and then cached, so
 * each mode keeps its edits while the page lives. CheckData validates only the name. Save copies
 * the name, the mode and that mode's container into the copy, lets the shown view write its
 * inputs, and hands the copy to the store; Cancel only tells the store to cancel.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using CalsaRia.BrowserRemoteSetting;
using CalsaRia.FTPSetting;
using static DotnetEdsNIFParse.NIFParseWrap;

namespace CalsaRia.ActsEdit
{
    /// <summary>
    /// ACTS（機能設定）編集画面のバインドクラス
    /// </summary>
    class ActsEditViewModel : INotifyPropertyChanged
    {
        #region INotifyPropertyChangedメンバ
        public event PropertyChangedEventHandler PropertyChanged;

        protected void NotifyPropertyChanged(string inName)
        {
            PropertyChangedEventArgs e = new PropertyChangedEventArgs(inName);
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
        #endregion

        /// <summary>
        /// Shared store from the DataManager singleton: the constructor copies its SelectedData,
        /// and Save and Cancel report back to it.
        /// </summary>
        private IDataStore<ActsBox> actsBoxDataStore = DataManager.Instance.ActsBoxDataStore;

        /// <summary>
        /// 編集中のデータ：選択中のデータ（新規作成も一覧にある）のコピー（同じ Id）。
        /// 保存で一覧のデータと置き換え、キャンセル時に一覧は変わらない（新規作成は取り消される）
        /// </summary>
        private ActsBox editingItem;

        /// <summary>
        /// モードごとのコンテナと入力画面。モードを切り替えて戻っても入力は残る
        /// </summary>
        private Dictionary<NETWORK_COMMUNICATION_MODE_N, ActsModeContainer> modeContainers = new Dictionary<NETWORK_COMMUNICATION_MODE_N, ActsModeContainer>();
        private Dictionary<NETWORK_COMMUNICATION_MODE_N, View> modeViews = new Dictionary<NETWORK_COMMUNICATION_MODE_N, View>();

        private string _inputActsSettingName;
        private string _actsSettingNameErrMsg = "";
        private NetworkCommunication _selectedMode;

        public ActsEditViewModel()
        {
            editingItem = new ActsBox(actsBoxDataStore.SelectedData);

            _inputActsSettingName = editingItem.Anme ?? "";
            // Seeding the dictionary with the item's own container means the SelectedMode
            // assignment below reuses it instead of building a default container, so the stored
            // settings appear in the view.
            modeContainers[editingItem.Mode] = editingItem.CurrentActsModeContainer;
            // If the stored mode is neither FTP nor browser remote, FirstOrDefault yields null,
            // the setter returns early, and SelectedMode and SubView stay null.
            SelectedMode = CommunicationMode.FirstOrDefault(item => item.Value == editingItem.Mode);
        }

        #region プロパティ
        public string InputActsSettingName
        {
            get { return _inputActsSettingName; }
            set
            {
                _inputActsSettingName = value;
                NotifyPropertyChanged(nameof(InputActsSettingName));
            }
        }

        public string ActsSettingNameErrMsg
        {
            get { return _actsSettingNameErrMsg; }
            set
            {
                _actsSettingNameErrMsg = value;
                NotifyPropertyChanged(nameof(ActsSettingNameErrMsg));
            }
        }

        /// <summary>
        /// 選べるモードは入力画面のある FTP とブラウザリモートのみ（EU・スマートフォンのコンテナの項目はカメラが登録する機器情報）
        /// </summary>
        public List<NetworkCommunication> CommunicationMode { get; } = new List<NetworkCommunication>
        {
            new NetworkCommunication(NETWORK_COMMUNICATION_MODE_N.COM_MODE_FTS),
            new NetworkCommunication(NETWORK_COMMUNICATION_MODE_N.BROWSER_REMOTE),
        };

        public NetworkCommunication SelectedMode
        {
            get { return _selectedMode; }
            set
            {
                // A null value and a reselection of the current mode are ignored, so neither
                // raises change notifications.
                if (value == null || value == _selectedMode)
                {
                    return;
                }
                _selectedMode = value;

                // モードに合ったコンテナと入力画面を用意する
                if (!modeViews.ContainsKey(value.Value))
                {
                    // A container may already exist from the constructor seed; only a missing one
                    // is created fresh for the mode.
                    if (!modeContainers.ContainsKey(value.Value))
                    {
                        modeContainers[value.Value] = new ActsModeContainer(value.Value);
                    }
                    if (value.Value == NETWORK_COMMUNICATION_MODE_N.BROWSER_REMOTE)
                    {
                        // The browser remote view gets no binding context here; Save reaches it
                        // through the view's own OnSave.
                        modeViews[value.Value] = new BrowserRemoteSettingMainView();
                    }
                    else
                    {
                        // The FTP view model edits the container held in modeContainers, which is
                        // the one Save later assigns to the item.
                        modeViews[value.Value] = new FTPSettingMainView { BindingContext = new FtpSettingViewModel(modeContainers[value.Value]) };
                    }
                }
                NotifyPropertyChanged(nameof(SelectedMode));
                // SubView is derived from the selection, so its notification is raised by hand
                // after SelectedMode's.
                NotifyPropertyChanged(nameof(SubView));
            }
        }

        /// <summary>
        /// 選択中のモードの入力画面
        /// </summary>
        public View SubView
        {
            // A non-null selection always has a cached view, because the setter creates the view
            // in the same call that stores the selection.
            get { return _selectedMode == null ? null : modeViews[_selectedMode.Value]; }
        }
        #endregion

        /// <summary>
        /// 編集を破棄する（新規作成の選択を取り消す）
        /// </summary>
        public void Cancel()
        {
            actsBoxDataStore.Cancel();
        }

        public bool CheckData()
        {
            CheckAndSetActsName();
            // Valid only when the name check left no message; the FTP field checks are not run
            // here.
            return ActsSettingNameErrMsg == "";
        }

        /// <summary>
        /// 名前・モード・モードのコンテナを書き戻し、入力画面の内容を保存して一覧に保存する
        /// </summary>
        public void Save()
        {
            // Assumes a mode is selected; the name is stored as typed, empty included.
            editingItem.Anme = InputActsSettingName;
            editingItem.Mode = SelectedMode.Value;
            editingItem.CurrentActsModeContainer = modeContainers[SelectedMode.Value];

            // Every view other than browser remote is an FTP view whose binding context was set to
            // an FtpSettingViewModel when it was created, so the cast holds.
            if (SubView is BrowserRemoteSettingMainView browserRemoteView)
            {
                browserRemoteView.OnSave();
            }
            else
            {
                ((FtpSettingViewModel)SubView.BindingContext).Save();
            }

            // The store receives the edited copy last, after the view has written its inputs into
            // the container.
            actsBoxDataStore.Save(editingItem);
        }

        /// <summary>
        /// 名前は半角文字のみ（空は名前なしとして表示される）
        /// </summary>
        public void CheckAndSetActsName()
        {
            // A null name is checked as empty; a failing check stores the common invalid-input
            // message, which makes CheckData return false.
            ActsSettingNameErrMsg = NetworkCommonUtil.IsOneByteChar(InputActsSettingName ?? "") ? "" : Properties.Resources.COMMON_Msg_Invalid_Input;
        }
    }
}
