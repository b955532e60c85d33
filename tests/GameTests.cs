/*
 * One test a job of shared/JOBS.md, then the rules those jobs rest on. Each runs the scripts as the
 * example host joins them: its scenes, the stand-in's frames and its input. The game's state is
 * static, so the tests run one at a time and each starts from the start screen with it reset.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit builds a new instance for each test, so this constructor runs before every test and resets
/// all the static game state the previous test may have changed; Dispose hands the console back
/// afterwards.
/// </summary>
public class GameTests : IDisposable
{
    /// <summary>
    /// The file name includes the process id, so test runs in separate processes never share a
    /// prefs file. The constructor deletes it, so each test starts with no stored high score.
    /// </summary>
    static readonly string prefs = Path.Combine(Path.GetTempPath(), $"game-tests-{Environment.ProcessId}.txt");
    /// <summary>
    /// These are screen clicks passed to Program.Execute. The tests rely on InField launching a
    /// ball in PlayScene, OutsideField being refused there, and StartButton loading PlayScene from
    /// the start screen.
    /// </summary>
    const string InField = "click 300 300", OutsideField = "click 300 990", StartButton = "click 300 350";

    /// <summary>
    /// Captures everything written to the console from the constructor on, so Logged can count the
    /// ad SDK's lines; the original writer is kept to be restored in Dispose.
    /// </summary>
    readonly StringWriter log = new StringWriter();
    readonly TextWriter console = Console.Out;

    public GameTests()
    {
        // The variable is set before the file is deleted and before Program.Start, so the first
        // PlayerPrefs read in a test finds nothing stored.
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        File.Delete(prefs);
        GameManager.IsGameOver = GameManager.IsGameClear = GameManager.IsGameStart = false;
        GameManager.IsPlayOut = GameManager.IsPause = GameManager.IsStageClear = false;
        GameManager.Score = GameManager.HightScore = GameManager.stageId = 0;
        GameManager.LifeBall = 3;
        // Minus one makes the next Program.Start behave like a launch, taking the stored score as
        // the baseline for the new-high-score highlight.
        GameStartDirector.StartHightScore = -1;
        GoogleAdMob_Manager.IsGoogleAdMob = GoogleAdMob_Manager.IsInterstitialAd = true;
        GoogleAdMob_Manager.IsInters = false;
        GoogleAdMob_Interstitial.SetAdStatusDefault();
        Assets.Scripts.CommonData.IsAdMobInit = false;
        // Reflection clears the private static banner and interstitial fields, so no ad object
        // from an earlier test is reused.
        foreach (string ad in new[] { "banner", "interstitial" })
            typeof(GoogleAdMob_Manager).GetField(ad, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // Game over and lost-ball tests leave time stopped at zero, so it is restarted here.
        Time.timeScale = 1;
        // The console is redirected before Program.Start so the SDK initialisation lines from the
        // first launch are counted too.
        Console.SetOut(log);
        Program.Start();
        // Emptied after the start screen is up, so sound assertions see only what the test itself
        // triggers.
        AudioSource.played.Clear();
    }

    public void Dispose() => Console.SetOut(console);

    /// <summary>
    /// Returns the host's output for the command; tests search it for the "sounds:" line it
    /// reports.
    /// </summary>
    static string Do(string command) => Program.Execute(command);
    static string Scene => SceneManager.GetActiveScene().name;
    static string Label(string name) => GameObject.Find(name).GetComponent<TMP_Text>().text;
    static GameObject Ball => GameObject.FindWithTag("Ball");
    static Rigidbody Body => Ball.GetComponent<Rigidbody>();
    static int Count(string tag) => GameObject.FindGameObjectsWithTag(tag).Length;
    /// <summary>
    /// A six-digit hex RGB string such as "313E79", compared against the stage colours.
    /// </summary>
    static string Background => ColorUtility.ToHtmlStringRGB(Camera.main.backgroundColor);
    /// <summary>
    /// Counts every captured line containing the text, across all output since the constructor.
    /// </summary>
    int Logged(string line) => log.ToString().Split('\n').Count(l => l.Contains(line));

    /// <summary>From the start screen into PlayScene at the stage, and the ball launched.</summary>
    static void Play(int stage = 0)
    {
        // Must be set before the start button, since the stage is built as PlayScene loads. Id 0
        // is shown as "Stage:1".
        GameManager.stageId = stage;
        Do(StartButton);
        Do(InField);
    }

    static void Fly(float x, float y, float vx, float vy)
    {
        // Moves the ball and replaces its velocity directly. The ball stays at z 0 like the rest
        // of the field.
        Ball.transform.position = new Vector3(x, y, 0);
        Body.velocity = new Vector3(vx, vy, 0);
    }

    static void StepUntil(Func<bool> done)
    {
        // Gives up after 300 frames, so a condition that is never met fails the assertion instead
        // of looping forever.
        for (int i = 0; i < 300 && !done(); i++) EngineLoop.Step();
        Assert.True(done());
    }

    /// <summary>Sends the ball up into the block from just below it.</summary>
    static void Hit(GameObject block)
    {
        int score = GameManager.Score;
        // Starts the ball 0.45 below the block centre, moving straight up at 15.
        Fly(block.transform.position.x, block.transform.position.y - 0.45f, 0, 15);
        // Stops on a score change or once the ball turns down. The second exit covers a hit that
        // scores nothing, such as the first hit on Block06.
        StepUntil(() => GameManager.Score != score || Body.velocity.y < 0);
        // One more frame, so whatever the hit sets off in the next frame is done before the caller
        // asserts.
        EngineLoop.Step();
    }

    /// <summary>
    /// Blocks are prefab clones named like "Block01(Clone)". This takes the lowest one with the
    /// prefix, and First throws if the stage has none.
    /// </summary>
    static GameObject Block(string name) =>
        GameObject.FindGameObjectsWithTag("Block").Where(b => b.name.StartsWith(name)).OrderBy(b => b.transform.position.y).First();

    /// <summary>Drops a ball below the paddle into the bottom wall.</summary>
    static void LoseBall()
    {
        int lives = GameManager.LifeBall;
        // Starts below the paddle at y -8.7, moving down, so only the bottom wall can be hit.
        Fly(3, -8.7f, 0, -15);
        StepUntil(() => GameManager.LifeBall < lives);
        EngineLoop.Step();
    }

    static void ClearBlocks()
    {
        // After removing every block, three frames let the game notice that none are left and run
        // its stage-clear or all-clear handling.
        foreach (GameObject block in GameObject.FindGameObjectsWithTag("Block")) UnityEngine.Object.Destroy(block);
        for (int frame = 0; frame < 3; frame++) EngineLoop.Step();
    }

    static void AssertVelocity(float x, float y)
    {
        // Compares to two decimal places, so values like 14.97 match.
        Assert.Equal(x, Body.velocity.x, 2);
        Assert.Equal(y, Body.velocity.y, 2);
    }

    // Job 1, and the highlight only for a raised high score.
    [Fact]
    public void StartScreen_ShowsTheHighScore_AndHighlightsOnlyARaisedOne()
    {
        // First launch with 1200 stored: plain text. A second start with the same stored score
        // stays plain.
        PlayerPrefs.SetInt("HightScore", 1200);
        GameStartDirector.StartHightScore = -1; // a launch with 1200 stored
        Program.Start();
        Assert.Equal("Hight Score:1200", Label("HightScoreText"));
        Program.Start();
        Assert.Equal("Hight Score:1200", Label("HightScoreText"));
        // Only a stored score above the launch baseline is shown as new, in the colour FFC800.
        PlayerPrefs.SetInt("HightScore", 1500);
        Program.Start();
        TMP_Text label = GameObject.Find("HightScoreText").GetComponent<TMP_Text>();
        Assert.Equal("New Hight Score! 1500", label.text);
        Assert.Equal("FFC800", ColorUtility.ToHtmlStringRGB(label.color));
    }

    // Job 2
    [Fact]
    public void StartButton_LoadsPlayScene_AndAClickElsewhereDoesNothing()
    {
        // This click lands on the start screen but off the button.
        Do("click 300 800");
        Assert.Equal("StartScene", Scene);
        Do(StartButton);
        Assert.Equal("PlayScene", Scene);
    }

    // Job 3
    [Fact]
    public void PlayScene_SetsUpTheStage()
    {
        PlayerPrefs.SetInt("HightScore", 900);
        Do(StartButton);
        // Stage id 0 is shown as Stage 1, and the high score is read from the stored prefs.
        Assert.Equal("Stage:1   Score:0   HighScore:900", Label("ScoreText"));
        // One "* " per spare ball, so three balls give "* * * ".
        Assert.Equal("* * * ", Label("LifeText"));
        Assert.Equal("Click Start !", Label("MessageText"));
        Assert.Equal("313E79", Background);
        Assert.Equal(16, GameObject.Find("Blocks").transform.childCount);
    }

    /// <summary>
    /// Each block is rendered as name@x,y to two decimals and sorted, so the comparison ignores
    /// creation order.
    /// </summary>
    static string[] Layout() => GameObject.FindGameObjectsWithTag("Block")
        .Select(b => $"{b.name}@{b.transform.position.x:F2},{b.transform.position.y:F2}").OrderBy(s => s).ToArray();

    /// <summary>
    /// Reads the map as 72 characters, six rows of twelve; digits 1 to 7 pick prefab Block0N and
    /// anything else leaves a gap. Index 13 is column 1, row 1, so x = 1*0.9-5 = -4.10 and y =
    /// 1*0.61+0.7 = 1.31; rows rise from y 0.70.
    /// </summary>
    static string[] Expected(string map) => Enumerable.Range(0, 72).Where(i => map[i] >= '1' && map[i] <= '7')
        .Select(i => $"Block0{map[i]}(Clone)@{i % 12 * 0.9f - 5f:F2},{i / 12 * 0.61f + 0.7f:F2}").OrderBy(s => s).ToArray();

    /// <summary>
    /// Reads the public static field mapData{id} by name, so each of the twenty maps is checked
    /// without naming it.
    /// </summary>
    static string Map(int id) => (string)typeof(MapData).GetField("mapData" + id).GetValue(null);

    [Fact]
    public void EveryStage_LaysTheBlocksItsMapNames_InItsColour()
    {
        // Colours repeat every five stages, chosen by id % 5.
        string[] colours = { "313E79", "38541C", "542614", "353535", "562855" };
        for (int id = 0; id < 20; id++)
        {
            GameManager.stageId = id;
            // Loaded directly rather than through the start button; two frames let the stage build
            // its blocks.
            SceneManager.LoadScene("PlayScene");
            EngineLoop.Step();
            EngineLoop.Step();
            Assert.Equal(Expected(Map(id)), Layout());
            // Every block must be a child of Blocks.
            Assert.Equal(Layout().Length, GameObject.Find("Blocks").transform.childCount);
            Assert.Equal(colours[id % 5], Background);
        }
    }

    [Fact]
    public void StageIdPastTheLast_FallsBackToTheLastLayout_AndTheFirstColour()
    {
        // Id 20 is past the last map, so the layout of map 19 is used, with colour 0 from the
        // five-colour cycle.
        GameManager.stageId = 20;
        Do(StartButton);
        Assert.Equal(Expected(MapData.mapData19), Layout());
        Assert.Equal("313E79", Background);
    }

    // Job 4
    [Fact]
    public void ClickInTheField_LaunchesABallFromThePaddle()
    {
        Do(StartButton);
        Do(OutsideField);
        Assert.Equal(0, Count("Ball"));
        Assert.Equal("Click Start !", Label("MessageText"));
        // The launch reports the paddle sound in the command's own output.
        Assert.Contains("sounds: Paddle", Do(InField));
        Assert.Equal(string.Empty, Label("MessageText"));
        Assert.Equal(0, Ball.transform.position.x, 0);
        Assert.Equal(-7, Ball.transform.position.y, 0);
        // Launched from the paddle at (0, -7) up and to the right at (15, 15).
        AssertVelocity(15, 15);
    }

    [Fact]
    public void IsPlayAreaClick_RefusesClicksPastEachWall()
    {
        Do(StartButton);
        // Each click lies one unit past a side, so x from -12 to 612 and y from 38 to 912 are the
        // accepted range, and the corner click (-12, 38) is inside it.
        foreach (string click in new[] { "click -13 500", "click 613 500", "click 300 913", "click 300 37" })
        {
            Do(click);
            Assert.False(GameManager.IsGameStart, click);
        }
        Do("click -12 38");
        Assert.True(GameManager.IsGameStart);
    }

    // Job 5
    [Fact]
    public void Ball_BouncesOffTheEdgeAndWalls_AndThePaddleReAimsIt()
    {
        Play();
        // Right screen edge, almost level: turned back and steepened.
        Fly(5.9f, -3, 15, 1);
        EngineLoop.Step();
        // Turned back, with x at -14.97, and its up speed raised from 1 to 13.5.
        AssertVelocity(-14.97f, 13.5f);
        // Top wall.
        Fly(0, 7.7f, 0, 15);
        StepUntil(() => Body.velocity.y < 0);
        AssertVelocity(0, -15);
        // Paddle, right of centre: sent away from the paddle's centre at the same speed.
        AudioSource.played.Clear();
        Fly(0.5f, -6.5f, 0, -15);
        StepUntil(() => AudioSource.played.Contains("Paddle"));
        // Expected paddle bounce: the direction from the paddle centre (0, -7) to the ball, scaled
        // to 15.
        Vector3 aim = (Ball.transform.position - new Vector3(0, -7, 0)).normalized * 15;
        AssertVelocity(aim.x, aim.y);
        Assert.True(Body.velocity.x > 0);
    }

    [Fact]
    public void BallSpeedCheck_ClampsTheSpeed_AndSteepensAllButExactlyUprightFlight()
    {
        Play();
        // The expected 10.61 is 15·cos 45°, the (30, 30) speed clamped to 15. y comes back as
        // -13.5 rather than -10.61.
        Fly(0, 7.5f, 30, 30);
        StepUntil(() => Body.velocity.y < 0);
        AssertVelocity(10.61f, -13.5f);
        // Straight up at 40 is only clamped, returning at (0, -15).
        Fly(0, 7.5f, 0, 40);
        StepUntil(() => Body.velocity.y < 0);
        AssertVelocity(0, -15);
    }

    [Fact]
    public void BallAngleCheck_ReAimsOnlyOnThePaddle()
    {
        Play();
        AudioSource.played.Clear();
        // A top-wall bounce with x at 1 keeps x at 1 and gives y -13.5, with no paddle sound.
        Fly(5.5f, 7.5f, 1, 15);
        StepUntil(() => Body.velocity.y < 0);
        AssertVelocity(1, -13.5f);
        Assert.Empty(AudioSource.played);
        // A block bounce leaves straight-up flight at (0, -15), and the only sound is Block.
        Hit(Block("Block01"));
        AssertVelocity(0, -15);
        Assert.Equal(new[] { "Block" }, AudioSource.played);
    }

    // Job 6
    [Fact]
    public void BlockHit_RemovesIt_AndScores100_AndTheHighScoreFollows()
    {
        Play();
        Hit(Block("Block01"));
        Assert.Equal(15, Count("Block"));
        // The high score starts at 0, so it rises with the score to 100.
        Assert.Equal("Stage:1   Score:100   HighScore:100", Label("ScoreText"));
        Assert.Contains("Block", AudioSource.played);
    }

    [Fact]
    public void Block06_NeedsASecondHit_AndScores200()
    {
        // Stage id 2 has a Block06 and a Block07. Assert.True on a GameObject uses Unity's
        // liveness check.
        Play(2);
        GameObject block = Block("Block06");
        Hit(block);
        Assert.True(block);
        Assert.Equal(0, GameManager.Score);
        Hit(block);
        Assert.False(block);
        Assert.Equal(200, GameManager.Score);
    }

    [Fact]
    public void Block07_AddsASpareAndAnExtraBall_AndLosingOneOfTwoBallsPlaysOn()
    {
        Play(2);
        // One hit on Block07 gives 600, a fourth spare ball and a second ball. The extra frame
        // lets the new ball appear.
        Hit(Block("Block07"));
        EngineLoop.Step();
        Assert.Equal(600, GameManager.Score);
        Assert.Equal("* * * * ", Label("LifeText"));
        Assert.Equal(2, Count("Ball"));
        Assert.Contains("ItemGet", AudioSource.played);
        // Losing one of two balls costs a spare but keeps time running and shows no message.
        LoseBall();
        Assert.Equal(1, Count("Ball"));
        Assert.Equal("* * * ", Label("LifeText"));
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(string.Empty, Label("MessageText"));
    }

    // Job 7
    [Fact]
    public void StageClear_AwardsTheBonus_AndAClickLoadsTheNextStage()
    {
        Play(9);
        // With two spare balls at stage id 9, clearing gives 1000 from a score of 0.
        GameManager.LifeBall = 2;
        ClearBlocks();
        Assert.Equal("Clear !\nClick Next Stage.", Label("MessageText"));
        Assert.Equal(1000, GameManager.Score);
        Assert.True(GameObject.Find("Particle Clear"));
        Assert.Equal(0, Count("Ball"));
        Assert.Contains("StageClear", AudioSource.played);
        // The click both loads stage id 10 (shown as 11, using map 10 and colour 10 % 5 = 0) and
        // launches. A frame later the ball moves at (16, 16) rather than 15.
        Assert.Contains("Paddle", Do(InField));
        Assert.Equal("Stage:11   Score:1000   HighScore:1000", Label("ScoreText"));
        Assert.Equal("* * ", Label("LifeText"));
        Assert.Equal(Expected(MapData.mapData10), Layout());
        Assert.Equal("313E79", Background);
        Assert.Equal(string.Empty, Label("MessageText"));
        EngineLoop.Step();
        AssertVelocity(16, 16);
    }

    [Fact]
    public void ClearingTheStageBeforeTheLast_IsAStageClear()
    {
        // Id 18 is the stage before the last, so clearing it is a stage clear, not an all clear.
        Play(18);
        ClearBlocks();
        Assert.True(GameManager.IsStageClear);
        Assert.False(GameManager.IsGameClear);
        Assert.Equal("Clear !\nClick Next Stage.", Label("MessageText"));
    }

    // Job 8
    [Fact]
    public void AllClear_SavesTheHighScore_ResetsTheGame_AndReturnsToTheStart()
    {
        Play(19);
        // Score 500 with one spare ball ends as 2500 stored. After that the score, stage and spare
        // balls are reset to 0, 0 and 3.
        GameManager.Score = 500;
        GameManager.LifeBall = 1;
        ClearBlocks();
        TMP_Text message = GameObject.Find("MessageText").GetComponent<TMP_Text>();
        Assert.Equal("ALL Clear !!", message.text);
        Assert.Equal("27E078", ColorUtility.ToHtmlStringRGB(message.color));
        Assert.True(GameObject.Find("Particle GameClear"));
        Assert.Equal(2500, PlayerPrefs.GetInt("HightScore"));
        Assert.Equal((0, 0, 3), (GameManager.Score, GameManager.stageId, GameManager.LifeBall));
        // Still in PlayScene at 4.9 s, and back at the start screen by 5.1 s.
        EngineLoop.Run(4.9f);
        Assert.Equal("PlayScene", Scene);
        EngineLoop.Run(0.2f);
        Assert.Equal("StartScene", Scene);
    }

    // Job 9
    [Fact]
    public void LostBall_CostsASpareBall_AndAClickRelaunches()
    {
        Play();
        LoseBall();
        Assert.Equal("* * ", Label("LifeText"));
        Assert.Equal("!\nClick Start.", Label("MessageText"));
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("PlayOut", AudioSource.played);
        Do(InField);
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, Count("Ball"));
        Assert.Equal(string.Empty, Label("MessageText"));
    }

    // Job 10, with the interstitial: it shows a second after the last ball, the start screen follows,
    // and the next game has three spare balls and ends again at its third lost ball.
    [Fact]
    public void GameOver_ShowsTheInterstitial_ThenTheStart_AndTheNextGameHasThreeBalls()
    {
        // Two games in a row check that the second also starts with three spare balls, and that
        // one interstitial close is logged per game.
        for (int game = 0; game < 2; game++)
        {
            Play();
            Assert.Equal("* * * ", Label("LifeText"));
            Hit(Block("Block01"));
            LoseBall();
            Do(InField);
            LoseBall();
            Do(InField);
            LoseBall();
            TMP_Text message = GameObject.Find("MessageText").GetComponent<TMP_Text>();
            Assert.Equal("Game Over !", message.text);
            Assert.Equal("FF842F", ColorUtility.ToHtmlStringRGB(message.color));
            Assert.Contains("GameOver", AudioSource.played);
            // At 0.9 s no new close line has been logged. By 1.1 s the ad has closed and the start
            // screen is loaded.
            EngineLoop.Run(0.9f);
            Assert.Equal("PlayScene", Scene);
            Assert.Equal(game, Logged("Interstitial ad full screen content closed."));
            EngineLoop.Run(0.2f);
            Assert.Equal("StartScene", Scene);
            Assert.Equal(game + 1, Logged("Interstitial ad full screen content closed."));
            // The 100 from the Block01 hit is the stored high score.
            Assert.Equal(100, PlayerPrefs.GetInt("HightScore"));
            Assert.Equal((0, 0), (GameManager.Score, GameManager.stageId));
        }
    }

    [Fact]
    public void GameOver_WithInterstitialsOff_ReturnsToTheStartAfterASecond()
    {
        // With interstitials off, the game over still returns to the start after one second
        // (between 0.8 and 1.0 s), and no show line is logged.
        GoogleAdMob_Manager.IsInterstitialAd = false;
        Play();
        GameManager.LifeBall = 1;
        // An extra ball still in play at the game over, that falls after it, keeps the game over.
        UnityEngine.Object.Instantiate(GameManager.ball);
        LoseBall();
        LoseBall();
        // Time keeps running at this game over, unlike after a lost ball mid-game.
        Assert.Equal(("Game Over !", 1f), (Label("MessageText"), Time.timeScale));
        EngineLoop.Run(0.8f);
        Assert.Equal("PlayScene", Scene);
        EngineLoop.Run(0.2f);
        Assert.Equal("StartScene", Scene);
        Assert.Equal(0, Logged("Showing interstitial ad."));
        Do(StartButton);
        Assert.Equal("* * * ", Label("LifeText"));
    }

    // Job 11
    [Fact]
    public void Pause_RemovesTheBall_AndPauseOrResumeRelaunchesIt()
    {
        Do(StartButton);
        // Before a launch, pause does nothing: time runs and no ReStartButton appears.
        Do("press pause");
        Assert.Equal((1f, false), (Time.timeScale, GameObject.Find("ReStartButton") != null));
        Do(InField);
        // Both the pause and the resume button must undo the pause, and each relaunches a ball at
        // the paddle's height of -7.
        foreach (string resume in new[] { "press pause", "press resume" })
        {
            EngineLoop.Run(0.5f);
            Do("press pause");
            Assert.Equal(0, Count("Ball"));
            Assert.Equal(0, Time.timeScale);
            Assert.True(GameObject.Find("ReStartButton"));
            Do(resume);
            Assert.Equal(1, Time.timeScale);
            Assert.False(GameObject.Find("ReStartButton"));
            Assert.Equal(-7, Ball.transform.position.y, 0);
        }
    }

    // Job 12
    [Fact]
    public void HighScoreReset_StoresZeroAtTheTenthPress()
    {
        PlayerPrefs.SetInt("HightScore", 700);
        // Nine presses leave the stored score alone; the tenth stores 0.
        for (int press = 1; press < 10; press++) Do("press hsclear");
        Assert.Equal(700, PlayerPrefs.GetInt("HightScore"));
        Do("press hsclear");
        Assert.Equal(0, PlayerPrefs.GetInt("HightScore"));
    }

    // Job 13
    [Fact]
    public void KeyS_MutesAndUnmutes_AndKeyP_StopsAndRestartsTime()
    {
        Do(StartButton);
        Do("key S");
        // While muted, the launch output carries no "sounds:" line. The second S turns sound back
        // on, so PlayOut is recorded.
        Assert.DoesNotContain("sounds:", Do(InField));
        Do("key S");
        LoseBall();
        Assert.Contains("PlayOut", AudioSource.played);
        Do(InField);
        // P toggles time between 0 and 1.
        Do("key P");
        Assert.Equal(0, Time.timeScale);
        Do("key P");
        Assert.Equal(1, Time.timeScale);
    }

    // Job 14
    [Fact]
    public void Quit_StoresTheHighScore()
    {
        Play();
        Hit(Block("Block01"));
        // Quitting saves the 100 scored before it.
        EngineLoop.Quit();
        Assert.Equal(100, PlayerPrefs.GetInt("HightScore"));
    }

    // Job 15
    [Fact]
    public void Ads_InitialiseTheSdkOnce_AndLoadOneBannerView()
    {
        // The constructor's launch already initialised the SDK.
        Assert.True(Assets.Scripts.CommonData.IsAdMobInit);
        Do(StartButton);
        Program.Start();
        // Across three scene loads (start, play, start) the SDK is initialised once and one banner
        // view is created, but a banner ad is loaded for each of the three scenes.
        Assert.Equal(1, Logged("Mobile Ads SDK initialized."));
        Assert.Equal(1, Logged("Creating banner view"));
        Assert.Equal(3, Logged("Banner view loaded an ad with response"));
    }
}
