/*
 * Process-wide holder of the app's data stores, created by a static field and reached only through
 * Instance. Setting data, NWST and ACTS each have their own store. The box stores are built with
 * the box Id and the box type's match function, while the setting store is built with the item
 * itself.
 */
namespace CalsaRia
{
    /// <summary>
    /// アプリのデータ（設定データ、NWST、ACTS）を保持する（シングルトン）
    /// </summary>
    public class DataManager
    {
        /// <summary>
        /// Created during type initialization, so every caller of Instance gets this one object.
        /// </summary>
        private static DataManager instance = new DataManager();

        public static DataManager Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Private, so no other instance can be created.
        /// </summary>
        private DataManager() { }

        /// <summary>
        /// 設定データ
        /// </summary>
        public IDataStore<SettingData> SettingDataStore { get; } = new DataStore<SettingData>(data => data);

        /// <summary>
        /// NWST（通信設定）
        /// </summary>
        public IDataStore<NwstBox> NwstBoxDataStore { get; } = new DataStore<NwstBox>(box => box.Id, NwstBox.IsMatchBox);

        /// <summary>
        /// ACTS（機能設定）
        /// </summary>
        public IDataStore<ActsBox> ActsBoxDataStore { get; } = new DataStore<ActsBox>(box => box.Id, ActsBox.IsMatchBox);

        /// <summary>
        /// 表示・編集中の NSET
        /// </summary>
        public NsetBox SavedNset { get; set; }

        /// <summary>
        /// 起動時のデータ復元で見つかったエラー
        /// </summary>
        public ENSTError initializeDataError { get; } = new ENSTError(ENSTError.ERROR_CODE.ENST_ERROR_OK);
    }
}
