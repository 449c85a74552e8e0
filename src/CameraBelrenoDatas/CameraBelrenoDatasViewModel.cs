/*
 * Holds the set list and selection for the read/write/delete page and runs the chosen action
 * against the connected camera. The constructor and each Execute that sends a command pass the
 * list through SetRows, which numbers the rows 1..n and selects a row by zero-based index. Execute
 * maps the camera's error to an ActionResult. A read decodes the set and makes it the selected
 * setting data, a write sends the selected setting data's binary, and a delete removes the set.
 * Afterwards the list is reread from the camera and the same position is selected again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using com.canon.eos;
using CalsaRia.Top;

namespace CalsaRia.CameraBelrenoDatas
{
    /// <summary>
    /// カメラの通信設定セットの読込み／書込み／削除画面用　バインドクラス
    /// </summary>
    public class CameraBelrenoDatasViewModel : INotifyPropertyChanged
    {
        public enum BelrenoDataActionType { Read, Write, Delete }

        /// <summary>
        /// 実行結果（CameraBelrenoDatas_Msg_* に対応）
        /// </summary>
        public enum ActionResult { Success, CommandFail, CamNotConnect, NotSelect, Unknown }

        /// <summary>
        /// SDK のエラー：カメラが見つからない（切断された）
        /// </summary>
        private const uint ErrorDeviceNotFound = 0x00000080;

        #region INotifyPropertyChangedメンバ
        public event PropertyChangedEventHandler PropertyChanged;
        protected void NotifyPropertyChanged(String inName)
        {
            PropertyChangedEventArgs e = new PropertyChangedEventArgs(inName);
            if (PropertyChanged != null)
                PropertyChanged(this, e);
        }
        #endregion

        private List<BelrenoCameraData> _SetList;
        private BelrenoCameraData _SelectedSet;

        public CameraBelrenoDatasViewModel(int currentSetNumber, List<BelrenoCameraData> sets, BelrenoDataActionType action)
        {
            ActionType = action;
            // currentSetNumber is 1-based: 3 selects the third row, while 0 or any number past the
            // end of the list selects nothing.
            SetRows(sets, currentSetNumber - 1);
        }

        #region プロパティ
        public BelrenoDataActionType ActionType { get; private set; }

        /// <summary>
        /// 実行ボタンの文字列
        /// </summary>
        public string ActionButtonText
        {
            get
            {
                switch (ActionType)
                {
                    case BelrenoDataActionType.Read:
                        return Properties.Resources.CameraBelrenoDatas_Msg_Read;
                    case BelrenoDataActionType.Write:
                        return Properties.Resources.CameraBelrenoDatas_Msg_Write;
                    default:
                        return Properties.Resources.COMMON_Button_Delete;
                }
            }
        }

        /// <summary>
        /// カメラの通信設定セット一覧
        /// </summary>
        public List<BelrenoCameraData> SetList
        {
            get { return _SetList; }
        }

        /// <summary>
        /// 選択中のセット
        /// </summary>
        public BelrenoCameraData SelectedSet
        {
            get { return _SelectedSet; }
            set
            {
                _SelectedSet = value;
                NotifyPropertyChanged("SelectedSet");
            }
        }
        #endregion

        /// <summary>
        /// 実行前に確認が必要か（書込みは有効なセットへの上書き時、削除は常に）
        /// </summary>
        public bool NeedsConfirm()
        {
            if (_SelectedSet == null)
            {
                return false;
            }
            // Delete always asks; write asks only when the target set is marked valid, so writing
            // into an unused slot needs no confirmation; read never asks.
            return ActionType == BelrenoDataActionType.Delete ||
                (ActionType == BelrenoDataActionType.Write && _SelectedSet.isValid);
        }

        /// <summary>
        /// 選択中のセットに対して処理を実行し、一覧をカメラから取り直す
        /// </summary>
        public ActionResult Execute()
        {
            if (_SelectedSet == null)
            {
                return ActionResult.NotSelect;
            }
            EOSCamera camera = EOSCore.getInstance().getConnectedCamera();
            if (camera == null)
            {
                return ActionResult.CamNotConnect;
            }
            // The 1-based SetNumber assigned by SetRows is the set number sent to the camera.
            uint setNumber = (uint)_SelectedSet.SetNumber;
            // Stays Unknown when no branch produced an error object.
            ActionResult result = ActionResult.Unknown;
            EOSError err = null;
            switch (ActionType)
            {
                case BelrenoDataActionType.Read:
                    var setData = camera.getBelrenoNetworkSetData(setNumber);
                    err = setData.Error;
                    if (err.ErrorID == 0)
                    {
                        byte[] bytes = setData.Data;
                        // A decode failure returns CommandFail at once and skips the list refresh.
                        NifBox nifData = NifBox.Decode(bytes);
                        if (nifData == null)
                        {
                            return ActionResult.CommandFail;
                        }
                        // A successful read replaces the setting data selection with the decoded
                        // set plus its raw bytes; a failed read leaves the selection as it was and
                        // falls through to the error mapping.
                        DataManager.Instance.SettingDataStore.Select(new SettingData(nifData, bytes, null));
                    }
                    break;
                case BelrenoDataActionType.Write:
                    // The data written is whatever setting data is currently selected, for example
                    // a set loaded by an earlier Read; without a selection or its binary, no write
                    // is attempted.
                    byte[] binary = DataManager.Instance.SettingDataStore.SelectedData?.Binary;
                    if (binary == null)
                    {
                        return ActionResult.CommandFail;
                    }
                    err = camera.setBelrenoNetworkSetData(setNumber, binary);
                    break;
                case BelrenoDataActionType.Delete:
                    err = camera.deleteBelrenoNetworkSetData(setNumber);
                    break;
            }
            if (err != null)
            {
                // ErrorID 0 means success, the device-not-found code means the camera is gone, and
                // every other code counts as a command failure.
                result = err.ErrorID == 0 ? ActionResult.Success
                    : err.ErrorID == ErrorDeviceNotFound ? ActionResult.CamNotConnect : ActionResult.CommandFail;
            }
            // The refresh also runs after a failed command, so the list shows the camera's current
            // state.
            RefreshSetList();
            return result;
        }

        /// <summary>
        /// カメラの通信設定セット一覧を取り直す（選択位置は維持）
        /// </summary>
        private void RefreshSetList()
        {
            // A null list from the camera becomes an empty one, which clears the selection.
            // Selection goes by position: with set 2 selected, index 1 is selected again, now
            // pointing to the new row object.
            SetRows(TopCameraViewModel.ReadBelrenoDataList() ?? new List<BelrenoCameraData>(), _SelectedSet == null ? -1 : _SelectedSet.SetNumber - 1);
        }

        /// <summary>
        /// 一覧を差し替え、index のセットを選択する（範囲外なら未選択）
        /// </summary>
        private void SetRows(List<BelrenoCameraData> sets, int index)
        {
            for (int i = 0; i < sets.Count; i++)
            {
                // Numbers are rewritten in place on the given rows, replacing whatever SetNumber
                // they carried.
                sets[i].SetNumber = i + 1;
            }
            _SetList = sets;
            NotifyPropertyChanged("SetList");
            // Assigning through the SelectedSet property raises its notification after SetList's.
            SelectedSet = index >= 0 && index < sets.Count ? sets[index] : null;
        }
    }
}
