/*
 * Holds FTP destination settings for a box of type FTFS under the NETWORK_FTP container: server
 * name, user, password, folder path, path option, transfer mode, server option, port and proxy
 * settings. Every property reads and writes the base class's data store by ContainerID, and ports
 * are kept as unsigned integers but exposed as strings. Description lists every value.
 * GetDescriptionTag and GetDescriptionData build matching tag and data lists whose contents depend
 * on whether FTP or FTPS mode is passed in. IsMatchBox compares two boxes field by field.
 */
using System;
using System.Collections.Generic;
using System.Text;
using static DotnetEdsNIFParse.NIFParseWrap;
using static CalsaRia.Properties.Resources;

namespace CalsaRia
{
    [Serializable]
    public class FtfsBox : AbsBox
    {
        // ニックネームボックスサイズ (固定値)
        private static int MAX_FTP_SERVER_NAME_SIZE = 39;

        protected override string boxType
        {
            get { return "FTFS"; }
        }

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public FtfsBox()
        {
            // 親クラスに対応するタグ値を設定
            this.containerId = ContainerID.NETWORK_FTP;

            // Seeds every key in the store so that later reads find a value; the ports are given
            // as text and go through the same checked parsing as any caller input.
            this.Ftsn = "";
            this.Ftun = "anonymous";
            this.Ftup = "ftp-user@mail.example";
            this.Ftfp = "";
            this.Fpop = NETWORK_FTP_PATH_OPTION_N.NETWORK_FTP_PATH_OPTION_DISABLE;
            this.Fttm = NETWORK_FTP_MODE_N.NETWORK_FTP_MODE_ON;
            this.Ftop = NETWORK_FTP_OPTION_N.NETWORK_FTP_OPTION_PASSIVE;
            this.Ftsp = "21";
            this.Fpss = NETWORK_PROXY_SERVER_N.NETWORK_PROXY_DISABLE;
            this.Fpsn = "0.0.0.0";
            this.Fpsp = "10021";
        }

        /// <summary>
        /// コピーコンストラクタ
        /// </summary>
        public FtfsBox(FtfsBox source)
        {
            // 親クラスに対応するタグ値を設定
            this.containerId = ContainerID.NETWORK_FTP;

            // The assignments follow the default constructor's order, and the port strings pass
            // back through their setters, so they are checked and parsed again.
            this.Ftsn = source.Ftsn;
            this.Ftun = source.Ftun;
            this.Ftup = source.Ftup;
            this.Ftfp = source.Ftfp;
            this.Fpop = source.Fpop;
            this.Fttm = source.Fttm;
            this.Ftop = source.Ftop;
            this.Ftsp = source.Ftsp;
            this.Fpss = source.Fpss;
            this.Fpsn = source.Fpsn;
            this.Fpsp = source.Fpsp;
        }

        #region Property

        /// <summary>
        /// FTPモード
        /// </summary>
        public NETWORK_FTP_MODE_N Fttm
        {
            // Enum properties store the underlying unsigned value and cast it back on read.
            get { return (NETWORK_FTP_MODE_N)GetUInt32Data(ContainerID.NETWORK_FTP_MODE); }
            set { SetNewData(ContainerID.NETWORK_FTP_MODE, (UInt32)value); }
        }

        /// <summary>
        /// FTPサーバ選択
        /// </summary>
        public NETWORK_FTP_OPTION_N Ftop
        {
            get { return (NETWORK_FTP_OPTION_N)GetUInt32Data(ContainerID.NETWORK_FTP_OPTION); }
            set { SetNewData(ContainerID.NETWORK_FTP_OPTION, (UInt32)value); }
        }

        /// <summary>
        /// FOLDER PATH の利用設定
        /// </summary>
        public NETWORK_FTP_PATH_OPTION_N Fpop
        {
            get { return (NETWORK_FTP_PATH_OPTION_N)GetUInt32Data(ContainerID.NETWORK_FTP_PATH_OPTION); }
            set { SetNewData(ContainerID.NETWORK_FTP_PATH_OPTION, (UInt32)value); }
        }

        /// <summary>
        /// FTPサーバ名 (最大39文字)
        /// </summary>
        public string Ftsn
        {
            get { return GetStringData(ContainerID.NETWORK_FTP_SERVER_NAME); }
            set {
                // Accepts names of up to 39 characters. For a 40-character name nothing is stored:
                // a console message is written and the earlier name stays in place.
                if(value.Length <= MAX_FTP_SERVER_NAME_SIZE)
                { SetNewData(ContainerID.NETWORK_FTP_SERVER_NAME, value); }
                else
                { Console.WriteLine("Error: Ftsn is over size!!"); }
            }
        }

        /// <summary>
        /// ユーザ名
        /// </summary>
        public string Ftun
        {
            // The user name, password and folder path are stored as given, with no length check,
            // unlike Ftsn.
            get { return GetStringData(ContainerID.NETWORK_FTP_USER_NAME); }
            set { SetNewData(ContainerID.NETWORK_FTP_USER_NAME, value); }
        }

