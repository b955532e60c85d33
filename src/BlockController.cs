/*
 * Scores and removes a block when the ball hits it. Block06-named blocks need two hits and all
 * others go on the first; Block07-named blocks also grant a spare ball and spawn an extra ball.
 */
using UnityEngine;

public class BlockController : MonoBehaviour
{
    private int count;
    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// ブロックにあたったら消える
    /// </summary>
    /// <param name="collision"></param>
    private void OnCollisionEnter(Collision collision)
    {
        // gameObjectに含まれているオブジェクト名を取得
        count++;
        // Destroy takes effect at the end of the frame, so the Block07 check below still runs, and
        // a Block07 block scores point100 and point500 together.
        if (gameObject.name.StartsWith("Block06"))
        {
            // 二回当たったら消える
            if (count == 2)
            {
                GameManager.Score += GameManager.point200;
                GameManager.UpdateScoreDisp();
                Destroy(gameObject);
            }
        }
        else
        {
            GameManager.Score += GameManager.point100;
            GameManager.UpdateScoreDisp();
            Destroy(gameObject);
        }
        // ボールを追加ブロック（増殖作戦なので強制終了条件あり）
        if (gameObject.name.StartsWith("Block07"))
        {
            GameManager.AudioItemGet();
            GameManager.Score += GameManager.point500;
            GameManager.LifeBall++;
            GameManager.UpdateScoreDisp();
            GameManager.UpdateLifeDisp();
            Instantiate(GameManager.ball);
        }
    }
}
