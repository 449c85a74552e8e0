/*
 * Wraps one NSET record, stored in this box under the NSET container ID, and forwards validity,
 * text output and matching to it. Every reader goes back to the stored data through
 * GetDeserializedData. A DataBox with no NSET therefore reports itself invalid and prints a
 * not-found text. PrepareNsetBox hands the stored NSET to DataManager and then has it push its
 * NWST and ACTS entries into the DataManager stores.
 */
using static DotnetEdsNIFParse.NIFParseWrap;
using System;

namespace CalsaRia
{
    [Serializable]
    public class DataBox : AbsBox
    {
        protected override string boxType
        {
            get
            {
                return "DATA";
            }
        }
        public DataBox()
        {
            containerId = ContainerID.CTID_WFTUTIL_DATA;
        }
        public DataBox(NsetBox inNset)
        {
            containerId = ContainerID.CTID_WFTUTIL_DATA;
            Nset = inNset;
        }

        // nset
        public NsetBox Nset
        {
            get
            {
                return (NsetBox)GetDeserializedData(ContainerID.CTID_WFTUTIL_NSET, typeof(NsetBox));
            }
            set
            {
                SetNewData(ContainerID.CTID_WFTUTIL_NSET, value);
            }
        }

        /// <summary>
        /// Declared without override, so only a DataBox-typed reference reaches this check; through
        /// an AbsBox reference only the base check runs.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // Validity follows the stored child entry.
                NsetBox nset = Nset;
                if (nset == null)
                {
                    return false;
                }
                return (base.IsValid && nset.IsValid);
            }
        }

        // 取得したNSETの情報を表示するためにDataManagerに入っているNSETを置き換える。
        public void PrepareNsetBox()
        {
            // The stored NSET itself is handed to DataManager.
            NsetBox nset = (NsetBox)GetDeserializedData(ContainerID.CTID_WFTUTIL_NSET, typeof(NsetBox));
            // With no stored NSET nothing is changed, so DataManager keeps its previous SavedNset.
            if (nset != null)
            {
                DataManager.Instance.SavedNset = nset;
                nset.PrepareNwstAndActsBox();
            }
        }
        /// <summary>
        /// Description, DescriptionTag and DescriptionData all return the same fallback text when
        /// no NSET is stored.
        /// </summary>
        public override string Description
        {
            get
            {
                NsetBox nset = (NsetBox)GetDeserializedData(ContainerID.CTID_WFTUTIL_NSET, typeof(NsetBox));
                if (nset != null)
                {
                    return nset.Description;
                }
                return "nset : not found.";

            }
        }
        public string DescriptionTag
        {
            get
            {
                NsetBox nset = (NsetBox)GetDeserializedData(ContainerID.CTID_WFTUTIL_NSET, typeof(NsetBox));
                if (nset != null)
                {
                    return nset.DescriptionTag;
                }
                return "nset : not found.";

            }
        }

        public string DescriptionData
        {
            get
            {
                NsetBox nset = (NsetBox)GetDeserializedData(ContainerID.CTID_WFTUTIL_NSET, typeof(NsetBox));
                if (nset != null)
                {
                    return nset.DescriptionData;
                }
                return "nset : not found.";

            }
        }
        /// <summary>
        /// Both boxes must be non-null; the result is whatever NsetBox.IsMatchBox says for their
        /// stored NSET records.
        /// </summary>
        public static bool IsMatchBox(DataBox box1, DataBox box2)
        {
            return NsetBox.IsMatchBox(box1.Nset, box2.Nset);
        }
    }
}
