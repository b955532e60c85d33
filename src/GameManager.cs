/*
 * Holds the game state in static fields that outlive scene loads, and runs the play loop. Start
 * copies inspector references into statics so other scripts can use the static helpers, then
 * launches a ball or waits. Update reacts to flags set elsewhere: GameOver sets IsGameOver and
 * IsPlayOut, GameClear sets IsStageClear and IsGameClear, and clicks inside the walls start play,
 * relaunch a ball or go to the next stage. The high score is written to PlayerPrefs at game end,
 * at full clear and on quit.
 */
using System.Collections;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// ゲーム全体の管理
/// </summary>
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// スコアの表示テキスト
    /// </summary>
    public TextMeshProUGUI ScoreText;
    /// <summary>
    /// ライフの表示テキスト
    /// </summary>
    public TextMeshProUGUI LifeText;
    /// <summary>
    /// 各ゲームのメッセージの表示テキスト
    /// </summary>
    public TextMeshProUGUI MessageText;
    internal static TextMeshProUGUI txtScore;
    internal static TextMeshProUGUI txtLife;
    internal static TextMeshProUGUI txtMessage;

    /// <summary>
    /// ボールのゲームオブジェクト
    /// </summary>
    public GameObject gameBall;
    public static GameObject ball;

    /// <summary>
    /// パドルあたったとき
    /// </summary>
    public AudioClip SoundPaddle;
    /// <summary>
    /// ブロックあたったとき
    /// </summary>
    public AudioClip SoundBlock;
    /// <summary>
    /// 最終ステージクリアー時
    /// </summary>
    public AudioClip SoundGameClear;
    /// <summary>
    /// ゲームオーバー時
    /// </summary>
    public AudioClip SoundGameOver;
    /// <summary>
    /// ボールが落ちたとき
    /// </summary>
    public AudioClip SoundPlayOut;
    /// <summary>
    /// ステージクリアー時
    /// </summary>
    public AudioClip SoundStageClear;
    /// <summary>
    /// ブロック当ててアイテム獲得時
    /// </summary>
    public AudioClip SoundItemGet;
    /// <summary>
    /// AssetsのGameMenuにあるサウンドを代入しておく必要がある
    /// </summary>
    public static AudioClip S_Paddle;
    public static AudioClip S_Block;
    public static AudioClip S_GameClear;
    public static AudioClip S_GameOver;
    public static AudioClip S_PlayOut;
    public static AudioClip S_StageClear;
    public static AudioClip S_ItemGet;

    static AudioSource aud;

    /// <summary>
    /// ゲームオーバーかどうかを管理する
    /// </summary>
    internal static bool IsGameOver = false;
    /// <summary>
    /// ゲームクリアーかどうかを管理する
    /// </summary>
    internal static bool IsGameClear = false;
    /// <summary>
    /// ゲーム開始しているかどうかを判定する管理 true：開始中
    /// </summary>
    internal static bool IsGameStart = false;
    /// <summary>
    /// バー外にボールがおちたら true：落ちた
    /// </summary>
    internal static bool IsPlayOut = false;
    /// <summary>
    /// ポーズ中 true:ポーズ中
    /// </summary>
    public static bool IsPause = false;

    /// <summary>
    /// ステージクリア判定 true:クリア
    /// </summary>
    internal static bool IsStageClear = false;

    /// <summary>
    /// ゲームのステータス
    /// </summary>
    enum GameStatus
    {
        GameOver,
        GameClear,
        PlayOut,
        StageClear
    }

    /// <summary>
    /// PlayerPrefsのキー
    /// </summary>
    private static string keyHightScore { get; set; } = "HightScore";
    public static int Score { get; set; } = 0;
    public static int HightScore { get; set; } = 0;

    public static int point100 = 100;
    public static int point200 = 200;
    public static int point500 = 500;
    public static int point1000 = 1000;
    public static int point2000 = 2000;

    /// <summary>
    /// ステージID 各Mapデータは0から
    /// </summary>
    public static int stageId = startStageId;
    private static int startStageId = 0;
    /// <summary>
    /// 最大のステージID
    /// </summary>
    public static int maxStageId = 19;

    /// <summary>
    /// ボールのストック数
    /// </summary>
    private static int DefaultBallCount { get; } = 3;
    public static int LifeBall = DefaultBallCount;

    // Start is called before the first frame update
    void Start()
    {
        // ボールの動作を安定させるために．初期処理
        QualitySettings.vSyncCount = 0;
        // targetFrameRate is only honoured with vSyncCount 0. The ball's side-wall check runs once
        // per frame, so more frames mean less overshoot past the screen edge.
        Application.targetFrameRate = 180;

        ball = gameBall;
        S_Paddle = SoundPaddle;
        S_Block = SoundBlock;
        S_GameClear = SoundGameClear;
        S_GameOver = SoundGameOver;
        S_PlayOut = SoundPlayOut;
        S_StageClear = SoundStageClear;
        S_ItemGet = SoundItemGet;

        txtLife = LifeText;
        txtMessage = MessageText;
        txtScore = ScoreText;

        // 音量調整
        aud = GetComponent<AudioSource>();
        // All sounds play through this one AudioSource via PlayOneShot, so this volume and the
        // S-key mute apply to every effect.
        aud.volume = 0.1f;
        // 背景色 ステージごとに変更するので、５ステージごとに背景を同じにしてる
        SetBackGroundColor(GameManager.stageId);
        // ハイスコア取得
        HightScore = PlayerPrefs.GetInt(keyHightScore);
        // スコア表示
        UpdateScoreDisp();

        // ゲームスタート画面ならメッセージ非表示
        if (IsGameStart)
        {
            MessageText.text = string.Empty;
            Instantiate(ball);
            AudioPaddle();
        }
        else
        {
            MessageText.text = "Click Start !";
        }
        // GameEnd leaves LifeBall at 0, so the first PlayScene load after a game over restores the
        // spare balls here.
        if (IsGameOver)
        {
            IsGameOver = false;
            LifeBall = DefaultBallCount;
        }

        // Clears the flag that the previous scene's Update kept acting on until the start screen
        // loaded.
        IsGameClear = false;
        UpdateLifeDisp();
        UpdateScoreDisp();
    }

    /// <summary>
    /// ゲームオーバーのときは広告を表示して、ゲーム最初から
    /// </summary>
    void Update()
    {
        if (IsGameOver)
        {
            UpdateLifeDisp();

            // 広告の表示条件あり、残機０
            if (GoogleAdMob_Manager.IsGoogleAdMob && GoogleAdMob_Manager.IsInterstitialAd)
            {
                int status = GoogleAdMob_Interstitial.GetAdStatus();

                // Status 0 returns to the start screen and status 1 waits for the ad; any other
                // value does nothing here this frame.
                if (status == 0)
                {
                    IsGameOver = false;
                    GoogleAdMob_Interstitial.SetAdStatusDefault();
                    InitGame();
                    SceneManager.LoadScene("StartScene");
                }
                else if (status == 1)
                {
                    // 広告の表示を待っていたい
                    return;
                }
            }
            else
            {
                // GameEnd saves the high score and resets score and stage but not lives; the start
                // scene loads after one second.
                GameEnd();
                Invoke("DispStart", 1f);
            }
        }
        else
        {
            // ゲーム開始
            if (!IsGameStart && Input.GetMouseButtonDown(0) && IsPlayAreaClick() && !IsPause)
            {
                // This is reached only for a click inside the walls while not paused and not
                // already playing.
                IsGameStart = true;
                MessageText.text = string.Empty;

                UpdateLifeDisp();
                UpdateScoreDisp();

                // ボール配置
                Instantiate(ball);

                // ゲーム開始時効果音
                AudioPaddle();
            }
        }

        // GameOver sets IsPlayOut and freezes time after the last ball drops while lives remain. A
        // click inside the walls then unfreezes time and launches a new ball from the paddle.
        if (IsPlayOut && Input.GetMouseButtonDown(0) && IsPlayAreaClick() && !IsPause)
        {
            MessageText.text = string.Empty;
            Time.timeScale = 1f;
            Instantiate(ball);
            IsPlayOut = false;
        }

        // ゲームステージ クリアー
        if (IsStageClear && Input.GetMouseButtonDown(0) && IsPlayAreaClick())
        {
            // Score and lives are static, so they carry into the reloaded PlayScene. Start there
            // reads the incremented stageId for the layout, colour and ball speed.
            stageId++;
            MessageText.text = string.Empty;
            Time.timeScale = 1f;
            IsStageClear = false;

            SceneManager.LoadScene("PlayScene");
        }

        // 全ステージクリアー！
        if (GameManager.IsGameClear)
        {
            // InitGame saves the high score and resets score, stage and lives, and the start
            // screen follows after five seconds. IsGameClear is cleared by Start in the next
            // PlayScene.
            GameManager.InitGame();
            Invoke("DispStart", 5f);
        }

        // Sサウンドオン/オフ切り替え
        if (Input.GetKeyDown(KeyCode.S))
        {
            if (aud.mute)
            {
                aud.mute = false;
            }
            else
            {
                aud.mute = true;
            }
        }
        // 強制ポーズ オン/オフ切り替え
        if (Input.GetKeyDown(KeyCode.P))
        {
            // Unlike Pause, this freezes time without destroying the ball or setting IsPause.
            if (Time.timeScale == 0)
            {
                Time.timeScale = 1f;
            }
            else
            {
                Time.timeScale = 0;
            }
        }
    }

    /// <summary>
    /// 残機表示更新
    /// </summary>
    internal static void UpdateLifeDisp()
    {
        string life = string.Empty;
        // Adds one "* " per spare ball: 3 gives "* * * ", and 0 or less gives an empty label.
        for(int i= 0;i< LifeBall;i++)
            life += "* ";
        txtLife.text = life;
    }

    /// <summary>
    /// スコア表示更新
    /// </summary>
    internal static void UpdateScoreDisp()
    {
        // ハイスコア更新
        if (HightScore < Score)
        {
            // The high score follows the live score in memory; it is written to PlayerPrefs only
            // by InitGame, GameEnd and OnApplicationQuit.
            HightScore = Score;
        }
        // stageId is 0-based, so stage index 0 shows as "Stage:1".
        txtScore.text = $"Stage:{stageId+1}   Score:{Score}   HighScore:{HightScore}";
    }
    /// <summary>
    /// ゲーム初期化
    /// </summary>
    internal static void InitGame()
    {
        PlayerPrefs.SetInt(keyHightScore, HightScore);

        Score = 0;
        stageId = startStageId;
        // Unlike GameEnd, this also restores the ball stock.
        LifeBall = DefaultBallCount;
    }
    /// <summary>
    /// ゲーム終了時の処理
    /// </summary>
    internal static void GameEnd()
    {
        PlayerPrefs.SetInt(keyHightScore, HightScore);

        Score = 0;
        stageId = startStageId;
    }
    /// <summary>
    /// 効果音処理 パドル
    /// </summary>
    internal static void AudioPaddle()
    {
        aud.PlayOneShot(S_Paddle);
    }
    /// <summary>
    /// 効果音処理 ブロック
    /// </summary>
    internal static void AudioBlock()
    {
        aud.PlayOneShot(S_Block);
    }
    /// <summary>
    /// 効果音処理 ゲームオーバー
    /// </summary>
    internal static void AudioGameOut()
    {
        aud.PlayOneShot(S_PlayOut);
    }
    /// <summary>
    /// 効果音処理 ゲームクリア
    /// </summary>
    internal static void AudioGameClear()
    {
        aud.PlayOneShot(S_GameClear);
    }
    /// <summary>
    /// 効果音処理 ステージクリア
    /// </summary>
    internal static void AudioStageClear()
    {
        aud.PlayOneShot(S_StageClear);
    }
    /// <summary>
    /// 効果音処理 終了オーバー
    /// </summary>
    internal static void AudioGameOver()
    {
        aud.PlayOneShot(S_GameOver);
    }
    /// <summary>
    /// 効果音処理 アイテム獲得
    /// </summary>
    internal static void AudioItemGet()
    {
        aud.PlayOneShot(S_ItemGet);
    }

    IEnumerator CorStageClear()
    {
        // Does the same as the click path for stage clear in Update, after a one-second wait.
        // WaitForSeconds uses scaled time, so the wait does not advance while timeScale is 0.
        AudioStageClear();
        yield return new WaitForSeconds(1f);

        MessageText.text = string.Empty;
        IsStageClear = false;
        Time.timeScale = 1f;

        stageId++;
        SceneManager.LoadScene("PlayScene");
    }

    private void OnApplicationQuit()
    {
        PlayerPrefs.SetInt(keyHightScore, HightScore);
    }

    private void DispStart()
    {
        SceneManager.LoadScene("StartScene");
    }

    /// <summary>
    /// 画面をクリックしたときに、プレイエリアを判定する
    /// </summary>
    /// <returns></returns>
    private bool IsPlayAreaClick()
    {
        // クリックした座標
        Vector2 mousePos = Input.mousePosition;
        Vector3 clickWorldPos = Camera.main.ScreenToWorldPoint(mousePos);

        // 壁
        GameObject topWall = GameObject.Find("Wall_Top");
        GameObject rightWall = GameObject.Find("Wall_Right");
        GameObject leftWall = GameObject.Find("Wall_Left");
        GameObject bottomWall = GameObject.Find("Wall_Bottom");
        // The click must fall strictly between the centres of the left and right walls and between
        // the centres of the bottom and top walls. All four walls are found by name on every call,
        // so they must exist.
        if (leftWall.transform.position.x < clickWorldPos.x && clickWorldPos.x < rightWall.transform.position.x
            &&
            bottomWall.transform.position.y < clickWorldPos.y && clickWorldPos.y < topWall.transform.position.y)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 一時停止解除後にボールを生成する
    /// </summary>
    internal static void ReStart()
    {
        // The new ball starts at the paddle because BallController.Start moves it there, so
        // resuming relaunches the ball rather than continuing its old path.
        Time.timeScale = 1; // ゲーム再生() 1f
        IsPause = false;
        Instantiate(ball);
    }
    /// <summary>
    /// 一時停止してボール消す
    /// </summary>
    internal static void Pause()
    {
        // The ball is removed rather than frozen, and ReStart spawns a fresh one.
        Destroy(GameObject.FindWithTag("Ball"));
        IsPause = true;
        Time.timeScale = 0; // ゲーム停止
    }

    /// <summary>
    /// カメラの背景色を変更する
    /// </summary>
    /// <param name="stageId"></param>
    private void SetBackGroundColor(int stageId)
    {
        string colorCode = string.Empty;
        // Colours repeat every five stages, so stage index 12 uses the same colour as 2, 7 and 17.
        // Ids outside 0–19 get the first colour.
        switch (stageId)
        {
            case 0:
            case 5:
            case 10:
            case 15:
                colorCode = "#313E79"; //青
                break;
            case 1:
            case 6:
            case 11:
            case 16:
                colorCode = "#38541C";
                break;
            case 2:
            case 7:
            case 12:
            case 17:
                colorCode = "#542614"; //赤
                break;
            case 3:
            case 8:
            case 13:
            case 18:
                colorCode = "#353535"; //無色
                break;
            case 4:
            case 9:
            case 14:
            case 19:
                colorCode = "#562855";
                break;
            default:
                colorCode = "#313E79"; //初期値：青
                break;
        }
        ColorUtility.TryParseHtmlString(colorCode, out Color bgColor);
        Camera.main.backgroundColor = bgColor;
    }
}
