/*
 * Drives a three-step wizard that builds a new setting: step 1 picks or creates an NWST entry,
 * step 2 an ACTS entry, and step 3 confirms. The setting being built is taken from
 * SettingDataStore.SelectedData at construction. EditNewEntry hands a fresh box to the matching
 * store and remembers its Id. TakeNewEntry, called after the edit screen returns, looks that Id up
 * in the store's list to select the entry and advance. Save copies both selected entries into slot
 * 0 of the setting's NSET, re-encodes it and saves it, while Cancel discards it through the store.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace CalsaRia.NetworkSettingWizard
{
	/// <summary>
	/// 設定ウィザード画面 バインドクラス（Step1:NWST、Step2:ACTS、Step3:完了）
	/// </summary>
	class NetworkSettingWizardViewModel : INotifyPropertyChanged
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
		/// Step numbers run 1 to 3 in order, so Next and Back move by adding or subtracting one,
		/// and StepText shows the number itself.
		/// </summary>
		public const int STEP_NWST = 1;
		public const int STEP_ACTS = 2;
		public const int STEP_FINISH = 3;

		/// <summary>
		/// 作成中の設定（Top 画面が EditNewData で選択した新規データ）
		/// </summary>
		private SettingData setting;

		/// <summary>
		/// 編集画面で新規作成中のエントリの Id
		/// </summary>
		private Guid newEntryId;

		private int step = STEP_NWST;
		private NwstBox nwstSelectedItem;
		private ActsBox actsSelectedItem;

		public NetworkSettingWizardViewModel()
		{
			// Captured once, so a later change of the store's SelectedData does not change which
			// setting Save writes.
			setting = DataManager.Instance.SettingDataStore.SelectedData;
		}

		#region プロパティ
		public int Step
		{
			get { return step; }
			set
			{
				step = value;
				// Every property derived from step is raised here, so a new derived property must
				// be added to this list or the view will not refresh it.
				foreach (string name in new[] { "Step", "TitleText", "StepText", "IsNwstStep", "IsActsStep", "IsEntryStep", "IsFinishStep", "CanBack", "CanSelect" })
				{
					NotifyPropertyChanged(name);
				}
			}
		}

		public string TitleText
		{
			get { return step == STEP_FINISH ? Properties.Resources.Wizard_Label_SettingFinish : Properties.Resources.Wizard_Label_SettingUnderCreating; }
		}

		public string StepText
		{
			get
			{
				// Example: step 2 gives the step label, a space, "2", two spaces and the ACTS
				// label; step 3 gets no suffix.
				string text = Properties.Resources.Wizard_Label_Step + " " + step;
				if (step == STEP_NWST) { text += "  " + Properties.Resources.NetworkSettingNwst_Label_NwstSetting; }
				if (step == STEP_ACTS) { text += "  " + Properties.Resources.NetworkSettingActs_Label_ActsSetting; }
				return text;
			}
		}

		public bool IsNwstStep { get { return step == STEP_NWST; } }
		public bool IsActsStep { get { return step == STEP_ACTS; } }
		public bool IsEntryStep { get { return step != STEP_FINISH; } }
		public bool IsFinishStep { get { return step == STEP_FINISH; } }
		public bool CanBack { get { return step != STEP_NWST; } }

		/// <summary>
		/// 一覧から選択できるか（現在のステップのピッカーで選択済み）
		/// </summary>
		public bool CanSelect
		{
			// True only when the picker of the current step has a selection; on the finish step it
			// is always false.
			get { return (step == STEP_NWST && nwstSelectedItem != null) || (step == STEP_ACTS && actsSelectedItem != null); }
		}

		public ObservableCollection<NwstBox> NwstItems
		{
			get { return DataManager.Instance.NwstBoxDataStore.DataList; }
		}

		public ObservableCollection<ActsBox> ActsItems
		{
			get { return DataManager.Instance.ActsBoxDataStore.DataList; }
		}

		public NwstBox NwstSelectedItem
		{
			get { return nwstSelectedItem; }
			set
			{
				nwstSelectedItem = value;
				NotifyPropertyChanged("NwstSelectedItem");
				NotifyPropertyChanged("CanSelect");
			}
		}

		public ActsBox ActsSelectedItem
		{
			get { return actsSelectedItem; }
			set
			{
				actsSelectedItem = value;
				NotifyPropertyChanged("ActsSelectedItem");
				NotifyPropertyChanged("CanSelect");
			}
		}
		#endregion

		/// <summary>
		/// 現在のステップのエントリを新規作成する（編集画面が SelectedData を編集する）
		/// </summary>
		public void EditNewEntry()
		{
			if (step == STEP_NWST)
			{
				NwstBox box = new NwstBox();
				// The Id is kept before the box goes to the store so that TakeNewEntry can find
				// the saved entry in the list later.
				newEntryId = box.Id;
				DataManager.Instance.NwstBoxDataStore.SelectNewData(box);
			}
			else
			{
				ActsBox box = new ActsBox();
				newEntryId = box.Id;
				DataManager.Instance.ActsBoxDataStore.SelectNewData(box);
			}
		}

		/// <summary>
		/// 編集画面から戻った時：保存されたエントリを選んで次のステップへ、キャンセルならこのステップのまま
		/// </summary>
		public void TakeNewEntry()
		{
			if (step == STEP_NWST)
			{
				// The entry is found only if the edit screen put it into NwstItems; otherwise the
				// wizard stays on step 1.
				NwstBox box = NwstItems.FirstOrDefault(item => item.Id == newEntryId);
				if (box != null)
				{
					NwstSelectedItem = box;
					Step = STEP_ACTS;
				}
			}
			else if (step == STEP_ACTS && !PageManager.Instance.IsActsSettingCancel)
			{
				// On the ACTS step the cancel flag in PageManager is checked before the lookup as
				// well.
				ActsBox box = ActsItems.FirstOrDefault(item => item.Id == newEntryId);
				if (box != null)
				{
					ActsSelectedItem = box;
					Step = STEP_FINISH;
				}
			}
		}

		public void Next()
		{
			Step = step + 1;
		}

		public void Back()
		{
			Step = step - 1;
		}

		/// <summary>
		/// 選んだエントリのコピーを新しい設定の NSET に入れて保存する
		/// </summary>
		public void Save()
		{
			// Both entries go into slot 0 through new boxes built from the selections, so the list
			// items themselves are not placed in the NSET.
			NsetBox nset = setting.NifData.Data.Nset;
			nset.SetNwst(new NwstBox(nwstSelectedItem), 0);
			nset.SetActs(new ActsBox(actsSelectedItem), 0);
			// Must follow the NSET changes and come before the store's Save, because Binary holds
			// the encoded file and is not refreshed on its own.
			setting.UpdateBinary();
			DataManager.Instance.SettingDataStore.Save(setting);
		}

		/// <summary>
		/// 保存せずに終了する（新規の設定を破棄）
		/// </summary>
		public void Cancel()
		{
			DataManager.Instance.SettingDataStore.Cancel();
		}
	}
}
