/*
 * Applies app-wide runtime settings once in Awake: frame rate, download cache limits and
 * single-touch input. It also keeps its GameObject alive across scene loads. Screen metrics are
 * held as static fields, and RuntimePlatformName gives the platform folder name used in asset
 * paths.
 */
using UnityEngine;

public class ApplicationManager : AbstractManager<ApplicationManager>
{
    public const int DefaultFPS = 60;
    public const int FPS = 60;

    /// <summary>
    /// スクリーンサイズ.
    /// </summary>
    public static float NativeScreenWidth  = 720;
    public static float NativeScreenHeight = 1280;

    /// <summary>
    /// １メートルあたりのピクセル数.
    /// </summary>
    public static float PixelPerMeter = 100;

    /// <summary>
    /// These equal the native size divided by PixelPerMeter (720 / 100 = 7.2, 1280 / 100 = 12.8, 1
    /// / 100 = 0.01). Nothing recomputes them, so they must be updated together with PixelPerMeter
    /// and the native size.
    /// </summary>
    public static float ScreenWidthPerMeter = 7.2f;
    public static float ScreenHeightPerMeter = 12.8f;
    public static float InversePixelPerMeter = 0.01f;

    #region 初期化
    private void Awake()
    {
        Application.targetFrameRate = FPS;

        // UniWeb Cacheの保存容量と日数を変更.
        Caching.maximumAvailableDiskSpace = 50 * 1024 * 1024 * 10;  // 500MB.
        Caching.expirationDelay = 60 * 60 * 24 * 60;                // 60日.

        // マルチタッチを無効化.
        Input.multiTouchEnabled = false;

        // シーンを切り替えても消さないように指定する.
        DontDestroyOnLoad(this.gameObject);
    }

    private void Start()
    {
        PluginSetStatusBarBounds.SetStatusBarBounds();
    }
    #endregion

    #region プラットフォーム名を取得する。

    /// <summary>
    /// Every platform other than iPhonePlayer, the editors included, gets "Android/".
    /// </summary>
    public static string RuntimePlatformName()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return "iOS/";
        }
        else
        {
            return "Android/";
        }
    }
    #endregion

    #region レビューページに飛ばす.
    /// <summary>
    /// ReviewのＵＲＬにダイレクトに移動させる.
    /// </summary>
    public void ShowReviewPage()
    {
        EtceteraAndroid.openReviewPageInPlayStore(false);
    }
    #endregion
}
