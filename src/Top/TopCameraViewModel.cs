/*
 * Keeps the Top page's list of detected cameras and its selected camera in step with EOSCore,
 * connects to the selected camera and reads the connected camera's wireless setting sets. The
 * constructor registers HandleEvent with EOSCore and loads the current detection list. Detection
 * events then run updateDetectCameraList, which rebuilds the bound list from supported USB cameras
 * and picks a selection through SelectedCameraItem. That setter fires PropertyChanged and
 * UpdateCameraBtnStateEvent. ConnectCamera stores the connected camera in targetConnectedCamera,
 * which HandleCameraDisconnected checks before returning to the Top page. ReadBelrenoDataList and
 * GetCurrentSelectSetNumber query whichever camera EOSCore reports as connected, and give null or
 * -1 when there is none.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Xamarin.Forms;

using com.canon.eos;
using com.canon.eos.EDSDK;
using DotnetEdsNIFParse;

namespace CalsaRia.Top
{
	/// <summary>
	/// Top 画面カメラ情報コントロール用　バインドクラス
	/// </summary>
	class TopCameraViewModel : INotifyPropertyChanged
	{
		/// <summary>
		/// Set only by the ConnectCamera callback on success; HandleCameraDisconnected compares it
		/// by reference with the camera carried by a disconnect event.
		/// </summary>
		private EOSCamera targetConnectedCamera;
		#region INotifyPropertyChangedメンバ
		public event PropertyChangedEventHandler PropertyChanged;
		protected void NotifyPropertyChanged (String inName)
		{
			PropertyChangedEventArgs e = new PropertyChangedEventArgs (inName);
			if (PropertyChanged != null)
				PropertyChanged (this, e);
		}
		#endregion
		
		#region プロパティ
		/// <summary>
		/// 現在選択中のカメラ
		/// </summary>
		private DetectCamera _SelectedCamera;

		/// <summary>
		/// カメラボタンの状態更新を通知するハンドラー
		/// </summary>
		public delegate void UpdateCameraButtonHandler();
		/// <summary>
		/// Public delegate field that updateCameraButtonState invokes when it is set; assigning it
		/// with = replaces any handler stored earlier.
		/// </summary>
		public UpdateCameraButtonHandler UpdateCameraBtnStateEvent;

		/// <summary>
		/// 検出されたカメラリストのバインドクラス
		/// </summary>
		private List<DetectCamera> _DetectedCameraList = new List<DetectCamera>();

		#endregion

		public TopCameraViewModel ()
		{
			// Registration and the first list load happen only if EOSCore is already initialized;
			// otherwise this view model stays empty and receives no camera events.
			Initialize ();
		}

		/// <summary>
		/// カメラに対して接続を実施する
		/// </summary>
		public bool ConnectCamera ()
		{
			bool isConnected = false;
			if (_SelectedCamera != null) {
				// The address is the port name prefixed with "USBID:". The callback writes
				// targetConnectedCamera and the captured isConnected only when ErrorID is 0.
				EOSCore.getInstance ().connectCamera ("USBID:" + _SelectedCamera.PortName, true, delegate (EOSError err, EOSCamera connectedCamera) {
					if (err.ErrorID == 0) {
						targetConnectedCamera = connectedCamera;
						isConnected = true;
					}
				});

				// The UI lock goes to whatever camera EOSCore reports as connected, whether or not
				// the callback above reported success.
				EOSCamera camera = EOSCore.getInstance ().getConnectedCamera ();
				if (camera != null)
				{
					camera.UILock(true);
				}
			}
			// isConnected is a captured local, so the result is true only if the success callback
			// has already run before this line.
			return isConnected;
		}

		#region プロパティ
		/// <summary>
		/// 選択中のカメラを取得・設定する。
		/// </summary>
		public DetectCamera SelectedCameraItem
		{
			get { return _SelectedCamera; }
			set
			{
				_SelectedCamera = value;
				NotifyPropertyChanged ("SelectedCameraItem");
				// Every assignment, even of the same camera, raises the change notification and
				// then the button-state delegate.
				updateCameraButtonState ();
			}
		}

		/// <summary>
		/// カメラが選択されているか否かを取得する。
		/// </summary>
		public bool IsSelectCameraItem
		{
			get
			{
				// A camera whose Name is the empty string counts as not selected, the same as
				// null.
				return (_SelectedCamera != null) && (_SelectedCamera.Name != "");
			}
		}

		/// <summary>
		/// カメラの書込み可否
		/// </summary>
		public bool IsWritableCameraItem
		{
			get
			{
				// Checked first so the model-ID branch below reads SelectedData only when a
				// setting is selected (restored data is listed without a selection).
				if (DataManager.Instance.SettingDataStore.IsDataEmpty || DataManager.Instance.SettingDataStore.SelectedData == null)
				{
					return false;
				}
				else if (!IsSelectCameraItem)
				{
					return false;
				}
				else if (_SelectedCamera != null && _SelectedCamera.ModelID == 0x80000421 &&
					DataManager.Instance.SettingDataStore.SelectedData.NifData.Data.Nset.Smtd == NIFParseWrap.NETWORK_AVAILABLE_TRANS_METHOD_N.NETWORK_AVAILABLE_TRANS_METHOD_LAN)
				{
					// Writing is refused for the one model ID tested above, and only when the
					// selected setting's transfer method is LAN.
					return false;
				}
				else
				{
					return true;
				}
			}
		}

		public void updateCameraButtonState()
		{
			if (UpdateCameraBtnStateEvent != null)
			{
				UpdateCameraBtnStateEvent ();
			}
		}
		#endregion


		#region カメラの情報取得
		/// <summary>
		/// 接続カメラの無線設定データリストを取得
		/// </summary>
		/// <returns>nullなら取得失敗</returns>
		public List<BelrenoCameraData> GetBelrenoDataList()
		{
			return ReadBelrenoDataList();
		}

		/// <summary>
		/// 接続カメラの無線設定データリストを取得（カメラのセット画面も使う）
		/// </summary>
		internal static List<BelrenoCameraData> ReadBelrenoDataList()
		{
			// Stays null when EOSCore has no connected camera, which callers read as a failed
			// read; otherwise one entry is built for every network set the camera reports, valid
			// or not.
			List<BelrenoCameraData> cameraDataList = null;
			EOSCamera camera = EOSCore.getInstance().getConnectedCamera();
			if (camera != null)
			{
				EdsNetworkSetInfoArray networkSetInfoArray = (EdsNetworkSetInfoArray)(camera.getBelrenoNetworkSetInfo().Data);
				EdsNetActInfoArray networkActInfoArray = (EdsNetActInfoArray)(camera.getBelrenoActInfo().Data);
				EdsNetActInfoArray networkNetInfoArray = (EdsNetActInfoArray)(camera.getBelrenoNetInfo().Data);

				cameraDataList = new List<BelrenoCameraData>();
				foreach (EdsNetworkSetInfo set in networkSetInfoArray.arrayNetworkSetInfo)
				{
					BelrenoCameraData cameraData = new BelrenoCameraData();
					// Any nonzero isValid from the camera marks the set as valid.
					cameraData.isValid = set.isValid != 0;
					if (cameraData.isValid)
					{
						cameraData.Name = set.setName;
						cameraData.ActMode1 = getActInfoStr(set.actInfoNum1, networkActInfoArray);
						cameraData.NetMode1 = getNetInfoStr(set.netInfoNum1, networkNetInfoArray);
						cameraData.ActMode2 = getActInfoStr(set.actInfoNum2, networkActInfoArray);
						cameraData.NetMode2 = getNetInfoStr(set.netInfoNum2, networkNetInfoArray);
					}
					else
					{
						// An unused set shows the resource label as its name; ActMode2 and
						// NetMode2 are not assigned on this path.
						cameraData.Name = Properties.Resources.CameraBelrenoDatas_Label_SettingNone;
						cameraData.ActMode1 = "";
						cameraData.NetMode1 = "";
					}
					// HasSecondary comes from the raw set numbers, so an invalid set can still be
					// flagged. Both interface numbers or both communication numbers must be
					// nonzero: netInfoNum1=1 with netInfoNum2=2 sets it, while 1 with 0 does not.
					if ((set.netInfoNum1 != 0x00000000 && set.netInfoNum2 != 0x00000000) ||
						(set.actInfoNum1 != 0x00000000 && set.actInfoNum2 != 0x00000000))
					{
						cameraData.HasSecondary = true;
					}

					cameraDataList.Add(cameraData);
				}
			}
			return cameraDataList;
		}
		
		/// <summary>
		/// 通信モードの設定情報を取得
		/// </summary>
		/// <param name="actInfoNum">通信設定全体アドレス</param>
		/// <param name="networkActInfoArray">通信設定情報配列</param>
		/// <returns>文字列表現の通信設定情報</returns>
		private static string getActInfoStr(uint actInfoNum, EdsNetActInfoArray networkActInfoArray)
		{
			string str = "";
			// actInfoNum is 1-based. A value of 0 means no setting, and a value up to
			// dataSetMaxNum maps to index actInfoNum-1, so 3 reads arrayNetActInfo[2]. Anything
			// larger yields the empty string.
			if (actInfoNum > 0 && actInfoNum <= networkActInfoArray.dataSetMaxNum)
			{
				str = NetworkCommunication.ModeString((NIFParseWrap.NETWORK_COMMUNICATION_MODE_N)(int)(networkActInfoArray.arrayNetActInfo[(int)actInfoNum - 1].mode));
			}
			return str;
		}

		/// <summary>
		/// I/Fの設定情報を取得
		/// </summary>
		/// <param name="netInfoNum">I/F設定番号</param>
		/// <param name="networkNetInfoArray">I/F設定情報配列</param>
		/// <returns>文字列表現のI/F設定情報</returns>
		private static string getNetInfoStr(uint netInfoNum, EdsNetActInfoArray networkNetInfoArray)
		{
			string str = "";
			if (netInfoNum > 0 && netInfoNum <= networkNetInfoArray.dataSetMaxNum)
			{
				// Same 1-based lookup as getActInfoStr, but the mode is read as a transfer-method
				// value and converted by NetworkInterface.NetworkIFString.
				str = NetworkInterface.NetworkIFString((NIFParseWrap.NETWORK_AVAILABLE_TRANS_METHOD_N)(int)(networkNetInfoArray.arrayNetActInfo[(int)netInfoNum - 1].mode));
			}
			return str;
		}

		/// <summary>
		/// カメラの現在の通信セット番号取得
		/// </summary>
		/// <returns>通信セット番号（取得失敗時は-1）</returns>
		public int GetCurrentSelectSetNumber()
		{
			int currentSetNumber = -1;
			EOSCamera camera = EOSCore.getInstance().getConnectedCamera();
			if (camera != null)
			{
				EdsNetworkSetInfoArray networkSetInfoArray = (EdsNetworkSetInfoArray)(camera.getBelrenoNetworkSetInfo().Data);
				// currentNum is the camera's value cast straight to int; only a missing camera
				// produces -1.
				currentSetNumber = (int)(networkSetInfoArray.currentNum);
			}
			return currentSetNumber;
		}
		#endregion


		/// <summary>
		/// 初期化処理
		/// </summary>
		private void Initialize ()
		{	
			if (EOSCore.getInstance ().isInitialized ()) {
				EOSCore.setOption (0x10008929, null);
				// HandleEvent receives OBJECT_EVENT notifications, and updateDetectCamera then
				// lists cameras that were detected before this registration.
				EOSCore.getInstance ().addEventListener (EOSEvent.EventType.OBJECT_EVENT, HandleEvent);
				updateDetectCamera ();
			}
		}
		
		/// <summary>
		/// EOSCoreからコールされるイベント
		/// </summary>
		/// <param name="inEventType">イベントタイプ</param>
		/// <param name="inObject">イベント送り主</param>
		/// <param name="inEvent">イベント</param>
		private void HandleEvent (EOSEvent.EventType inEventType, System.Object inObject, EOSEvent inEvent)
		{
			// Only detect, connect and disconnect IDs are handled, and any other event ID is
			// ignored. The EventArg cast is chosen by ID, so each ID must carry the matching
			// argument type.
			switch (inEvent.getEventID ()) {
			case EOSEvent.EventID.CAMERADETECT:
				Console.WriteLine ("DetectViewModel.HandleEvent :: EventType = {0} / EventID = {1}", inEventType, inEvent.getEventID ());
				// The detection list in the event is passed on but not used;
				// updateDetectCameraList reads the list from EOSCore again.
				HandleCameraDetected ((List<Dictionary<string,object>>)(inEvent.EventArg));
				break;
			case EOSEvent.EventID.CAMERACONNECT:
				Console.WriteLine ("DetectViewModel.HandleEvent :: EventType = {0} / EventID = {1}", inEventType, inEvent.getEventID ());
				HandleCameraConnected ((EOSCamera)(inEvent.EventArg));
				break;
			case EOSEvent.EventID.CAMERADISCONNECT:
				Console.WriteLine ("DetectViewModel.HandleEvent :: EventType = {0} / EventID = {1}", inEventType, inEvent.getEventID ());
				HandleCameraDisconnected ((EOSCamera)(inEvent.EventArg));
				break;	
			}
		}

		/// <summary>
		/// 接続カメラリストを取得する
		/// </summary>
		/// <returns>接続カメラリスト</returns>
		#region プロパティ
		public List<DetectCamera> DetectedCameraList
		{
			get
			{
				// Numbering runs only with two or more cameras, and the getter writes SubName on
				// matching entries every time it is read.
				if (_DetectedCameraList.Count >= 2)
				{
					//ナンバリング作成
					for (int i = _DetectedCameraList.Count - 1; i >= 0; i--)
					{
						int cnt = 1;
						// For each entry, every earlier entry with an equal display name gets a
						// suffix. cnt counts the matches found for this i, so the nearest earlier
						// match gets 1.
						for (int j = i - 1; j >= 0; j--)
						{
							//項目名が同じだったら、ナンバリングする
							if (_DetectedCameraList[i].Name_forDisp.Equals(_DetectedCameraList[j].Name_forDisp))
							{
								//既にサフィックスが付いて表示名が変わっていたら、番号を１だけ上げてサブ名を作る。
								int wave_FirstIndex = _DetectedCameraList[j].Name_forDisp.IndexOf('~');
								int wave_LastIndex  = _DetectedCameraList[j].Name_forDisp.LastIndexOf('~');
								if (wave_FirstIndex != -1 && wave_LastIndex !=-1)
								{
									// The number sits between "~(" and ")~". For "X~(12)~" the
									// tildes are at 1 and 6 and the digits span 3..4, so no is 12
									// and the new SubName is "X~(13)~". A display name with tildes
									// but no digits in this position makes Substring or int.Parse
									// throw.
									int Need_FirstIndex = wave_FirstIndex + 2;	//1文字目の数値の位置
									int Need_LastIndex  = wave_LastIndex  - 2;	//最後の数値の位置
									int no              = int.Parse(_DetectedCameraList[j].Name_forDisp.Substring(Need_FirstIndex, Need_LastIndex - Need_FirstIndex + 1));
									string subName      = _DetectedCameraList[j].Name_forDisp.Substring(0, wave_FirstIndex); 
									subName            += "~(" + (no + 1) + ")~";
									_DetectedCameraList[j].SubName = subName;
								}
								else
								{
									_DetectedCameraList[j].SubName = _DetectedCameraList[j].Name_forDisp + "~(" + cnt + ")~";
									cnt++;
								}
							}
						}
					}
				}
				return _DetectedCameraList;
			}

			set
			{
				_DetectedCameraList = value;
				NotifyPropertyChanged ("DetectedCameraList");
			}
		}
		#endregion

		/// <summary>
		/// カメラ検出時のハンドラー
		/// </summary>
		/// <param name="inDetectList">検出結果</param>
		private void HandleCameraDetected (List<Dictionary<string, object>> inDetectList)
		{
			updateDetectCameraList ();
		}
		
		
		/// <summary>
		/// アップデートメソッド
		/// </summary>
		private void updateDetectCameraList ()
		{
			bool isUpdated = true;
			List<DetectCamera> preCameraList = new List<DetectCamera> ();
			DetectCamera tmpSelectedCamera = null;
			List<DetectCamera> addedCameraList = new List<DetectCamera> ();
			List<DetectCamera> removedCameraList;
			// Each candidate becomes a DetectCamera. Only supported models on USB go into
			// preCameraList, which becomes the bound list, while the matching below runs for every
			// candidate.
			foreach (Dictionary<string, object> detectCandidate in (List<Dictionary<string, object>>)EOSCore.getInstance ().getDetectCameraList()) {
				bool isAlreadyDetected = false;
				DetectCamera newDetectedCamera = new DetectCamera (detectCandidate);
				if (CameraManager.Instance.isSupportCamera (newDetectedCamera.ModelID) &&
					newDetectedCamera.IsUsbConnected)
				{
				    //現在の検出機リストに入れるカメラリスト
					preCameraList.Add (newDetectedCamera);
				}
				//既に検出されているカメラか否かを検証する。
				foreach (DetectCamera cur_detec_camera in this._DetectedCameraList) {
					//既に検出されたカメラだった。
					if (cur_detec_camera.Name == newDetectedCamera.Name) {
						isAlreadyDetected = true;
						// This is a reference comparison: when the old entry matching by Name is
						// the selected object, the selection moves to the fresh DetectCamera built
						// for that name.
						if (cur_detec_camera == _SelectedCamera) {
							tmpSelectedCamera = newDetectedCamera;
						}
						break;
					}
				}
				//既に検知済みのカメラでない場合は、追加する
				if (!isAlreadyDetected) {
					addedCameraList.Add (newDetectedCamera);
				}
			}

			//検出されていないカメラのリストを作成する。
			removedCameraList = new List<DetectCamera> ();
			// Current entries whose Name is not among the newly added candidates are collected for
			// removal.
			foreach (DetectCamera cur_detec_camera in this._DetectedCameraList) {
				bool isExist = false;
				foreach (DetectCamera new_detec_camera in addedCameraList) {
					if (new_detec_camera.Name == cur_detec_camera.Name) {
						isExist = true;
						break;
					}
				}
				if (!isExist) {
					removedCameraList.Add (cur_detec_camera);
				}
			}
			//対象のカメラを分別して除外して行く。
			foreach (DetectCamera added_detec_camera in addedCameraList) {
				_DetectedCameraList.Add (added_detec_camera);
				isUpdated = true;
			}
			foreach (DetectCamera removed_detect_camera in removedCameraList) {
				_DetectedCameraList.Remove (removed_detect_camera);
				isUpdated = true;
			}
			// The bound list is then replaced wholesale by preCameraList through the property
			// setter, which raises the DetectedCameraList notification.
			if (isUpdated) {
				//バインドも更新する
				DetectedCameraList = preCameraList;
				//カメラが選択されていない、もしくは選択中のカメラは存在しない場合
				if ((_SelectedCamera == null || !preCameraList.Exists (c => c.Name == _SelectedCamera.Name)) && preCameraList.Count > 0 )
				{
					// With nothing selected yet, or the selected camera gone, the first supported
					// camera is picked.
					tmpSelectedCamera = preCameraList [0];
				}

				//カメラのデータを表示
				if (tmpSelectedCamera != null) {
					// Setting the selection also raises its notification and the button-state
					// delegate; when no candidate was chosen, the previous selection object is
					// kept.
					SelectedCameraItem = tmpSelectedCamera;
				}
			}   
		}

		//HandleEvent (CAMERA_CONNECT)
		private void HandleCameraConnected (EOSCamera camera)
		{
		}

		/// <summary>
		/// 自分の接続しているカメラが切断された場合に対処する。
		/// </summary>
		/// <param name="camera">切断されたカメラ</param>
		private void HandleCameraDisconnected (EOSCamera camera)
		{
			// Acts only while EOSCore still reports a connected camera and the event's camera is
			// the same object ConnectCamera stored. It then refreshes the list, marks the Top page
			// as next and pops the current page.
			if (EOSCore.getInstance ().getConnectedCamera () != null) {
				if (targetConnectedCamera == camera) {
					updateDetectCameraList ();
					//最初の画面に戻る。
					PageManager.Instance.NextPage = PageManager.PAGE_TYPE.PAGE_TOP;
					Application.Current.MainPage.Navigation.PopAsync ();
				}
			}
		}
		
		#region 外部EOSCoreからEventが返ってこない場合にコールする
		/// <summary>
		/// Connect時のカメラを追加する
		/// </summary>
		/// <param name="camera"></param>
		private void updateConnectedCamera (EOSCamera camera)
		{
			// The camera argument is not used; both helpers refresh from EOSCore's current
			// detection list along the same path as a detect event.
			HandleCameraDetected ((List<Dictionary<string, object>>)EOSCore.getInstance().getDetectCameraList());
		}
		
		private void updateDetectCamera ()
		{
			HandleCameraDetected ((List<Dictionary<string, object>>)EOSCore.getInstance().getDetectCameraList());
		}
		#endregion
	}
}
