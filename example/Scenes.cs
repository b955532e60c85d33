/*
 * StartScene and PlayScene, built in code in place of Unity's scene files: the objects that the
 * scripts look up by name or tag and the inspector fields they read. Art is left out and sounds
 * are clips with a name only. The view is 12 units wide (x from -6 to 6) and 20 high, and the
 * walls stand just outside the field.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Each builder runs from SceneManager.Build at the end of a frame, after the old scene's objects
/// are removed, and the Start of what it makes runs on the next Step.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// This must run before the first LoadScene, since Build looks builders up by name; calling it
    /// again replaces both entries.
    /// </summary>
    public static void Register()
    {
        SceneManager.AddScene("StartScene", BuildStartScene);
        SceneManager.AddScene("PlayScene", BuildPlayScene);
    }

    static void BuildStartScene()
    {
        AddCamera();
        AddObject("GameStartDirector").AddComponent<GameStartDirector>().txtHightScoreInfo = AddLabel("HightScoreText");
        // A click at screen (300, 350) hits this box: y maps to (350 / 1000 × 2 − 1) × 10 = −3,
        // and the box covers pixels x 200 to 400 and y 320 to 380.
        GameObject start = AddObject("StartButton", 0, -3, 4, 1.2f);
        start.tag = "Start";
        // A 2D collider, so Physics2D.OverlapPoint finds it while the ball's physics step, which
        // checks only BoxCollider, ignores it.
        start.AddComponent<BoxCollider2D>();
        start.AddComponent<TextMeshProUGUI>().text = "Start";
        // It has no component and exists only so GameObject.Find sees it, which decides whether
        // the host offers press hsclear.
        AddObject("HSClearButton");
        AddObject("ButtonManager").AddComponent<ButtonManager>();
        AddObject("GoogleAdMob_Init").AddComponent<GoogleAdMob_Init>();
        AddObject("GoogleAdMob_Manager").AddComponent<GoogleAdMob_Manager>();
    }

    static void BuildPlayScene()
    {
        AddCamera();
        TextMeshProUGUI score = AddLabel("ScoreText");
        TextMeshProUGUI life = AddLabel("LifeText");
        TextMeshProUGUI message = AddLabel("MessageText");

        // Kept out of the scene, so it neither updates nor moves until it is instantiated; copies
        // take its 0.3 scale, tag and components.
        GameObject ball = GameObject.Prefab("Ball");
        ball.tag = "Ball";
        ball.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
        ball.AddComponent<Rigidbody>();
        ball.AddComponent<AudioSource>();
        ball.AddComponent<BallController>();

        // GameClear updates before GameManager: on the click that goes to the next stage, GameManager
        // sets IsGameStart again, and a later GameClear.Update would clear the emptied stage twice.
        AddObject("Blocks").AddComponent<GameClear>().gameClearMessage = message;
        BlockMap map = AddObject("BlockMap").AddComponent<BlockMap>();
        map.block01 = BlockPrefab("Block01");
        map.block02 = BlockPrefab("Block02");
        map.block03 = BlockPrefab("Block03");
        map.block04 = BlockPrefab("Block04");
        map.block05 = BlockPrefab("Block05");
        map.block06 = BlockPrefab("Block06");
        map.block07 = BlockPrefab("Block07");

        GameObject manager = AddObject("GameManager");
        manager.AddComponent<AudioSource>();
        GameManager game = manager.AddComponent<GameManager>();
        game.ScoreText = score;
        game.LifeText = life;
        game.MessageText = message;
        game.gameBall = ball;
        game.SoundPaddle = new AudioClip("Paddle");
        game.SoundBlock = new AudioClip("Block");
        game.SoundGameClear = new AudioClip("GameClear");
        game.SoundGameOver = new AudioClip("GameOver");
        game.SoundPlayOut = new AudioClip("PlayOut");
        game.SoundStageClear = new AudioClip("StageClear");
        game.SoundItemGet = new AudioClip("ItemGet");

        AddObject("Player", 0, -7, 2, 0.3f, "Player").AddComponent<BoxCollider>();

        // The walls are 0.5 thick, with inner faces at y = 8, x = ±6 and y = −9; the top and
        // bottom walls run from x = −6.5 to 6.5.
        AddObject("Wall_Top", 0, 8.25f, 13, 0.5f).AddComponent<BoxCollider>();
        AddObject("Wall_Left", -6.25f, 0, 0.5f, 20).AddComponent<BoxCollider>();
        AddObject("Wall_Right", 6.25f, 0, 0.5f, 20).AddComponent<BoxCollider>();
        GameObject bottom = AddObject("Wall_Bottom", 0, -9.25f, 13, 0.5f);
        bottom.AddComponent<BoxCollider>();
        // Sits on the bottom wall, so a ball touching that wall makes the physics step send
        // GameOver an OnCollisionEnter.
        GameOver gameOver = bottom.AddComponent<GameOver>();
        gameOver.ball = ball;
        gameOver.gameOverMessage = message;

        AddObject("Particle Clear");
        AddObject("Particle GameClear");
        AddObject("PauseButton");
        // ReStartButton is made here and starts active; the host offers resume only while an
        // active object of that name is found.
        AddObject("ButtonManager").AddComponent<ButtonManager>().ReStBtn = AddObject("ReStartButton");
        AddObject("GoogleAdMob_Manager").AddComponent<GoogleAdMob_Manager>();
    }

    static void AddCamera()
    {
        // The MainCamera tag is what Camera.main looks up; the stub's ViewportToWorldPoint ignores
        // the z of −10.
        GameObject camera = AddObject("Main Camera", 0, 0, 1, 1, "MainCamera");
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>().orthographicSize = 10;
    }

    /// <summary>
    /// Width and height become localScale, which the colliders take as the box size around the
    /// position; Wall_Left, at x = −6.25 with width 0.5, spans −6.5 to −6.
    /// </summary>
    static GameObject AddObject(string name, float x = 0, float y = 0, float width = 1, float height = 1, string tag = "Untagged")
    {
        var obj = new GameObject(name) { tag = tag };
        obj.transform.position = new Vector3(x, y, 0);
        obj.transform.localScale = new Vector3(width, height, 1);
        return obj;
    }

    /// <summary>
    /// Labels start empty and white, so the host prints none of them until a script gives it text.
    /// </summary>
    static TextMeshProUGUI AddLabel(string name) => AddObject(name).AddComponent<TextMeshProUGUI>();

    static GameObject BlockPrefab(string name)
    {
        // Block prefabs stay out of the scene, so the host's block count sees only placed copies,
        // each a 0.8 by 0.5 box.
        GameObject block = GameObject.Prefab(name);
        block.tag = "Block";
        block.transform.localScale = new Vector3(0.8f, 0.5f, 1);
        block.AddComponent<BoxCollider>();
        block.AddComponent<BlockController>();
        return block;
    }
}
