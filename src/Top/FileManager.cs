/*
 * Static helpers that move setting data between files and the shared SettingDataStore, using a
 * platform IFileManager from the Xamarin DependencyService to choose paths. ReadFromFile asks for
 * a read path, then reads and decodes the bytes with NifBox. It rejects data matching an already
 * registered entry and otherwise selects a new SettingData. WriteToFile takes the currently
 * selected entry and asks for a write path, then either resaves to the existing path or saves to
 * the new one, calling Save on the store in both cases.
 */
using Xamarin.Forms;
using System.IO;

namespace CalsaRia.Top
{
    internal class FileManager
    {
        /// <summary>
        /// Resolved once when the class is first used and shared by both methods.
        /// </summary>
        static IFileManager fm = DependencyService.Get<IFileManager>();

        /// <summary>
        /// 設定ファイルを読み込み、設定データ一覧に追加する
        /// </summary>
        public static ENSTError ReadFromFile()
        {
            ENSTError error = fm.FilepathForRead(null, out string path);
            // A non-OK code is returned unchanged; a null path with an OK code also returns OK
            // without loading anything.
            if (error.ErrorCode != ENSTError.ERROR_CODE.ENST_ERROR_OK || path == null)
            {
                return error;
            }

            NifBox nifData = null;
            byte[] binary = null;
            // IO and access exceptions leave nifData null, so they surface as invalid data below,
            // as does a null result from Decode; other exceptions propagate.
            try
            {
                binary = File.ReadAllBytes(path);
                nifData = NifBox.Decode(binary);
            }
            catch (IOException)
            {
            }
            catch (System.UnauthorizedAccessException)
            {
            }
            if (nifData == null)
            {
                error.ErrorCode = ENSTError.ERROR_CODE.ENST_ERROR_FILE_INVALID_DATA;
                return error;
            }

            var ds = DataManager.Instance.SettingDataStore;
            // The first registered entry whose decoded Data matches stops the read with the
            // already-exists code, and nothing is added.
            foreach (SettingData registered in ds.DataList)
            {
                if (DataBox.IsMatchBox(registered.NifData.Data, nifData.Data))
                {
                    error.ErrorCode = ENSTError.ERROR_CODE.ENST_ERROR_FILE_ALREADY_EXIST_SAME_DATA;
                    return error;
                }
            }

            // On success, the OK error from FilepathForRead is returned.
            ds.Select(new SettingData(nifData, binary, path));
            return error;
        }

        public static ENSTError WriteToFile()
        {
            ENSTError error = new ENSTError(ENSTError.ERROR_CODE.ENST_ERROR_OK);

            string newpath = null;

            var ds = DataManager.Instance.SettingDataStore;
            // A null entry at SelectedIndex is reported as invalid data.
            SettingData data = ds.DataList[ds.SelectedIndex];
            if (data == null)
            {
                error.ErrorCode = ENSTError.ERROR_CODE.ENST_ERROR_FILE_INVALID_DATA;
                return error;
            }
            else
            {
                // Entries without Binary are skipped, and OK is returned.
                if (data.Binary != null)
                {
                    string filepath = data.Path;

                    // This result replaces the initial OK error and is returned as is.
                    error = fm.FilepathForWrite(filepath, out newpath);

                    if (error.ErrorCode == ENSTError.ERROR_CODE.ENST_ERROR_OK && newpath != null)
                    {
                        // Plain string equality decides between resaving in place and writing to
                        // the new path.
                        if (filepath == newpath)
                        {
                            //既存パスにファイルを書き出す。
                            data.ResaveFile();
                            ds.Save(data);
                        }
                        else
                        {
                            //新規パスにファイルを書き出す。
                            data.SaveToFile(newpath);
                            ds.Save(data);
                        }
                    }
                }
            }

            return error;
        }
    }
}
