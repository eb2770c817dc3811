/*
 * A ball that is launched upward and beeps faster as its fuse runs down. When the fuse runs out it
 * explodes in place and sets the shared game-over flag on GameController.
 */
using UnityEngine;

public class RedBallController : MonoBehaviour
{
    AudioSource MySource;
    public AudioClip Pong;
    public AudioClip ExplosionA;
    public float ExplosionTime;
    float time1;
    Light MyLight;
    ParticleSystem MyPS;
    public GameObject AnimO;
    bool Explosion;
    private GameObject GCO;
    private GameController GC;
    private Rigidbody2D MyRB2D;
    Vector3 PosE;
    Quaternion RotE;
    void Start()
    {
        MySource = GetComponent<AudioSource>();
        time1 = ExplosionTime;
        MyLight = GetComponent<Light>();
        MyPS = GetComponent<ParticleSystem>();
        MyPS.Stop();
        AnimO.SetActive(false);
        GCO = GameObject.FindGameObjectWithTag("Codigo");
        GC = GCO.GetComponent<GameController>();
        MyRB2D = GetComponent<Rigidbody2D>();
        // A single upward impulse of 16 is applied at spawn; gravity and collisions move it after
        // that.
        MyRB2D.AddForce(Vector2.up * 16, ForceMode2D.Impulse);
    }

    bool P50P = true;
    bool P50M = true;
    private void FixedUpdate()
    {
        // The fuse is tested as a percentage of ExplosionTime remaining. Above 50% it beeps every
        // second, with the first beep at once. Below 50% it switches to every 0.3 s. For example,
        // with ExplosionTime 4 the faster beeping starts with 2 s left and the ball explodes after
        // 4 s. Each switch happens once because of P50P and P50M.
        time1 -= Time.deltaTime;
        if((time1 / ExplosionTime)*100 > 50 && P50P)
        {
            InvokeRepeating("ReproPong",0,1);
            P50P = false;
        }
        if((time1/ ExplosionTime)*100 < 50 && !P50P && P50M)
        {
            CancelInvoke("ReproPong");
            InvokeRepeating("ReproPong",0,.3f);
            P50M = false;
        }
        // The explosion turns off motion and gravity and moves the ball back to PosE, its position
        // on the step before. The return skips that step's PosE update. Explosion keeps this block
        // from running twice.
        if((time1 / ExplosionTime) * 100 < 0 && !Explosion)
        {
            MyLight.range = 50;
            MyLight.intensity = 5f;
            MyPS.Play();
            AnimO.SetActive(true);
            CancelInvoke("ReproPong");
            MySource.clip = ExplosionA;
            MySource.Play();
            Explosion = true;
            GC.GAMEOVERRED = true;
            MyRB2D.velocity = Vector2.zero;
            MyRB2D.gravityScale = 0;
            gameObject.transform.position = PosE;
            gameObject.transform.rotation = Quaternion.identity;
            MyRB2D.constraints = RigidbodyConstraints2D.FreezeRotation;
            return;
        }
        PosE = gameObject.transform.position;
        RotE = gameObject.transform.rotation;
    }
    void ReproPong()
    {
        MySource.clip = Pong;
        MySource.Play();
    }
    }
