/*
 * Handles the ball reaching the bottom collider, and each hit costs one spare ball. At zero, or
 * below when an extra ball falls after that, it flags game over for GameManager and, when
 * interstitial ads are enabled, asks for an ad after one second. Otherwise, once no other ball is
 * left, it freezes time and sets IsPlayOut so that GameManager waits for a click to relaunch.
 */
using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 下部に当たったらボールをストック数だけ処理を繰り返す：ストック数の処理
/// </summary>
public class GameOver : MonoBehaviour
{
    public GameObject ball;
    public TextMeshProUGUI gameOverMessage;

    private DateTime stTime { get; set; } = DateTime.MinValue;
    private bool IsWait { get; set; } = false;
    // Start is called before the first frame update
    void Start()
    {
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Every ball counts here, including the extra balls from Block07 blocks.
        GameManager.LifeBall--;

        // ゲームオーバー
        if (GameManager.LifeBall <= 0)
        {
            GameManager.IsGameOver = true;
            GameManager.IsGameStart = false;
            gameOverMessage.text = "Game Over !";
            gameOverMessage.color = new Color32(255, 132, 47, 255);

            Destroy(collision.gameObject);

            GameManager.AudioGameOver();

            GameManager.UpdateLifeDisp();

            // 一定時間を経過したら、戻る
            if (GoogleAdMob_Manager.IsGoogleAdMob && GoogleAdMob_Manager.IsInterstitialAd)
            {
                // Invoke runs on scaled time, and timeScale is not zeroed on this path, so the
                // one-second delay elapses.
                Invoke("DispAd", 1f);
            }
        }
        // ボールが落ちたら、ストック数だけまた開始する
        else
        {
            Destroy(collision.gameObject);
            GameManager.UpdateLifeDisp();

            // バー外に落ちたボールだけ削除、Destroyの反映は数秒かかるから数えてもまだ１
            if (GameObject.FindGameObjectsWithTag("Ball").Count() > 1)
            {
                // With two balls in play and one falling, the count is still 2 here, so play
                // continues without the pause.
                return;
            }

            gameOverMessage.text = "!\nClick Start.";
            GameManager.AudioGameOut();

            // バーの外に落ちると、落ちた中前停止
            Time.timeScale = 0;
            GameManager.IsPlayOut = true;
        }
    }
    private void DispStart()
    {
        SceneManager.LoadScene("StartScene");
    }
    /// <summary>
    /// インタースティシャル広告を表示するための判定ON
    /// リスタートは広告後
    /// </summary>
    private void DispAd()
    {
        GoogleAdMob_Manager.IsInters = true;
    }
}
