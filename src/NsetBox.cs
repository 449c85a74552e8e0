/*
 * Models one network setting set: a name, a transfer-method value, two counts and two child lists,
 * NWST entries and ACTS entries, each stored as an entry of the box under its own container ID.
 * SetNwst, SetActs and the RemoveSecondary methods edit a child list by reading it, changing it
 * and writing the whole list back. They then keep Nwnm and Acnm equal to the new list length.
 * PrepareNwstAndActsBox feeds copies of the children into the DataManager stores, and the
 * description properties walk both lists to build labelled text. SnmeSubName caches the display
 * name that Snme_ForDisp builds on.
 */
using static DotnetEdsNIFParse.NIFParseWrap;
using DotnetEdsNIFParse;
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using CalsaRia.Properties;

namespace CalsaRia
{
    [Serializable]
    public class NsetBox : AbsBox
    {
        /// <summary>
        /// Display-name cache: empty until the Snme setter or the first Snme_ForDisp read fills it,
        /// and it then holds either the name or the localized no-name text in parentheses.
        /// </summary>
        public string SnmeSubName = "";

        protected override string boxType
        {
            get
            {
                return "NSET";
            }
        }

        public NsetBox()
        {
            containerId = ContainerID.CTID_WFTUTIL_NSET;
        }
        // コピー用のコンストラクタ
        public NsetBox(NsetBox source)
        {
            containerId = ContainerID.CTID_WFTUTIL_NSET;

            // Scalar values go through the property setters, so Snme also fills SnmeSubName for
            // the copy.
            Snme = source.Snme;
            Smtd = source.Smtd;
            Nwnm = source.Nwnm;
            Acnm = source.Acnm;

            // 面倒だが、実体を生成してコピーしないといけないので、順番に追加していく
            SetNewData(ContainerID.CTID_WFTUTIL_NWST, source.NwstBox);
            SetNewData(ContainerID.CTID_WFTUTIL_ACTS, source.ActsBox);
        }

        // Snme
        public string Snme
        {
            get
            {
                return GetStringData(ContainerID.CTID_WFTUTIL_SNME);
            }
            set
            {
                // An empty name is still stored as empty; only the cached display name gets the
                // no-name placeholder.
                if (value.Equals(""))
                {
                    SnmeSubName = "(" + Resources.COMMON_Picker_Setting_NoName + ")";
                }
                else
                {
                    SnmeSubName = value;
                }
                SetNewData(ContainerID.CTID_WFTUTIL_SNME, value);
            }
        }
        public string Snme_ForDisp
        {
            get
            {
                //設定名は設定してなければnullなので、初回呼び出し時はデータから補完する
                if (SnmeSubName.Equals(""))
                {
                    // Only the cache is filled here; the stored Snme is not changed.
                    if (Snme.Equals(""))
                    {
                        SnmeSubName = "(" + Resources.COMMON_Picker_Setting_NoName + ")";
                    }
                    else
                    {
                        SnmeSubName = Snme;
                    }
                }
                //Actsに1つも値が無い場合の対策
                String actsModeStr = GetActsModeStr();
                String nwstIfStr = GetNwstIFStr();


                // Example: an empty name gives the parenthesized no-name text, then the first ACTS
                // entry's mode string and the interface string for Smtd, each in square brackets;
                // with no ACTS entries the first pair of brackets is empty.
                return SnmeSubName + " [" + actsModeStr + "] [" + nwstIfStr + "]";
            }
        }
        //Actsに1つも値が無い場合の対策
        private String GetActsModeStr()
        {
            String actsModeStr = "";
            // Only the first ACTS entry is consulted; later entries never affect the display
            // string.
            if (this.ActsBox != null && this.ActsBox.Count > 0)
            {
                actsModeStr = NetworkCommunication.ModeString(this.ActsBox[0].Mode);
            }
            return actsModeStr;
        }
        //Nwst設定値に応じたIF表示文字列を取得
        private String GetNwstIFStr()
        {
            // The interface text depends only on Smtd, not on the NWST entries themselves.
            return NetworkInterface.NetworkIFString(Smtd);
        }

        // Smtd
        public NIFParseWrap.NETWORK_AVAILABLE_TRANS_METHOD_N Smtd
        {
            get
            {
                // Stored as a plain uint and cast back to the enum, so a stored number outside the
                // enum's named values still comes back as that number.
                return (NIFParseWrap.NETWORK_AVAILABLE_TRANS_METHOD_N)GetUInt32Data(ContainerID.CTID_WFTUTIL_SMTD);
            }
            set
            {
                SetNewData(ContainerID.CTID_WFTUTIL_SMTD, (uint)value);
            }
        }

