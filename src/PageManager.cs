/*
 * Holds the navigation state that all pages share through one instance: the page shown, where a
 * closing page returns (NextPage), and the page that opened the current one. Pages set NextPage
 * before popping and read it in Disappearing handlers, so the order of those writes matters. Two
 * flags pass the NWST new-entry mode and ACTS cancellation between screens.
 */
namespace CalsaRia
{
    /// <summary>
    /// 画面遷移状態の管理（シングルトン）
    /// </summary>
    public class PageManager
    {
        public enum PAGE_TYPE
        {
            PAGE_NONE,
            PAGE_TOP,
            PAGE_NETWORK,
            PAGE_NWST,
            PAGE_ACTS,
            PAGE_WIZARD,
            PAGE_CAMWFT,
            PAGE_CAMMAC,
        }

        private static PageManager instance = new PageManager();

        public static PageManager Instance
        {
            get { return instance; }
        }

        private PageManager() { }

        /// <summary>
        /// 表示中の画面
        /// </summary>
        public PAGE_TYPE CurrentPage { get; set; } = PAGE_TYPE.PAGE_NONE;

        /// <summary>
        /// 閉じた画面が戻る先（Disappearing の処理が参照する）
        /// </summary>
        public PAGE_TYPE NextPage { get; set; } = PAGE_TYPE.PAGE_NONE;

        /// <summary>
        /// 画面を開いた親画面
        /// </summary>
        public PAGE_TYPE ParentPage { get; set; } = PAGE_TYPE.PAGE_NONE;

        /// <summary>
        /// NWST 編集画面を新規作成で開いたか
        /// </summary>
        public bool IsNwstSettingNew { get; set; }

        /// <summary>
        /// ウィザードから開いた ACTS 編集がキャンセルされたか
        /// </summary>
        public bool IsActsSettingCancel { get; set; }
    }
}
