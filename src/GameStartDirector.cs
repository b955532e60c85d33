/*
 * Runs the start screen. It shows the stored high score, highlights it when it has risen above the
 * value remembered in the static StartHightScore, and loads PlayScene when a click lands on a 2D
 * collider tagged "Start".
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// スタート画面でハイスコアを表示する
/// </summary>
public class GameStartDirector : MonoBehaviour
{
    public TMP_Text txtPaly;
    /// <summary>
    /// ハイスコア表示タイトル
    /// </summary>
    public TMP_Text txtHightScoreInfo;
    /// <summary>
    /// ハイスコア
    /// </summary>
    public int HightScore { get; set; }
    internal static int StartHightScore { get; set; } = -1;

    private static string keyHightScore { get; set; } = "HightScore";

    // Start is called before the first frame update
    void Start()
    {
        // ボールの動作を安定させるために．初期処理
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 10;

        HightScore = PlayerPrefs.GetInt(keyHightScore);
        txtHightScoreInfo.text = "Hight Score:" + HightScore;

        // StartHightScore outlives scene loads, so it holds the score from the first visit; it is
        // -1 until then, as a stored score may be 0. The reset button sets it to 0, the cleared
        // score. For example, if the score is 1200 at first and 1500 after a game, the label is
        // recoloured and 1500 becomes the new reference.
        if (StartHightScore == -1)
        {
            // 初回起動は取得して、画面操作でなんどでもゲーム開始できるように更新は行わない
            StartHightScore = PlayerPrefs.GetInt(keyHightScore);
        }
        else
        {
            // ハイスコアを更新していたら表示可変
            if (StartHightScore < HightScore)
            {
                StartHightScore = HightScore;
                txtHightScoreInfo.color = new Color32(255, 200, 0, 255);
                txtHightScoreInfo.text = "New Hight Score! " + HightScore;
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Collider2D target = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            if (target && target.tag.Equals("Start"))
            {
                SceneManager.LoadScene("PlayScene");
            }
        }
    }
}
