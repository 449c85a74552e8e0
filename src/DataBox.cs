using static DotnetEdsNIFParse.NIFParseWrap;
using System;

namespace CalsaRia
{
    /// <summary>
    /// Data box tagged "DATA" that holds a single NSET settings set as a serialized child entry.
    /// </summary>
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

        public bool IsValid
        {
            get
            {
                // Validity follows the stored child entry, deserialized once.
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
            // Each read deserializes a fresh object, so the instance given to DataManager is
            // separate from the stored data.
            NsetBox tempNset = (NsetBox)GetDeserializedData(ContainerID.CTID_WFTUTIL_NSET, typeof(NsetBox));
            if (tempNset != null)
            {
                DataManager.Instance.SavedNset = tempNset;
                tempNset.PrepareNwstAndActsBox();
            }
        }
        public override string Description
        {
            get
            {
                NsetBox temp = (NsetBox)GetDeserializedData(ContainerID.CTID_WFTUTIL_NSET, typeof(NsetBox));
                if (temp != null)
                {
                    return temp.Description;
                }
                return "nset : not found.";

            }
        }
        public string DescriptionTag
        {
            get
            {
                NsetBox temp = (NsetBox)GetDeserializedData(ContainerID.CTID_WFTUTIL_NSET, typeof(NsetBox));
                if (temp != null)
                {
                    return temp.DescriptionTag;
                }
                return "nset : not found.";

            }
        }

        public string DescriptionData
        {
            get
            {
                NsetBox temp = (NsetBox)GetDeserializedData(ContainerID.CTID_WFTUTIL_NSET, typeof(NsetBox));
                if (temp != null)
                {
                    return temp.DescriptionData;
                }
                return "nset : not found.";

            }
        }
        /// <summary>
        /// Compares only the NSET contents. Both boxes must hold one, because NsetBox.IsMatchBox
        /// reads the properties of its arguments.
        /// </summary>
        public static bool IsMatchBox(DataBox box1, DataBox box2)
        {
            return NsetBox.IsMatchBox(box1.Nset, box2.Nset);
        }
    }
}
