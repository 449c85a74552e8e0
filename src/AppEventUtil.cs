/*
 * Declares event identifiers, an event handler type, and interfaces for version, prompt, locale,
 * clipboard, file path and Wi-Fi services, without implementing any of them.
 */
using System.Collections.Generic;

namespace CalsaRia
{
    public enum AppEventID
    {
        dataAdded,
        dataRemoved,
        dataChanged,
        dataSelectionChanged,
    }

    /// <summary>
    /// Handlers take a single AppEventObject and return nothing.
    /// </summary>
    public delegate void AppEvent(AppEventObject inObject);

    public interface IAppVersion
    {
        string GetAppVersionString();
    }

    public interface IEntryAlertService
    {
        /// <summary>
        /// isPassword defaults to false when callers omit it.
        /// </summary>
        System.Threading.Tasks.Task<EntryAleartResult> Show(string title, string message,
            string accept, string cancel, bool isPassword = false);
    }

    public interface ILocalize
    {
        System.Globalization.CultureInfo GetCurrentCultureInfo();
        void SetLocale(System.Globalization.CultureInfo cl);
    }

    public interface IClipboardUtil
    {
        string GetClipboardString();
        /// <summary>
        /// The outcome of setting the clipboard comes back as a bool.
        /// </summary>
        bool SetClipboardString(string value);
    }

    public interface IFileManager
    {
        /// <summary>
        /// Each path method returns an ENSTError and passes the resolved path back through outPath.
        /// </summary>
        ENSTError FilepathForWrite(string inPath, out string outPath);
        ENSTError FilepathForRead(string inPath, out string outPath);
        ENSTError FilepathForCert(string inPath, out string outPath);
        string GetUserDataPath();
    }

    public interface IWifiFunctions
    {
        List<string> GetSSIDs();
    }

}
