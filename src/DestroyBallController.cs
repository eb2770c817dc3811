using UnityEngine;

/// <summary>
/// Wide trigger below the bottom of the screen. A blue ball that falls into it ends the game; a red
/// ball is only removed.
/// </summary>
public class DestroyBallController : MonoBehaviour
{
    public bool GAMEOVER;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "BallBlue")
        {
            GAMEOVER = true;
            Destroy(collision.gameObject);
        }
        if (collision.tag == "RedBall")
        {
            Destroy(collision.gameObject);
        }
    }
}