        /// <summary>
        /// ユーザPW
        /// </summary>
        public string Ftup
        {
            get { return GetStringData(ContainerID.NETWORK_FTP_USER_PASS); }
            set { SetNewData(ContainerID.NETWORK_FTP_USER_PASS, value); }
        }

        /// <summary>
        /// パス名
        /// </summary>
        public string Ftfp
        {
            get { return GetStringData(ContainerID.NETWORK_FTP_FOLDER_PATH); }
            set { SetNewData(ContainerID.NETWORK_FTP_FOLDER_PATH, value); }
        }

        /// <summary>
        /// ポート番号
        /// </summary>
        public string Ftsp
        {
            // Renders the stored number as decimal text, so a stored 21 reads back as "21";
            // IsMatchBox compares this text.
            get { return GetUInt32Data(ContainerID.NETWORK_FTP_SERVER_PORT).ToString(); }
            set
            {
                try
                {
                    // When the checker returns non-null, the text is parsed and stored; when it
                    // returns null, the port is set to 0. If parsing throws, the exception is
                    // caught and logged and nothing is written, so the earlier port stays.
                    if (NetworkCommonUtil.CheckPortNumberStr(value) != null)
                    {
                        SetNewData(ContainerID.NETWORK_FTP_SERVER_PORT, UInt32.Parse(value));
                    }
                    else 
                    {
                        SetNewData(ContainerID.NETWORK_FTP_SERVER_PORT, 0u);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error: exception \n" + ex.Message);
                }
            }
        }

        /// <summary>
        /// プロキシサーバー設定
        /// </summary>
        public NETWORK_PROXY_SERVER_N Fpss
        {
            get { return (NETWORK_PROXY_SERVER_N)GetUInt32Data(ContainerID.NETWORK_FTP_PROXY_SERVER); }
            set { SetNewData(ContainerID.NETWORK_FTP_PROXY_SERVER, (UInt32)value); }
        }

        /// <summary>
        /// プロキシサーバー名
        /// </summary>
        public string Fpsn
        {
            get { return GetStringData(ContainerID.NETWORK_FTP_PROXY_SERVER_NAME); }
            set { SetNewData(ContainerID.NETWORK_FTP_PROXY_SERVER_NAME, value); }
        }

        /// <summary>
        /// プロキシサーバーポート番号
        /// </summary>
        public string Fpsp
        {
            // Uses the same check, parse and store steps as Ftsp, applied to the proxy port key.
            get { return GetUInt32Data(ContainerID.NETWORK_FTP_PROXY_SERVER_PORT).ToString(); }
            set
            {
                try
                {
                    if (NetworkCommonUtil.CheckPortNumberStr(value) != null)
                    {
                        SetNewData(ContainerID.NETWORK_FTP_PROXY_SERVER_PORT, UInt32.Parse(value));
                    }
                    else
                    {
                        SetNewData(ContainerID.NETWORK_FTP_PROXY_SERVER_PORT, 0u);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Error: exception \n" + ex.Message);
                }
            }
        }
        #endregion

        public override string Description
        {
            get
            {
                List<(string label, string value)> labelValuePairs = new List<(string label, string value)>();

                // The header row has a null value. Each later pair joins a label with the current
                // value, and enums are turned into text through their option helpers.
                labelValuePairs.Add(("--- FtfsBox Description ---", null));
                labelValuePairs.Add(("FTPサーバー名", Ftsn));
                labelValuePairs.Add(("FTPユーザー名", Ftun));
                labelValuePairs.Add(("FTPユーザーパスワード", Ftup));
                labelValuePairs.Add(("FTPフォルダパス", Ftfp));
                labelValuePairs.Add(("FTPフォルダパスオプション", PathOption.PathOptionString(Fpop)));
                labelValuePairs.Add(("FTP転送モード", PassiveMode.PassiveModeString(Fttm)));
                labelValuePairs.Add(("FTPオプション", FtpOption.FtpOptionString(Ftop)));
                labelValuePairs.Add(("FTPサーバポート番号", Ftsp));

                labelValuePairs.Add(("FTPプロキシサーバー設定", ProxyOption.ProxyOptionString(Fpss)));
                labelValuePairs.Add(("FTPプロキシサーバー名", Fpsn));
                labelValuePairs.Add(("FTPプロキシサーバーポート番号", Fpsp));

                return ToString(labelValuePairs);
            }
        }
        
        /// <summary>
        /// 画面イメージ用フォーマットを返す
        /// </summary>
        public string GetDescriptionTag(NETWORK_FTPS_MODE_N ftpMode)
        {
            StringBuilder SB = new StringBuilder();
            List<string> TagList = new List<string>();
            
            // Labels are added in the same order that GetDescriptionData adds values, so the nth
            // tag lines up with the nth data item; a change to one list needs the same change to
            // the other. These five labels appear for every mode, including any mode other than
            // FTP or FTPS.
            TagList.Add(Box_Label_Ftsn);
            TagList.Add(Box_Label_Ftsp);
            TagList.Add(Box_Label_Ftfp);
            TagList.Add(Box_Label_Ftop);
            TagList.Add(Box_Label_Fpop);
            
            // FTP mode adds user, password, transfer mode and proxy setting, giving nine tags. The
            // proxy name and port follow only when the proxy is enabled, which gives eleven.
            if (ftpMode == NETWORK_FTPS_MODE_N.NETWORK_FTPS_MODE_FTP)
            {                
                TagList.Add(Box_Label_Ftun);
                TagList.Add(Box_Label_Ftup);
                
                TagList.Add(Box_Label_Fttm);
                TagList.Add(Box_Label_Fpss);

                if (Fpss == NETWORK_PROXY_SERVER_N.NETWORK_PROXY_ENABLE)
                {
                    TagList.Add(Box_Label_Fpsn);
                    TagList.Add(Box_Label_Fpsp);
                }
            }
            // FTPS mode adds user, password and transfer mode, giving eight tags, and never shows
            // the proxy fields.
            if (ftpMode == NETWORK_FTPS_MODE_N.NETWORK_FTPS_MODE_FTPS)
            {
                TagList.Add(Box_Label_Ftun);
                TagList.Add(Box_Label_Ftup);
                TagList.Add(Box_Label_Fttm);
            }

            SB.Append(CommonDescriptionUtil.ConvertTagString(TagList, 3));

            return SB.ToString();
        }

        /// <summary>
        /// 画面イメージ用フォーマットを返す
        /// </summary>
        public string GetDescriptionData(NETWORK_FTPS_MODE_N ftpMode)
        {
            StringBuilder SB = new StringBuilder();
            List<string> DataList = new List<string>();

            // Values are pushed in the same order as the tags in GetDescriptionTag, and enum
            // values go through their string helpers.
            DataList.Add(Ftsn);
            DataList.Add(Ftsp);
            DataList.Add(Ftfp);
            DataList.Add(FtpOption.FtpOptionString(Ftop));
            DataList.Add(PathOption.PathOptionString(Fpop));

            if (ftpMode == NETWORK_FTPS_MODE_N.NETWORK_FTPS_MODE_FTP)
            {
                DataList.Add(Ftun);

                // An empty or null password becomes an empty cell. Any other password becomes a
                // fixed run of asterisks that doesn't reveal its length.
                string passwd = "***********";
                if (Ftup == null || Ftup == "")
                {
                    passwd = "";
                }
                else
                {
                    passwd = "***********";
                }

                DataList.Add(passwd);

                DataList.Add(PassiveMode.PassiveModeString(Fttm));
                DataList.Add(ProxyOption.ProxyOptionString(Fpss));

                // This branch tests the same proxy state as GetDescriptionTag, so the two lists
                // keep the same length.
                if (Fpss == NETWORK_PROXY_SERVER_N.NETWORK_PROXY_ENABLE)
                {
                    DataList.Add(Fpsn);
                    DataList.Add(Fpsp);
                }
            }
            // The FTPS branch repeats the user and the masked password but stops after the
            // transfer mode.
            if (ftpMode == NETWORK_FTPS_MODE_N.NETWORK_FTPS_MODE_FTPS)
            {
                DataList.Add(Ftun);

                string passwd = "***********";
                if (Ftup == null || Ftup == "")
                {
                    passwd = "";
                }
                else
                {
                    passwd = "***********";
                }

                DataList.Add(passwd);

                DataList.Add(PassiveMode.PassiveModeString(Fttm));
            }

            SB.Append(CommonDescriptionUtil.ConvertDataString(DataList));

            return SB.ToString();
        }

        /// <summary>
        /// Ports are compared as their decimal strings and enums by value. The first difference
        /// returns false, and both boxes must be non-null.
        /// </summary>
        public static bool IsMatchBox(FtfsBox box1, FtfsBox box2)
        {
            // NETWORK_FTP_SERVER_NAME
            if (box1.Ftsn != box2.Ftsn)
                return false;
            // NETWORK_FTP_USER_NAME
            if (box1.Ftun != box2.Ftun)
                return false;
            // NETWORK_FTP_USER_PASS
            if (box1.Ftup != box2.Ftup)
                return false;
            // NETWORK_FTP_FOLDER_PATH
            if (box1.Ftfp != box2.Ftfp)
                return false;
            // NETWORK_FTP_PATH_OPTION
            if (box1.Fpop != box2.Fpop)
                return false;
            // NETWORK_FTP_MODE
            if (box1.Fttm != box2.Fttm)
                return false;
            // NETWORK_FTP_OPTION
            if (box1.Ftop != box2.Ftop)
                return false;
            // NETWORK_FTP_SERVER_PORT
            if (box1.Ftsp != box2.Ftsp)
                return false;
            // NETWORK_FTP_PROXY_SERVER
            if (box1.Fpss != box2.Fpss)
                return false;
            // NETWORK_FTP_PROXY_SERVER_NAME
            if (box1.Fpsn != box2.Fpsn)
                return false;
            // NETWORK_FTP_PROXY_SERVER_PORT
            if (box1.Fpsp != box2.Fpsp)
                return false;

            return true;
        }
    }
}
