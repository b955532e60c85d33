/*
 * Ends a stage once the object this is attached to has no children left. It then awards a bonus,
 * shows the clear message and particles, and removes all balls. The last stage sets IsGameClear
 * and earlier stages set IsStageClear, and GameManager.Update acts on whichever is set.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// 全ブロック消したときの終了判定
/// </summary>
public class GameClear : MonoBehaviour
{
    private Transform myTransform;

    public TextMeshProUGUI gameClearMessage;

    private GameObject particleClear;
    private GameObject particleGameClear;
    // Start is called before the first frame update
    void Start()
    {        
        myTransform = transform;

        // GameObject.Find only finds active objects, so both particle objects must start active;
        // they are hidden here until a clear.
        particleClear = GameObject.Find("Particle Clear");
        particleClear.SetActive(false);

        particleGameClear = GameObject.Find("Particle GameClear");
        particleGameClear.SetActive(false);
    }

    private void Update()
    {
        // Setting IsStageClear and clearing IsGameStart keep this block from firing again on later
        // frames.
        if (GameManager.IsGameStart 
            && !GameManager.IsStageClear 
            && myTransform.childCount == 0)
        {
            // This is true only for stageId 19 with maxStageId 19 (19 < 20); stage 18 gives 19 <
            // 19 and a normal stage clear.
            if (GameManager.maxStageId < GameManager.stageId+1)
            {
                gameClearMessage.text = "ALL Clear !!";
                gameClearMessage.color = new Color32(39, 224, 120, 255);
                GameManager.Score += GameManager.point2000;
                GameManager.IsGameClear = true;
                GameManager.IsGameStart = false;

                GameManager.AudioGameClear();
                particleClear.SetActive(true);
                particleGameClear.SetActive(true);
            }
            else
            {
                gameClearMessage.text = "Clear !\nClick Next Stage.";
                GameManager.Score += GameManager.point1000;
                GameManager.IsStageClear = true;
                GameManager.IsGameStart = false;

                GameManager.AudioStageClear();
                particleClear.SetActive(true);
            }

            GameManager.UpdateScoreDisp();

            GameObject[] balls = GameObject.FindGameObjectsWithTag("Ball");
            foreach (GameObject ball in balls)
            {
                Destroy(ball);
            }            
        }
    }
}
