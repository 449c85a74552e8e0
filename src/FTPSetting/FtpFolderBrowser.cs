using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace CalsaRia.FTPSetting
{
    /// <summary>
    /// FTP サーバーのフォルダ参照（フォルダ一覧の取得・フォルダ作成）。通信はスレッドプールで行う
    /// </summary>
    class FtpFolderBrowser
    {
        private string server;
        private int port;
        private NetworkCredential credential;
        private bool usePassive;
        private bool enableSsl;

        public FtpFolderBrowser(string inServer, string inPort, string inUser, string inPass, bool inUsePassive, bool inEnableSsl)
        {
            server = inServer;
            port = int.Parse(inPort);
            credential = new NetworkCredential(inUser, inPass);
            usePassive = inUsePassive;
            enableSsl = inEnableSsl;
        }

        /// <summary>
        /// フォルダ直下のフォルダ名一覧。取得できない場合は null
        /// </summary>
        public Task<List<string>> GetFolders(string inPath)
        {
            return Task.Run(() =>
            {
                try
                {
                    var folders = new List<string>();
                    using (var response = Request(inPath.TrimEnd('/') + "/", WebRequestMethods.Ftp.ListDirectoryDetails))
                    using (var reader = new StreamReader(response.GetResponseStream()))
                    {
                        string line;
                        while ((line = reader.ReadLine()) != null)
                        {
                            // UNIX 形式 "drwxr-xr-x 2 user group 4096 Jan 1 00:00 name" と DOS 形式 "01-01-24 00:00AM <DIR> name"
                            string[] unix = line.Split(new[] { ' ' }, 9, StringSplitOptions.RemoveEmptyEntries);
                            string[] dos = line.Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
                            string name = null;
                            if (line.StartsWith("d") && unix.Length == 9)
                            {
                                name = unix[8];
                            }
                            else if (dos.Length == 4 && dos[2] == "<DIR>")
                            {
                                name = dos[3];
                            }
                            if (name != null && name != "." && name != "..")
                            {
                                folders.Add(name);
                            }
                        }
                    }
                    return folders;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    return null;
                }
            });
        }

        /// <summary>
        /// フォルダを作成する。成功したら true
        /// </summary>
        public Task<bool> MakeDirectory(string inPath)
        {
            return Task.Run(() =>
            {
                try
                {
                    using (Request(inPath, WebRequestMethods.Ftp.MakeDirectory))
                    {
                    }
                    return true;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.ToString());
                    return false;
                }
            });
        }

        private FtpWebResponse Request(string inPath, string inMethod)
        {
            var request = (FtpWebRequest)WebRequest.Create(new UriBuilder(Uri.UriSchemeFtp, server, port, inPath).Uri);
            request.Method = inMethod;
            request.Credentials = credential;
            request.UsePassive = usePassive;
            request.EnableSsl = enableSsl;
            return (FtpWebResponse)request.GetResponse();
        }
    }
}
