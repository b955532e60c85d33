/*
 * Handles the on-screen buttons. These are a pause toggle that removes the ball and shows the
 * resume button, a resume button, and a hidden high-score reset that fires on every tenth press.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ButtonManager : MonoBehaviour
{
    /// <summary>
    /// 途中から再スタートボタン
    /// ゲーム開始前は不要だから、開始後に表示
    /// </summary>
    public GameObject ReStBtn;

    /// <summary>
    /// ハイスコアクリア発動する回数
    /// </summary>
    private int ClearCount;

    /// <summary>
    /// ハイスコアクリア実行判定　true:実行
    /// </summary>
    internal static bool IsStatusOpen = false;

    // Start is called before the first frame update
    void Start()
    {
        if (ReStBtn != null)
        {
            ReStBtn.SetActive(false);
        }
        ClearCount = 0;
    }

    /// <summary>
    /// ⏸再生ボタン
    /// </summary>
    public void PauseButton_Click()
    {
        // ゲーム開始していない場合は、一時停止機能は不要なので何もしない
        // Pause removes the ball, so while paused a second press goes on to resume.
        if (!GameObject.FindWithTag("Ball") && !GameManager.IsPause)
        {
            return;
        }

        if(Time.timeScale == 0f)
        {
            ReStBtn.SetActive(false);
            GameManager.ReStart();            
        }
        else
        {
            ReStBtn.SetActive(true);
            GameManager.Pause();
        }                
    }

    /// <summary>
    /// 再開ボタン
    /// </summary>
    public void ReStartButton_Click()
    {        
        if (Time.timeScale == 0f)
        {
            ReStBtn.SetActive(false);
            GameManager.ReStart();            
        }
    }

    /// <summary>
    /// ハイスコアをクリアする
    /// </summary>
    public void HSClearButton_Click()
    {
        ClearCount++;

        // Writes 0 under the same PlayerPrefs key that GameManager uses, and zeroes
        // StartHightScore so the start screen compares against the cleared score. The counter is
        // an instance field and restarts at 0 whenever the scene loads.
        if(ClearCount >= 10)
        {
            PlayerPrefs.SetInt("HightScore", 0);
            GameStartDirector.StartHightScore = 0;
            ClearCount = 0;
            IsStatusOpen = true;
        }
    }
}
