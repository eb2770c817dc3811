/*
 * Turns a pointer press and hold into a drawn line. A press makes a new line instance from the
 * prefab set chosen in Start by the saved ColorLinea value. While the button is held, the stroke
 * grows point by point for up to 0.5 s, dropping particle and light prefabs along it and repeating
 * a sound clip. Update accepts input only inside the screen rectangles, at normal time scale and
 * while GameController reports no game over. DrawCounter allows three lines per round and drives
 * three indicator objects. GameController starts a countdown once the counter passes 2 and sets it
 * back to 0 when a round ends, which hides the indicators again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DrawLine : MonoBehaviour
{
    /// <summary>
    /// LinePrefab is replaced in Start by one of the eight colour prefabs. currentline is the most
    /// recent instance, and every new point goes to it.
    /// </summary>
    public GameObject LinePrefab, currentline;
    public LineRenderer lineRender;
    public EdgeCollider2D edgeCollider;
    /// <summary>
    /// World points of the current stroke. The same list feeds the LineRenderer and the
    /// EdgeCollider2D, so what is drawn and what collides stay alike.
    /// </summary>
    public List<Vector2> fingerPos;
    public List<Vector2> PartPos;
    public Light Luz;

    private AudioSource MyAudioS;
    public AudioClip LineaClip;
    /// <summary>
    /// True while the repeating sound is scheduled, so InvokeRepeating is started only once per
    /// stroke.
    /// </summary>
    bool LineaSonando;

    /// <summary>
    /// Seconds the current stroke has been held. Update compares it with TimeDraw.
    /// </summary>
    public float TimeCounter;
    float TimeDraw = 0.5f;
    public int DrawCounter;
    public Text DrawCountrT;

    public GameObject PartGen, LightGen;

    public GameController GC;

    public GameObject Linea1, Linea2, Linea3;
    /// <summary>
    /// Each flag makes an indicator's SetActive run once per counter value. LineasE records that
    /// the reset for a counter of 0 has been applied.
    /// </summary>
    bool Linea1E, Linea2E, Linea3E, LineasE;

    int Jugada1;

    /// <summary>
    /// Input must fall in Espacio1Juagada and in P1 or P2. On a 1080x1920 screen, points with x at
    /// least 950.4 and y at least 1756.8 (the top-right corner) fail both P1 and P2 and are
    /// ignored.
    /// </summary>
    public Rect Espacio1Juagada, Espacio1JuagadaP1, Espacio1JuagadaP2;

    public int ColorLinea;
    public GameObject Linea1O, Linea2O, Linea3O, Linea4O, Linea5O, Linea6O, Linea7O, Linea8O;
    public GameObject Light1O, Light2O, Light3O, Light4O, Light5O, Light6O, Light7O, Light8O;
    public GameObject PartG1O, PartG2O, PartG3O, PartG4O, PartG5O, PartG6O, PartG7O, PartG8O;
    public GameObject Linea1_C1, Linea2_C1, Linea3_C1;
    public GameObject Linea1_C2, Linea2_C2, Linea3_C2;
    public GameObject Linea1_C3, Linea2_C3, Linea3_C3;
    public GameObject Linea1_C4, Linea2_C4, Linea3_C4;
    public GameObject Linea1_C5, Linea2_C5, Linea3_C5;
    public GameObject Linea1_C6, Linea2_C6, Linea3_C6;
    public GameObject Linea1_C7, Linea2_C7, Linea3_C7;
    public GameObject Linea1_C8, Linea2_C8, Linea3_C8;


    void Start()
    {
        MyAudioS = GetComponent<AudioSource>();

        // Hides the indicators set in the inspector. The colour branch below swaps in other
        // references without changing whether those objects are active.
        Linea1.SetActive(false);
        Linea2.SetActive(false);
        Linea3.SetActive(false);

        Jugada1 = PlayerPrefs.GetInt("Jugada1");

        Espacio1Juagada = new Rect(0, Screen.height*0.2f, Screen.width, Screen.height);
        Espacio1JuagadaP1 = new Rect(0, 0, Screen.width*0.88f, Screen.height);
        Espacio1JuagadaP2 = new Rect(0, 0, Screen.width, Screen.height*0.915f);

        // Defaults to 1. A value outside 1 to 8 matches no branch and keeps the inspector
        // references.
        ColorLinea = PlayerPrefs.GetInt("ColorLinea", 1);

        if(ColorLinea == 1)
        {
            LinePrefab = Linea1O;
            LightGen = Light1O;
            PartGen = PartG1O;
            Linea1 = Linea1_C1;
            Linea2 = Linea2_C1;
            Linea3 = Linea3_C1;
        }
        if (ColorLinea == 2)
        {
            LinePrefab = Linea2O;
            LightGen = Light2O;
            PartGen = PartG2O;
            Linea1 = Linea1_C2;
            Linea2 = Linea2_C2;
            Linea3 = Linea3_C2;
        }
        if (ColorLinea == 3)
        {
            LinePrefab = Linea3O;
            LightGen = Light3O;
            PartGen = PartG3O;
            Linea1 = Linea1_C3;
            Linea2 = Linea2_C3;
            Linea3 = Linea3_C3;
        }
        if (ColorLinea == 4)
        {
            LinePrefab = Linea4O;
            LightGen = Light4O;
            PartGen = PartG4O;
            Linea1 = Linea1_C4;
            Linea2 = Linea2_C4;
            Linea3 = Linea3_C4;
        }
        if (ColorLinea == 5)
        {
            LinePrefab = Linea5O;
            LightGen = Light5O;
            PartGen = PartG5O;
            Linea1 = Linea1_C5;
            Linea2 = Linea2_C5;
            Linea3 = Linea3_C5;
        }
        if (ColorLinea == 6)
        {
            LinePrefab = Linea6O;
            LightGen = Light6O;
            PartGen = PartG6O;
            Linea1 = Linea1_C6;
            Linea2 = Linea2_C6;
            Linea3 = Linea3_C6;
        }
        if (ColorLinea == 7)
        {
            LinePrefab = Linea7O;
            LightGen = Light7O;
            PartGen = PartG7O;
            Linea1 = Linea1_C7;
            Linea2 = Linea2_C7;
            Linea3 = Linea3_C7;
        }
        if (ColorLinea == 8)
        {
            LinePrefab = Linea8O;
            LightGen = Light8O;
            PartGen = PartG8O;
            Linea1 = Linea1_C8;
            Linea2 = Linea2_C8;
            Linea3 = Linea3_C8;
        }

    }

    void Update()
    {
        // With the restriction on, the bottom 20% of the screen takes no input; on a screen 1920
        // pixels high, y below 384 is ignored.
        if (!GC.RestringirPantalla)
            Espacio1Juagada = new Rect(0, 0, Screen.width, Screen.height);
        else
            Espacio1Juagada = new Rect(0, Screen.height * 0.2f, Screen.width, Screen.height);

        // The pause button sets the time scale to 0, so this test blocks drawing while paused.
        if (Espacio1Juagada.Contains(Input.mousePosition) && Time.timeScale == 1 
            && !GC.GAMEOVER && !GC.GAMEOVERRED)
        {
            if ((Espacio1JuagadaP1.Contains(Input.mousePosition) || Espacio1JuagadaP2.Contains(Input.mousePosition))
                && !GC.CicloCompeltado && DrawCounter < 4)
            {
                // Shows the count before any press in this frame is counted.
                DrawCountrT.text = DrawCounter.ToString();

                // After the first line the first indicator shows. Clearing LineasE arms the
                // hide-all step for the next time the counter returns to 0.
                if (DrawCounter ==1 && Linea1E == false)
                {
                    Linea1.SetActive(true);
                    Linea1E = true;
                    LineasE = false;
                }
                if (DrawCounter == 2 && Linea2E == false)
                {
                    Linea2.SetActive(true);
                    Linea2E = true;
                }
                if (DrawCounter == 3 && Linea3E == false)
                {
                    Linea3.SetActive(true);
                    Linea3E = true;
                }
                // Reached when GameController's NuevoCiclo sets DrawCounter to 0 at the start of a
                // new round.
                if (DrawCounter == 0 && LineasE == false)
                {
                    Linea1.SetActive(false);
                    Linea2.SetActive(false);
                    Linea3.SetActive(false);
                    Linea1E = false;
                    Linea2E = false;
                    Linea3E = false;
                    LineasE = true;
                }

                // The counter goes up at the moment of the press, so for example the third press
                // takes it from 2 to 3, and GameController reads any value over 2 as the start of
                // the out-of-lines countdown. A fourth press in a round draws nothing.
                if (Input.GetMouseButtonDown(0) && DrawCounter < 3)
                {
                    CreateLineFunc();
                    // Starts a fresh 0.5 s window for this stroke.
                    TimeCounter = 0;
                    DrawCounter++;
                    
                }
                
                // At 60 frames per second, a stroke can take points for about 30 frames.
                if (Input.GetMouseButton(0) && TimeCounter < TimeDraw)
                {
                    TimeCounter += Time.deltaTime;

                    // ScreenToWorldPoint gives a Vector3; the assignment keeps only x and y.
                    Vector2 tempFingerPos = Camera.main.ScreenToWorldPoint(Input.mousePosition); 
                    
                    // A count above one holds only after CreateLineFunc has run, so a hold with no
                    // press adds nothing. The 0.1 distance skips points that barely moved, which
                    // keeps the point and collider arrays short.
                    if (fingerPos.Count - 1 > 0 && Vector2.Distance(tempFingerPos, fingerPos[fingerPos.Count -1]) > 0.1f)
                    {
                        UpdateLine(tempFingerPos);
                        Particulas(tempFingerPos);
                        if(LineaSonando==false)
                        {
                            // Plays the clip at once and then every second until it is cancelled.
                            InvokeRepeating("ReproducirLineaSonido", 0, 1);
                            LineaSonando = true;
                        }
                    }
                }
                else
                {
                    // Releasing the button or going past 0.5 s ends the stroke, so a later hold
                    // with no new press can't grow it, stops the repeating sound and rearms it
                    // for the next stroke.
                    CancelInvoke("ReproducirLineaSonido");
                    LineaSonando = false;
                    TimeCounter = TimeDraw;
                }
            }
            else
            {
                // The pointer is outside both play areas, the round is complete, or the counter is
                // at 4, so the stroke sound stops.
                CancelInvoke("ReproducirLineaSonido");
            }
        }
        else
        {
            CancelInvoke("ReproducirLineaSonido");
        }
    }

    void CreateLineFunc()
    {
        // The instance sits at the origin because its points are already in world coordinates.
        currentline = Instantiate(LinePrefab, Vector3.zero, Quaternion.identity);
        lineRender = currentline.GetComponent<LineRenderer>();
        edgeCollider = currentline.GetComponent<EdgeCollider2D>();
        Luz = currentline.GetComponentInChildren<Light>();
        fingerPos.Clear();
        // Two equal points give the EdgeCollider2D the two points it needs. They also make
        // Update's count test pass, so later moves extend this line.
        fingerPos.Add(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        fingerPos.Add(Camera.main.ScreenToWorldPoint(Input.mousePosition));
        lineRender.SetPosition(0, fingerPos[0]);
        lineRender.SetPosition(1, fingerPos[1]);
        // ToArray makes a new array, and the collider's points are set again on each added point.
        edgeCollider.points = fingerPos.ToArray();
    }

    void UpdateLine(Vector2 newFingerPos)
    {
        fingerPos.Add(newFingerPos);
        // Adds one renderer slot per appended point, so the renderer and fingerPos grow together.
        lineRender.positionCount++;
        lineRender.SetPosition(lineRender.positionCount - 1, newFingerPos);
        edgeCollider.points = fingerPos.ToArray();        
    }

    void ReproducirLineaSonido()
    {
        MyAudioS.clip = LineaClip;
        MyAudioS.Play();
    }

    public void Particulas(Vector2 newFingerPos)
    {
        // The particle prefab is placed at depth 50. At the end of a round, GameController moves
        // objects tagged Pargen to z -0.5 and destroys them a second later.
        Vector3 PartPos = new Vector3(newFingerPos.x, newFingerPos.y, 50);
        Instantiate(PartGen, PartPos, Quaternion.identity);

        ParticleSystem p = PartGen.GetComponent<ParticleSystem>();
        p.Stop();
        p.Pause();

        // The light is placed at z -0.5. GameController destroys objects tagged Light when a round
        // completes.
        Vector3 LightPos = new Vector3(newFingerPos.x, newFingerPos.y, -0.5f);
        Instantiate(LightGen, LightPos, Quaternion.identity);
    }
}
