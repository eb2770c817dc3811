using UnityEngine;

/// <summary>
/// Sits above the top centre of the screen. GameController sets a flag for each ball it wants;
/// each flag found set makes one ball from its prefab at this position and is cleared.
/// </summary>
public class BallBornController : MonoBehaviour
{
    public GameObject PrefabBola;
    public GameObject PrefabBolaRoja;
    public bool CreateOneBall;
    public bool CreateAnOneBall;
    public bool CreateRedBall;

    void FixedUpdate()
    {
        if (CreateOneBall)
        {
            Instantiate(PrefabBola, transform.position, Quaternion.identity);
            CreateOneBall = false;
        }
        // The second blue ball of a round, from the third win on.
        if (CreateAnOneBall)
        {
            Instantiate(PrefabBola, transform.position, Quaternion.identity);
            CreateAnOneBall = false;
        }
        if (CreateRedBall)
        {
            Instantiate(PrefabBolaRoja, transform.position, Quaternion.identity);
            CreateRedBall = false;
        }
    }
}
