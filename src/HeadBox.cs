/*
 * Holds the five header values of a settings file, each stored as its own entry of the box under a
 * distinct container ID through the AbsBox getters and setters. The constructor writes a default
 * for every field, so a new HeadBox is complete before anything is read. Two setters filter their
 * input by length and keep the old value when it fails. The three description properties render
 * the fields in one fixed order, and IsMatchBox compares all five.
 */
using System;
using System.Collections.Generic;
using System.Text;
using static DotnetEdsNIFParse.NIFParseWrap;

namespace CalsaRia
{
    [Serializable]
    public class HeadBox : AbsBox
    {
        // ファイルバージョン ASCII 0x00終端
        private static int FVER_MAX_LENGTH = 4;
        // 難読化キー 8Byte
        private static int OFCY_LENGTH = 8;
        // 作成機種情報 32Byte ASCII 0x00終端 "EOS Network Setting Tool" : 32Byte
        private static int MDID_MAX_LENGTH = 32;

        protected override string boxType
        {
            get
            {
                return "HEAD";
            }
        }

        public HeadBox()
        {
            containerId = ContainerID.CTID_WFTUTIL_HEAD;

            Fver = "01/00";
            Ofcn = 0x00000001;
            // Eight bytes, so the value passes the exact-length check in the Ofcy setter.
            Ofcy = new byte[8] { (byte)'X', (byte)'X', (byte)'X', (byte)'X', (byte)'X', (byte)'X', (byte)'X', (byte)'X' };
            // This text is 24 characters, inside the 32-character limit the Mdid setter enforces,
            // so it is stored.
            Mdid = "EOS Network Setting Tool";
            Chsm = 0x0000000000000001;
        }

        // ファイルバージョン
        public string Fver
        {
            get
            {
                return GetStringData(ContainerID.CTID_WFTUTIL_FVER);
            }
            set
            {
                SetNewData(ContainerID.CTID_WFTUTIL_FVER, value);
            }
        }

        // 難読化有無
        public uint Ofcn
        {
            get
            {
                return GetUInt32Data(ContainerID.CTID_WFTUTIL_OFCN);
            }
            set
            {
                SetNewData(ContainerID.CTID_WFTUTIL_OFCN, value);
            }
        }

        // 難読化キー
        public byte[] Ofcy
        {
            get
            {
                return GetBytesData(ContainerID.CTID_WFTUTIL_OFCY);
            }
            set
            {
                // On a wrong length the message goes to the console and no write happens, so the
                // previously stored bytes stay; a 7- or 9-byte array leaves Ofcy as it was.
                if (value.Length == OFCY_LENGTH)
                {
                    SetNewData(ContainerID.CTID_WFTUTIL_OFCY, value);
                }
                else
                {
                    Console.WriteLine("Error(@ Ofcy set): inputData is not 8 elements");
                }
            }
        }

        // 作成機種情報
        public string Mdid
        {
            get
            {
                return GetStringData(ContainerID.CTID_WFTUTIL_MDID);
            }
            set
            {
                // Length is counted in string characters as string.Length reports them, not in
                // encoded bytes; a string over 32 characters is dropped without any message,
                // leaving the old value in place.
                if (value.Length >= 0 && value.Length <= MDID_MAX_LENGTH)
                {
                    SetNewData(ContainerID.CTID_WFTUTIL_MDID, value);
                }
            }
        }

        // チェックサム
        public ulong Chsm
        {
            get
            {
                return GetUInt64Data(ContainerID.CTID_WFTUTIL_CHSM);
            }
            set
            {
                SetNewData(ContainerID.CTID_WFTUTIL_CHSM, value);
            }
        }

        public override string Description
        {
            get
            {
                List<(string label, string value)> result = new List<(string label, string value)>();

                result.Add(new ValueTuple<string, string>("ファイルバージョン", Fver));
                result.Add(new ValueTuple<string, string>("難読化有無", Ofcn.ToString()));
                // Without stored bytes the pair still gets a row, with a null value.
                if (Ofcy != null)
                {
                    result.Add(new ValueTuple<string, string>("難読化キー", Ofcy.ToString()));

                }
                else
                {
                    result.Add(new ValueTuple<string, string>("難読化キー", null));
                }
                result.Add(new ValueTuple<string, string>("作成機種情報", Mdid));
                result.Add(new ValueTuple<string, string>("チェックサム", Chsm.ToString()));
                return ToString(result);
            }
        }
        public string DescriptionTag
        {
            get
            {
                List<string> tags = new List<string>();
                tags.Add("ファイルバージョン");
                tags.Add("難読化有無");
                tags.Add("難読化キー");
                tags.Add("作成機種情報");
                tags.Add("チェックサム");

                // The five tags are added in the same order as the five values in DescriptionData,
                // so tag and value positions correspond.
                return CommonDescriptionUtil.ConvertTagString(tags, 1);
            }
        }
        public string DescriptionData
        {
            get
            {
                List<string> datas = new List<string>();
                datas.Add(Fver);
                datas.Add(Ofcn.ToString());
                if (Ofcy != null)
                {
                    // The bytes are shown as ASCII text here, and a missing value becomes the
                    // literal text "null" so the list still holds five entries.
                    datas.Add(Encoding.ASCII.GetString(Ofcy));
                }
                else
                {
                    datas.Add("null");
                }
                datas.Add(Mdid);
                datas.Add(Chsm.ToString());

                return CommonDescriptionUtil.ConvertDataString(datas);
            }
        }

        public static bool IsMatchBox(HeadBox box1, HeadBox box2)
        {
            // String fields use C# string equality, which compares the characters ordinally.
            if (box1.Fver != box2.Fver)
            { return false; }
            if (box1.Ofcn != box2.Ofcn)
            { return false; }
            // Byte arrays go through the helper rather than !=, which on arrays would compare
            // references.
            if (!NetworkCommonUtil.IsMatchByte(box1.Ofcy, box2.Ofcy))
            { return false; }
            if (box1.Mdid != box2.Mdid)
            { return false; }
            if (box1.Chsm != box2.Chsm)
            { return false; }
            return true;
        }
    }
}
