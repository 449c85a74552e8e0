using Xamarin.Forms;
using System.IO;
using CalsaRia.Top.Service;

namespace CalsaRia.Top
{
    internal class FileManager
    {
        /// <summary>
        /// Resolved once when the class is first used, so the platform service must be registered
        /// before then.
        /// </summary>
        static IFileManager fm = DependencyService.Get<IFileManager>();

        public static ENSTError WriteToFile()
        {
            ENSTError error = new ENSTError(ENSTError.ERROR_CODE.ENST_ERROR_OK);

            string newpath = null;

            var ds = DataManager.Instance.SettingDataStore;
            // Indexes with SelectedIndex directly, so it must be within DataList; the null check
            // only covers a null entry.
            SettingData data = ds.DataList[ds.SelectedIndex];
            if (data == null)
            {
                error.ErrorCode = ENSTError.ERROR_CODE.ENST_ERROR_FILE_INVALID_DATA;
                return error;
            }
            else
            {
                // Records without binary content are skipped and still return OK.
                if (data.Binary != null)
                {
                    string filepath = data.Path;

                    error = fm.FilepathForWrite(filepath, out newpath);

                    if (error.ErrorCode == ENSTError.ERROR_CODE.ENST_ERROR_OK && newpath != null)
                    {
                        // The same path means overwrite in place; otherwise the record is written
                        // to the new location.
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
