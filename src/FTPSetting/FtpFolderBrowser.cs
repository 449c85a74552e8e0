/*
 * Lists and creates folders on an FTP, FTPS or SFTP server, using connection settings fixed at
 * construction. FTP and FTPS go through FtpWebRequest, where FTPS is FTP with SSL enabled; SFTP
 * uses an SSH.NET client opened for each call. Each public method runs its work on the thread
 * pool. Failures are written to the console and reported through the result: null for a listing,
 * false for folder creation.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Renci.SshNet;

namespace CalsaRia.FTPSetting
{
    /// <summary>
    /// FTP サーバーのフォルダ参照（フォルダ一覧の取得・フォルダ作成）。FTP/FTPS は FtpWebRequest、SFTP は SSH.NET。
    /// 通信はスレッドプールで行う
    /// </summary>
    class FtpFolderBrowser
    {
        private string server;
        private int port;
        private NetworkCredential credential;
        private bool usePassive;
        private bool enableSsl;
        private bool useSftp;

        public FtpFolderBrowser(string inServer, string inPort, string inUser, string inPass, bool inUsePassive, bool inEnableSsl)
        {
            server = inServer;
            // int.Parse throws for a non-numeric or out-of-range port, so construction fails
            // before any connection is made.
            port = int.Parse(inPort);
            credential = new NetworkCredential(inUser, inPass);
            usePassive = inUsePassive;
            enableSsl = inEnableSsl;
        }

        /// <summary>
        /// SFTP サーバーのフォルダ参照
        /// </summary>
        public FtpFolderBrowser(string inServer, string inPort, string inUser, string inPass)
            : this(inServer, inPort, inUser, inPass, false, false)
        {
            // Passive mode and SSL stay false because the SFTP path does not read them; only this
            // flag selects the SSH path.
            useSftp = true;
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
                    if (useSftp)
                    {
                        using (var client = Connect())
                        {
                            foreach (var file in client.ListDirectory(inPath))
                            {
                                // A listing includes the "." and ".." links, which are dropped so
                                // that only child folders remain.
                                if (file.IsDirectory && file.Name != "." && file.Name != "..")
                                {
                                    folders.Add(file.Name);
                                }
                            }
                        }
                        return folders;
                    }
                    // Trailing slashes are trimmed and exactly one is added: "/a/b//" becomes
                    // "/a/b/", and "" becomes "/".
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
                            // Limiting the splits to 9 fields (UNIX) or 4 fields (DOS) keeps
                            // spaces inside the last field, so "drwxr-xr-x 2 u g 4096 Jan 1 00:00
                            // my dir" yields "my dir". A UNIX line counts only when its type
                            // character is d, and a DOS line only when its third field is <DIR>;
                            // file lines and other lines yield no name.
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
                    // Null rather than an empty list, so callers can tell a failure from a folder
                    // with no subfolders.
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
                    if (useSftp)
                    {
                        using (var client = Connect())
                        {
                            client.CreateDirectory(inPath);
                        }
                        return true;
                    }
                    // The response is disposed at once. Reaching the next line means the server
                    // accepted the command; a refusal surfaces as an exception and the method
                    // returns false.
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
            // The URI always uses the ftp scheme; FTPS differs only by EnableSsl on the request.
            var request = (FtpWebRequest)WebRequest.Create(new UriBuilder(Uri.UriSchemeFtp, server, port, inPath).Uri);
            request.Method = inMethod;
            request.Credentials = credential;
            request.UsePassive = usePassive;
            request.EnableSsl = enableSsl;
            // GetResponse sends the command and blocks, which is why the public methods wrap it in
            // Task.Run.
            return (FtpWebResponse)request.GetResponse();
        }

        private SftpClient Connect()
        {
            // Password authentication with the stored credential. Connect throws on failure, and
            // the caller's using block disposes the client.
            var client = new SftpClient(server, port, credential.UserName, credential.Password);
            client.Connect();
            return client;
        }
    }
}
