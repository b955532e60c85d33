/*
 * Drives one ball. It spawns on the paddle and launches up and to the right, and it bounces off
 * the left and right screen edges in Update. On every physics contact its speed is reset to a
 * fixed value and its direction is re-aimed, and paddle and block contacts also play sounds
 * through GameManager's static methods.
 */
using UnityEngine;

public class BallController : MonoBehaviour
{
    float speed = 15.0f;
    Rigidbody myRigidbody;
    Transform myTransform;
    Transform blockTransform;
    AudioSource aud;
    float posWallR;
    float ballW;

    // Start is called before the first frame update
    void Start()
    {
        // 2024.7.19 実機でも動くように修正 画面の右端を取得
        posWallR = Camera.main.ScreenToWorldPoint(new Vector2(Screen.width, 0)).x;
        ballW = gameObject.transform.localScale.x / 2;

        GameObject target = GameObject.Find("Player");
        transform.position = target.transform.position;
        myRigidbody = GetComponent<Rigidbody>();
        // This is integer division, so stages 0–9 add nothing and stages 10–19 add 1; stage index
        // 12, for example, gives a speed of 16.
        speed += GameManager.stageId / 10;
        // The start vector (speed, speed) has a magnitude of about 1.41 × speed, and the first
        // BallSpeedCheck scales it back to speed.
        myRigidbody.velocity = new Vector3(speed, speed, 0);
        myTransform = transform;
        blockTransform = GameObject.Find("Blocks").transform;
        aud = GetComponent<AudioSource>();
    }

    private void Update()
    {
        Vector3 pos = gameObject.transform.position;
        float velW = myRigidbody.velocity.x;
        // The side edges are handled here, with -posWallR taken as the left edge. The direction
        // test stops a ball that still overlaps an edge on the next frame from being flipped back
        // again.
        if (0 < velW)
        {
            if (posWallR <= pos.x + ballW)
            {
                float velH = myRigidbody.velocity.y;
                myRigidbody.velocity = new Vector2(velW * -1, velH);
                BallSpeedCheck();
            }
        }
        if (velW < 0)
        {
            if (pos.x - ballW <= -posWallR)
            {
                float velH = myRigidbody.velocity.y;
                myRigidbody.velocity = new Vector2(velW * -1, velH);
                BallSpeedCheck();
            }
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        BallSpeedCheck();
        BallAngleCheck(collision);
    }
    /// <summary>
    /// ボールの速度調整
    /// </summary>
    private void BallSpeedCheck()
    {
        Vector3 velocity = myRigidbody.velocity;
        // Equal bounds make the magnitude exactly speed. Any vertical part smaller than speed is
        // then set to ±0.9 × speed: with speed 15, (15, 15) becomes (10.61, 10.61) and then
        // (10.61, 13.5), so the ball never travels almost level.
        float size = Mathf.Clamp(velocity.magnitude, speed, speed);
        myRigidbody.velocity = velocity.normalized * size;

        float adj = 0.9f;
        // ぴったり水平に近いと戻りが返ってこないので調整
        if (0f <= myRigidbody.velocity.y && myRigidbody.velocity.y < speed)
        {
            myRigidbody.velocity = new Vector3(myRigidbody.velocity.x, speed * adj, myRigidbody.velocity.z);
        }
        if (-speed < myRigidbody.velocity.y && myRigidbody.velocity.y < 0f)
        {
            myRigidbody.velocity = new Vector3(myRigidbody.velocity.x, -speed * adj, myRigidbody.velocity.z);
        }
    }
    /// <summary>
    /// ボールの角度調整
    /// </summary>
    /// <param name="collision"></param>
    private void BallAngleCheck(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            Vector3 paddlePos = collision.transform.position;
            // The direction runs from the paddle centre to the ball, so a hit right of centre
            // sends the ball up and to the right. The speed set by BallSpeedCheck just before is
            // kept.
            Vector3 ballPos = myTransform.position - paddlePos;
            Vector3 unit = ballPos.normalized;
            float ballSpeed = myRigidbody.velocity.magnitude;
            myRigidbody.velocity = unit * ballSpeed;
            Debug.Log("speed 補正:" + myRigidbody.velocity.y.ToString());

            GameManager.AudioPaddle();
        }
        else if (collision.gameObject.CompareTag("Block"))
        {
            GameManager.AudioBlock();
        }
    }
}
