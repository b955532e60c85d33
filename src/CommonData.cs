/*
 * Values that the scripts share across scene loads. IsAdMobInit records that the Mobile Ads SDK has
 * been initialised, so that GoogleAdMob_Init starts it once per run.
 */
namespace Assets.Scripts
{
    /// <summary>
    /// 共通データ
    /// </summary>
    public static class CommonData
    {
        /// <summary>
        /// AdMobの初期化 true:初期化済み
        /// </summary>
        public static bool IsAdMobInit { get; set; } = false;
    }
}