        // Nwnm
        public uint Nwnm
        {
            get
            {
                return GetUInt32Data(ContainerID.CTID_WFTUTIL_NWNM);
            }
            set
            {
                SetNewData(ContainerID.CTID_WFTUTIL_NWNM, value);
            }
        }

        // Acnm
        public uint Acnm
        {
            get
            {
                return GetUInt32Data(ContainerID.CTID_WFTUTIL_ACNM);
            }
            set
            {
                SetNewData(ContainerID.CTID_WFTUTIL_ACNM, value);
            }
        }

        /// <summary>
        /// Returns the position of the first stored NWST entry that NwstBox.IsMatchBox accepts, or
        /// -1 when none matches or no list is stored; matching is by content, so the argument need
        /// not be an instance taken from this list.
        /// </summary>
        public int GetNwstIndex(NwstBox box)
        {
            int result = -1;
            List<NwstBox> nwstBoxList = (List<NwstBox>)GetDeserializedData(ContainerID.CTID_WFTUTIL_NWST, typeof(List<NwstBox>));
            if (nwstBoxList != null)
            {
                foreach (NwstBox nwst in nwstBoxList)
                {
                    if (CalsaRia.NwstBox.IsMatchBox(nwst, box))
                    {
                        // The index comes from IndexOf on the matched item, since foreach gives no
                        // counter.
                        result = nwstBoxList.IndexOf(nwst);
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Same search as GetNwstIndex over the ACTS list, using ActsBox.IsMatchBox.
        /// </summary>
        public int GetActsIndex(ActsBox box)
        {
            int result = -1;
            List<ActsBox> actsBoxList = (List<ActsBox>)GetDeserializedData(ContainerID.CTID_WFTUTIL_ACTS, typeof(List<ActsBox>));
            if (actsBoxList != null)
            {
                foreach (ActsBox acts in actsBoxList)
                {
                    if (CalsaRia.ActsBox.IsMatchBox(acts, box))
                    {
                        result = actsBoxList.IndexOf(acts);
                        break;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Counts the stored list itself instead of reading Nwnm, giving 0 when no list is stored.
        /// </summary>
        public int GetNwstNum()
        {
            int result = 0;
            List<NwstBox> nwstBoxList = (List<NwstBox>)GetDeserializedData(ContainerID.CTID_WFTUTIL_NWST, typeof(List<NwstBox>));
            if (nwstBoxList != null)
            {
                result = nwstBoxList.Count;
            }
            return result;
        }

        /// <summary>
        /// Counts the stored ACTS list, not the Acnm value, and gives 0 when none is stored.
        /// </summary>
        public int GetAcnmNum()
        {
            int result = 0;
            List<ActsBox> actsBoxList = (List<ActsBox>)GetDeserializedData(ContainerID.CTID_WFTUTIL_ACTS, typeof(List<ActsBox>));
            if (actsBoxList != null)
            {
                result = actsBoxList.Count;
            }
            return result;
        }


        // acts
        public List<ActsBox> ActsBox
        {
            get
            {
                return (List<ActsBox>)GetDeserializedData(ContainerID.CTID_WFTUTIL_ACTS, typeof(List<ActsBox>));
            }
            // Assigning here does not update Acnm; SetActs is the path that keeps that count in
            // step.
            set
            {
                SetNewData(ContainerID.CTID_WFTUTIL_ACTS, value);
            }
        }
        public List<NwstBox> NwstBox
        {
            get
            {
                return (List<NwstBox>)GetDeserializedData(ContainerID.CTID_WFTUTIL_NWST, typeof(List<NwstBox>));
            }
            // Replacing the list through this setter leaves Nwnm and Smtd unchanged; SetNwst is
            // the path that updates them.
            set
            {
                SetNewData(ContainerID.CTID_WFTUTIL_NWST, value);
            }
        }

        // 取得したNWSTやACTSが空でないときTreeViewに表示したボックスを作り直す
        public void PrepareNwstAndActsBox()
        {
            // Every NWST entry goes to the DataManager store as a fresh copy made by the NwstBox
            // copy constructor, not as the stored instance.
            List<NwstBox> nwstBoxList = (List<NwstBox>)GetDeserializedData(ContainerID.CTID_WFTUTIL_NWST, typeof(List<NwstBox>));
            if (nwstBoxList != null)
            {
                if (nwstBoxList.Count > 0)
                {
                    foreach (NwstBox nwst in nwstBoxList)
                    {
                        DataManager.Instance.NwstBoxDataStore.Select(new NwstBox(nwst));
                    }
                }
            }
            List<ActsBox> actsBoxList = (List<ActsBox>)GetDeserializedData(ContainerID.CTID_WFTUTIL_ACTS, typeof(List<ActsBox>));
            if (actsBoxList != null)
            {
                // The loop walks a copy of the list, and each selected ACTS entry is again handed
                // over as a new ActsBox built from it.
                List<ActsBox> current = new List<ActsBox>(actsBoxList);
                if (current != null)
                {
                    if (current.Count > 0)
                    {
                        foreach (ActsBox acts in current)
                        {
                            // Only BELRENO-mode function entries go to the store; entries in other
                            // modes are skipped.
                            if (acts.Mode == NIFParseWrap.NETWORK_COMMUNICATION_MODE_N.NP_NETWORK_COMMUNICATION_MODE_BELRENO)
                            {
                                DataManager.Instance.ActsBoxDataStore.Select(new ActsBox(acts));
                            }
                        }
                    }
                }
            }

        }

        /// <summary>
        /// Replaces, appends or removes one NWST entry at inIndex. With a box, an existing position
        /// is removed and the box inserted there, so count 2 and index 1 replaces the second entry.
        /// An index equal to the count appends, and a larger index changes nothing. With null, the
        /// entry at inIndex is removed if present.
        /// </summary>
        public void SetNwst(NwstBox inBox, int inIndex)
        {
            bool isUpdate = false;
            ContainerID cID = ContainerID.CTID_WFTUTIL_NWST;
            // The list is edited in place and then written back with SetNewData; when no list is
            // stored, a new one starts empty.
            List<NwstBox> nwstBoxList = (List<NwstBox>)GetDeserializedData(cID, typeof(List<NwstBox>));
            if (nwstBoxList == null)
            {
                nwstBoxList = new List<NwstBox>();
            }
            if (inBox != null)
            {
                if (nwstBoxList.Count > inIndex)
                {
                    nwstBoxList.RemoveAt(inIndex);
                    isUpdate = true;
                }
                // Runs after the removal, so for a replacement the count has just dropped by one
                // and the insert lands at the same index.
                if (nwstBoxList.Count >= inIndex)
                {
                    nwstBoxList.Insert(inIndex, inBox);
                    isUpdate = true;
                }
            }
            else
            {
                if (nwstBoxList.Count > inIndex)
                {
                    nwstBoxList.RemoveAt(inIndex);
                    isUpdate = true;
                }
            }

            // Nothing is written when the index was out of range, so the stored list and both
            // scalars stay as they were.
            if (isUpdate == true)
            {
                SetNewData(cID, nwstBoxList);
                if (inBox != null)
                {
                    // Smtd takes the new entry's Nmtd on every insert, whichever position was
                    // written; a removal leaves Smtd unchanged.
                    this.Smtd = inBox.Nmtd;
                }
                // Nwnm is kept equal to the list length, e.g. 3 after appending to a list of 2.
                this.Nwnm = (uint)nwstBoxList.Count;
            }

        }

        /// <summary>
        /// Removes the second of two entries; Nwnm follows the list length, as in SetNwst.
        /// </summary>
        public void RemoveSecondaryNwst()
        {
            ContainerID cID = ContainerID.CTID_WFTUTIL_NWST;
            List<NwstBox> nwstBoxList = (List<NwstBox>)GetDeserializedData(cID, typeof(List<NwstBox>));
            if (nwstBoxList == null)
            {
                return;
            }
            // With one, three or more entries the method returns without writing anything, and
            // Smtd is left unchanged even when the second entry is dropped.
            if (nwstBoxList.Count == 2)
            {
                nwstBoxList.RemoveAt(1);
                SetNewData(cID, nwstBoxList);
                this.Nwnm = (uint)nwstBoxList.Count;
            }
        }

        /// <summary>
        /// Same replace, append or remove rules as SetNwst, applied to the ACTS list; it updates
        /// Acnm but never Smtd.
        /// </summary>
        public void SetActs(ActsBox inBox, int inIndex)
        {
            // The store's list is read and the result thrown away.
            _ = DataManager.Instance.SettingDataStore.DataList;

            bool isUpdate = false;
            ContainerID cID = ContainerID.CTID_WFTUTIL_ACTS;

            List<ActsBox> actsBoxList = (List<ActsBox>)GetDeserializedData(cID, typeof(List<ActsBox>));

            if (actsBoxList == null)
            {
                actsBoxList = new List<ActsBox>();
            }

            // Edits a local copy of the fetched list, so the stored data changes only through the
            // SetNewData call below.
            List<ActsBox> current = new List<ActsBox>(actsBoxList);
            if (inBox != null)
            {
                if (current.Count > inIndex)
                {
                    current.RemoveAt(inIndex);
                    isUpdate = true;
                }

                if (current.Count >= inIndex)
                {
                    current.Insert(inIndex, inBox);
                    isUpdate = true;
                }
            }
            else
            {
                if (current.Count > inIndex)
                {
                    current.RemoveAt(inIndex);
                    isUpdate = true;
                }
            }
            if (isUpdate == true)
            {
                SetNewData(cID, current);
                // Acnm follows the new length, e.g. removing index 0 from two entries leaves 1.
                this.Acnm = (uint)current.Count;
            }
        }       
        /// <summary>
        /// Like RemoveSecondaryNwst: removes the second of two entries, and Acnm follows.
        /// </summary>
        public void RemoveSecondaryActs()
        {
            ContainerID cID = ContainerID.CTID_WFTUTIL_ACTS;
            List<ActsBox> actsBoxList = (List<ActsBox>)GetDeserializedData(cID, typeof(List<ActsBox>));
            // With no stored ACTS list there is nothing to trim and Acnm stays as it is.
            if (actsBoxList == null)
            {
                return;
            }
            if (actsBoxList.Count == 2)
            {
                actsBoxList.RemoveAt(1);
                SetNewData(cID, actsBoxList);
                this.Acnm = (uint)actsBoxList.Count;
            }

        }

        /// <summary>
        /// Builds labelled pairs: the name, Smtd and Nwnm, then each non-null NWST entry's own
        /// Description framed by separator rows, then Acnm and the ACTS entries framed the same
        /// way; the stored Nwnm and Acnm are printed as kept, not recounted.
        /// </summary>
        public override string Description
        {
            get
            {
                List<(string label, string value)> result = new List<(string label, string value)>();

                result.Add(new ValueTuple<string, string>("SET名", Snme));
                result.Add(new ValueTuple<string, string>("SETで使用する通信IF", Smtd.ToString()));
                result.Add(new ValueTuple<string, string>("通信設定Box数", Nwnm.ToString()));
                List<NwstBox> nwstBoxList = (List<NwstBox>)GetDeserializedData(ContainerID.CTID_WFTUTIL_NWST, typeof(List<NwstBox>));
                if (nwstBoxList != null)
                {
                    foreach (NwstBox nwst in nwstBoxList)
                    {
                        if (nwst != null)
                        {
                            // Each child's whole description goes into the label slot with a null
                            // value.
                            result.Add(new ValueTuple<string, string>("----------", null));
                            result.Add(new ValueTuple<string, string>("通信設定", null));
                            result.Add(new ValueTuple<string, string>(nwst.Description, null));
                            result.Add(new ValueTuple<string, string>("----------", null));
                        }
                    }
                }
                result.Add(new ValueTuple<string, string>("機能設定Box数", Acnm.ToString()));
                List<ActsBox> actsBoxList = (List<ActsBox>)GetDeserializedData(ContainerID.CTID_WFTUTIL_ACTS, typeof(List<ActsBox>));
                if (actsBoxList != null)
                {
                    foreach (ActsBox acts in actsBoxList)
                    {
                        if (acts != null)
                        {
                            result.Add(new ValueTuple<string, string>("----------", null));
                            result.Add(new ValueTuple<string, string>("機能設定", null));
                            result.Add(new ValueTuple<string, string>(acts.Description, null));
                            result.Add(new ValueTuple<string, string>("----------", null));

                        }
                    }
                }
                return ToString(result);

            }
        }

        /// <summary>
        /// Builds the tag column: the name label, then for each non-null NWST and ACTS entry a
        /// section heading and that entry's own tags, with a blank line between the groups.
        /// </summary>
        public string DescriptionTag
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                List<string> tags = new List<string>();

                //タイトル
                tags.Add(Resources.Box_Label_Snme);
                sb.Append(CommonDescriptionUtil.ConvertTagString(tags, 1));
                sb.AppendLine("");
			
                List<NwstBox> nwstBoxList = (List<NwstBox>)GetDeserializedData(ContainerID.CTID_WFTUTIL_NWST, typeof(List<NwstBox>));
                if (nwstBoxList != null)
                {
                    int i = 1;
                    foreach (NwstBox nwst in nwstBoxList)
                    {
                        if (nwst != null)
                        {
                            //タイトル
                            //項目名
                            string nwstTag = "";
                            // Only the first two positions have heading texts; a third entry gets
                            // an empty heading string. The counter also moves on for null entries,
                            // so after a null first entry the next one is headed as the second.
                            if (i == 1)
                            {
                                nwstTag = Resources.NetworkSettingNwst_Label_Nwst1;
                            }
                            else if (i == 2)
                            {
                                nwstTag = Resources.NetworkSettingNwst_Label_Nwst2;
                            }
                            sb.AppendLine(CommonDescriptionUtil.ConvertSectionString(nwstTag, true));
                            //諸情報
                            sb.Append(nwst.DescriptionTag);
                        }
                        i++;
                    }
                }
			
                sb.AppendLine("");
                List<ActsBox> actsBoxList = (List<ActsBox>)GetDeserializedData(ContainerID.CTID_WFTUTIL_ACTS, typeof(List<ActsBox>));
                if (actsBoxList != null)
                {
                    int i = 1;
                    foreach (ActsBox acts in actsBoxList)
                    {
                        if (acts != null)
                        {
                            //タイトル
                            string actsTag = "";
                            // Same two-heading rule as for NWST entries; the counter restarts at 1
                            // for the ACTS list.
                            if (i == 1)
                            {
                                actsTag = Resources.NetworkSettingActs_Label_Act1;
                            }
                            else if (i == 2)
                            {
                                actsTag = Resources.NetworkSettingActs_Label_Act2;
                            }
                            sb.AppendLine(CommonDescriptionUtil.ConvertSectionString(actsTag, true));

                            //諸情報
                            sb.Append(acts.DescriptionTag);
						
                        }
                        i++;
                    }
                }
                return sb.ToString();
            }
        }
        /// <summary>
        /// Builds the value column in the same order and with the same null skipping as
        /// DescriptionTag, using a plain section line where DescriptionTag puts a heading.
        /// </summary>
        public string DescriptionData
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                List<string> datas = new List<string>();

                //タイトル
                datas.Add(Snme);
                sb.Append(CommonDescriptionUtil.ConvertDataString(datas));
                sb.AppendLine("");
			
                List<NwstBox> nwstBoxList = (List<NwstBox>)GetDeserializedData(ContainerID.CTID_WFTUTIL_NWST, typeof(List<NwstBox>));
                if (nwstBoxList != null)
                {
                    foreach (NwstBox nwst in nwstBoxList)
                    {
                        if (nwst != null)
                        {
                            sb.AppendLine(Resources.COMMON_Other_SectionLine);
                            sb.Append(nwst.DescriptionData);
                        }
                    }
                }
			
                sb.AppendLine("");
                List<ActsBox> actsBoxList = (List<ActsBox>)GetDeserializedData(ContainerID.CTID_WFTUTIL_ACTS, typeof(List<ActsBox>));
                if (actsBoxList != null)
                {
                    foreach (ActsBox acts in actsBoxList)
                    {
                        if (acts != null)
                        {
                            sb.AppendLine(Resources.COMMON_Other_SectionLine);
                            sb.Append(acts.DescriptionData);
                        }
                    }
                }
                return sb.ToString();
            }
        }

        // boxの一致判定
        public static bool IsMatchBox(NsetBox box1, NsetBox box2)
        {
            // Both boxes must be non-null. Scalars are compared first, then the lists position by
            // position, so the same entries in a different order do not match.
            if (box1.Snme != box2.Snme)
            { return false; }
            if (box1.Smtd != box2.Smtd)
            { return false; }
            if (box1.Nwnm != box2.Nwnm)
            { return false; }
            if (box1.Acnm != box2.Acnm)
            { return false; }
            // A missing list counts as zero entries, so a box with no NWST list matches one whose
            // list is empty.
            if ((box1.NwstBox?.Count ?? 0) != (box2.NwstBox?.Count ?? 0))
            { return false; }

            for (int i = 0; i < (box1.NwstBox?.Count ?? 0); i++)
            {
                // Both lists have equal length here, so box2.NwstBox[i] is in range.
                if (!CalsaRia.NwstBox.IsMatchBox(box1.NwstBox[i], box2.NwstBox[i]))
                { return false; }
            }
            if ((box1.ActsBox?.Count ?? 0) != (box2.ActsBox?.Count ?? 0))
            { return false; }
            for (int i = 0; i < (box1.ActsBox?.Count ?? 0); i++)
            {
                if (!CalsaRia.ActsBox.IsMatchBox(box1.ActsBox[i], box2.ActsBox[i]))
                { return false; }
            }
            return true;
        }
    }
}
