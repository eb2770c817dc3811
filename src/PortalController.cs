/*
 * A portal component whose behaviour is driven by timers advanced on each physics step.
 * FixedUpdate runs the appearance, the pulse and the particle bursts, and it runs the shrink-out
 * once Mevoy is set. OnTriggerEnter2D reacts to tagged balls by writing into the GameController
 * found in Start, and it saves the score to PlayerPrefs under "Puntaje", the same key the shop
 * reads as its diamond count.
 */
using UnityEngine;

/// <summary>
/// Portal lifecycle: after a one-second delay it grows in, pulses its centre and light, counts blue
/// balls that enter (a diamond each) and flags game over for a red one. DesparecerPortal shrinks
/// it away.
/// </summary>
public class PortalController : MonoBehaviour
{
    /// <summary>
    /// Start needs an object tagged "Codigo" that carries a GameController. If there is none, GCO
    /// is null and the next line throws. The particles are stopped here so that they only play when
    /// a ball sets ActivarPart.
    /// </summary>
    private void Start()
    {
        particulas.Stop();
        myLight = GetComponent<Light>();
        MySource = GetComponent<AudioSource>();
        GCO = GameObject.FindGameObjectWithTag("Codigo");
        GC = GCO.GetComponent<GameController>();
    }
    public ParticleSystem particulas;
    public bool ActivarPart;
    public bool DesactivarPart;
    public float time1 = .5f;
    public float time2;
    public float time3;
    public float time4 = 1f;
    float time5;
    public float TiempoAparecer;
    Light myLight;
    public GameObject Dentro0;
    public GameObject Dentro1;
    public GameObject Dentro2;
    public AudioClip BolaDentroA;
    public AudioClip AparecerClip;
    AudioSource MySource;
    public bool ReproducirAp;
    private float Randx;
    private float Randy;
    private void FixedUpdate()
    {
        ///Movimiento aparicion del portal
        if(!Ap)
        {
            // time5 only counts while Ap is false, and the light is kept dark during the delay.
            time5 += Time.deltaTime;
            myLight.range = 0;
        }
        // time2 rises by 2 per second, so growing takes about half a second. Scale and light range
        // both go from 0 to about 7; for example, time2 = 0.5 gives scale 3.5. Setting Ap stops
        // the delay counter and starts the pulse section.
        if(time5 > 1f && time2 < 1)
        {
            time2 += Time.deltaTime * 2;
            gameObject.transform.localScale = new Vector3(time2 * 7, time2 * 7, time2 * 7);
            myLight.range = time2 * 7;
            Ap = true;
            // ReproducirAp makes the appearance clip play only once, although this block runs on
            // every step of the growth.
            if(!ReproducirAp)
            {
                MySource.clip = AparecerClip;
                MySource.Play();
                ReproducirAp = true;
            }
        }

        ///Movimiento de bola del centro
        if (Ap)
        {
            
            // time3 loops from 0 to 1 once per second and drives the pulse.
            if(time3 < 1)
            {
                time3 += Time.deltaTime * 1;
            }
            else
            {
                time3 = 0;
            }
            // During the first 0.15 of each cycle, Dentro0 grows from 0.85 to 1.0 and the light
            // range goes from 12.75 to 15. Between 0.15 and 0.85, both keep their last values.
            if(time3 < .15f)
            {
                Dentro0.transform.localScale = new Vector3(time3 + .85f, time3 + .85f, time3 + .85f);
                myLight.range = (time3 + .85f) * 15f;
            }
            // During the last 0.15, time4 counts down from 1 and Dentro0 shrinks with it until
            // time4 passes 0.85. The light range here is time3 × 7, about 6 to 7.
            if(time3 > .85f)
            {
                time4 -= Time.deltaTime;
                if(time4 > .85f)
                {
                    Dentro0.transform.localScale = new Vector3(time4 * 1, time4 * 1, time4 * 1);
                    myLight.range = time3 * 7f;
                }
            }
            // During the grow half time4 is set back to 1, ready for the next shrink from 1.0 to
            // 0.85.
            if(time3 < .15f)
            {
                time4 = 1;
            }
            // A trigger sets ActivarPart. Particles start once, then DesactivarPart hands the
            // burst over to the countdown below.
            if (ActivarPart)
            {
                particulas.Play();
                ActivarPart = false;
                DesactivarPart = true;
            }
            if (DesactivarPart && !ActivarPart)
            {
                time1 -= Time.deltaTime;
            }
            // After the 0.5 s countdown the burst stops. time1 is clamped to 0 so that this block
            // does not run again until the next ball sets it back to 0.5.
            if(time1 < 0)
            {
                DesactivarPart = false;
                particulas.Stop();
                time1 = 0;
            }
        }
        // This runs whether or not Ap is set. time9 drops by 14 per second from 7, so the portal
        // shrinks to nothing in about half a second before it is destroyed.
        if(Mevoy)
        {
            time9 -= Time.deltaTime * 14;
            gameObject.transform.localScale = new Vector3(time9,time9,time9);
            if(time9 < 0)
            {
                Destroy(gameObject);
            }
        }
    }
    public int BolasDentro;
    public bool Mevoy;
    public float time9 = 7;
    bool Ap;
    void OnTriggerEnter2D(Collider2D collision)
    {
        // Tags are compared as strings. Once a red ball has set Wrong, the success clip is skipped
        // so it cannot cut off the wrong-ball clip. Each blue ball adds 1 to the local count, to
        // GC.BDC and to GC.Puntaje, and the new score is saved at once.
        if(collision.tag == "BallBlue")
        {
            Destroy(collision.gameObject);
            ActivarPart = true;
            time1 = .5f;
            if(!Wrong)
            {
                MySource.clip = BolaDentroA;
                MySource.Play();
            }
            BolasDentro++;
            GC.BDC = GC.BDC + 1;
            GC.Puntaje = GC.Puntaje + 1;
            PlayerPrefs.SetInt("Puntaje", GC.Puntaje);
        }
        // A red ball sets the shared game-over flag on GameController. The same flag is set by a
        // red ball that explodes.
        if(collision.tag == "RedBall")
        {
            GC.GAMEOVERRED = true;
            Destroy(collision.gameObject);
            MySource.clip = WrongClip;
            MySource.Play();
            Wrong = true;
        }
    }
    GameObject GCO;
    GameController GC;
    public AudioClip WrongClip;
    public bool Wrong;
    /// <summary>
    /// Only sets the flag; FixedUpdate then does the shrinking and the destroy.
    /// </summary>
    public void DesparecerPortal()
    {
        Mevoy = true;
    }
}
