/*
 * Runs a round-based game loop in FixedUpdate. It shows the end-of-game UI when DBC reports game
 * over, when GAMEOVERRED is set, or when four seconds pass after DrawLine's third line. A round
 * ends when BDC reaches BDCT: lines and lights are destroyed, particles are lifted and removed,
 * portals are dismissed, a new portal is placed, and a second later BBG is asked for balls, with
 * more kinds as JuegosGanados grows. Scene reloads from the buttons pass state through PlayerPrefs
 * flags that FixedUpdate reads and clears. NumJuegos counts finished games to pace an interstitial
 * ad.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class GameController : MonoBehaviour
{
	private AdmobScript AdmobS = AdmobScript.Instance;

    public GameObject PrefabPoral;
    public DestroyBallController DBC;
    public BallBornController BBG;
    public DrawLine DL;
    /// <summary>
    /// Compared with BDCT each fixed step; reaching it ends the round. NuevoPortal sets it back to
    /// 0.
    /// </summary>
    public int BDC;
    public bool CicloCompeltado;
    public bool GAMEOVER;
    public Button PlayAgain;
    public GameObject BPA;
    public List <Vector3> BallPos;
    public int BolasRestantes;
    public List <float> Dif;
    public int BolasParadas;
    public int JuegosGanados;
    public Text JuegGan;
    public bool GAMEOVERRED;
    int Jugada1;
    public GameObject Shop;
    public GameObject RATE;

    public int Puntaje;
    public Text PuntajeT;
    public Button PauseB, ResetB;
    public GameObject ResetO, VideoO;
    public Text DiamGT;
    public int DiamG;
    int DiamA;
    public GameObject PauseBO;
    /// <summary>
    /// Copied from BolarAMeter on every fixed step. EncenderBBG raises BolarAMeter to 2 after more
    /// than two wins, so a round then needs two.
    /// </summary>
    public int BDCT = 1;
    public int BolarAMeter = 1;
    /// <summary>
    /// Four-second countdown that runs while DrawLine's counter is above 2.
    /// </summary>
    float timeTonto = 4;

    int ShopC, PlayAgainINT;

    public GameObject PortalBlue, PortalPurple, PortalYellow, PortalGreen;
    public int BallSelecction;
    public bool RestringirPantalla;

    public int NumJuegos;
    /// <summary>
    /// Makes sure each game over adds to NumJuegos once; it is cleared when GAMEOVER goes false.
    /// </summary>
    bool GameCounter;

    void Start()
    {
        NumJuegos = PlayerPrefs.GetInt("NumJuegos", 0);

        BDCT = BolarAMeter;
        PlayAgain.onClick.AddListener(TaskOnClick);
        PauseB.onClick.AddListener(TaskOnClick2);
        ResetB.onClick.AddListener(TaskOnClickRESET);
        Shop.GetComponent<Button>().onClick.AddListener(TaskOnClickShop);
        Puntaje = PlayerPrefs.GetInt("Puntaje", 0);
        DiamA = Puntaje;
        PauseB.interactable = false;
        PauseBO.SetActive(false);

        // Defaults to 1. A value outside 1 to 4 keeps the inspector prefab.
        BallSelecction = PlayerPrefs.GetInt("BallSelection", 1);

        if (BallSelecction == 1)
            PrefabPoral = PortalBlue;

        if (BallSelecction == 2)
            PrefabPoral = PortalYellow;

        if (BallSelecction == 3)
            PrefabPoral = PortalGreen;

        if (BallSelecction == 4)
            PrefabPoral = PortalPurple;

        Jugada1 = PlayerPrefs.GetInt("Jugada1");

        ShopC = PlayerPrefs.GetInt("ClickShop", 0);

        // The portal is put at a fixed place, with the first ball, for a first play or when
        // coming from the shop; otherwise FixedUpdate places a random one through ClickPlayAgain3.
        if (Jugada1 == 1 || ShopC == 1)
        {
            RestringirPantalla = true;

            Vector3 PortalPos = new Vector3(0, -2.38f, -0.5f);
            Instantiate(PrefabPoral, PortalPos, Quaternion.identity);
            BBG.CreateOneBall = true;
        }
    }
    public bool SumarNOADS;
    public bool ActualizarP;
    void FixedUpdate()
    {
        // A one-shot request to reload the score from PlayerPrefs and hide the video option.
        if (ActualizarP) 
        { 
            Puntaje = PlayerPrefs.GetInt("Puntaje", 0);
            VideoO.SetActive(false);
            ActualizarP = false;
        }

        // On a game over the stored count goes up. For example, going from 2 to 3 requests an
        // interstitial, and going from 3 to 4 shows it and wraps the count to 0.
        if (GAMEOVER && GameCounter == false)
        {
            NumJuegos++;
            PlayerPrefs.SetInt("NumJuegos", NumJuegos);
            if(NumJuegos == 4)
            {
                AdmobS.ShowI();
                NumJuegos = 0; 
                PlayerPrefs.SetInt("NumJuegos", NumJuegos);
            }
            if (NumJuegos == 3)
            {
                AdmobS.RequestInt();
            }
            GameCounter = true;
        }
        if(GAMEOVER == false)
        {
            GameCounter = false;
        }


        ShopC = PlayerPrefs.GetInt("ClickShop", 0);

        // Both reload buttons set this flag. It is used once here, only when Start did not already
        // place the fixed portal.
        if(PlayerPrefs.GetInt("ClickPlayAgain3", 0) == 1 && Jugada1 != 1 && ShopC != 1)
        {
            NuevoPortal();
            BBG.CreateOneBall = true;
            PlayerPrefs.SetInt("ClickPlayAgain3", 0);
        }

        PuntajeT.text = Puntaje.ToString();

        BDCT = BolarAMeter;
        Jugada1 = PlayerPrefs.GetInt("Jugada1");
        PlayAgainINT = PlayerPrefs.GetInt("ClickPlayAgain2",0);

        // When BDC is 1 after a first play, a shop visit or a play-again, pause is enabled and
        // those start flags are cleared, so later reloads without them take the random-portal
        // path.
        if (BDC == 1 )
        {
            if (Jugada1 == 1 || ShopC == 1 || PlayAgainINT == 1)
            {
                PauseBO.SetActive(true);
                PauseB.interactable = true;
                PlayerPrefs.SetInt("Jugada1", 0);
                PlayerPrefs.SetInt("ClickShop", 0);
                PlayerPrefs.SetInt("ClickPlayAgain2", 0);
            }
        }

        JuegGan.text = JuegosGanados.ToString();

        // Runs on every fixed step while the condition holds. DiamG is the score gained since
        // scene start (DiamA). The video is offered only on the step before GAMEOVER is set, and
        // only when something was gained.
        if (DBC.GAMEOVER == true || GAMEOVERRED == true)
        {
            PauseB.interactable = false;
            DiamG = Puntaje - DiamA;
            DiamGT.text = DiamG.ToString();
            SumarNOADS = true;
            BPA.SetActive(true);

            if(DiamG > 0 && GAMEOVER!= true) { VideoO.SetActive(true); }

            Shop.SetActive(true);
            RATE.SetActive(true);
            RestringirPantalla = true;
            GAMEOVER = true;
        }

        if (DL.DrawCounter > 2)
        {
            // In FixedUpdate, Time.deltaTime is the fixed step, so at 0.02 s the four seconds take
            // 200 steps.
            timeTonto -= Time.deltaTime;
            if (timeTonto < 0)
            {
                BPA.SetActive(true);
                Shop.SetActive(true);
                RATE.SetActive(true);
                PauseB.interactable = false;
                timeTonto = 4;
                DiamG = Puntaje - DiamA;
                DiamGT.text = DiamG.ToString();
                if(DiamG > 0 && GAMEOVER != true) { VideoO.SetActive(true); }
                RestringirPantalla = true;
                GAMEOVER = true;
            }
        }

        // EncenderPart's NuevoCiclo clears CicloCompeltado, but it is set true again right after.
        // The deferred NuevoPortal then resets BDC to 0 and clears it, so this block runs once per
        // round.
        if (BDC == BDCT && CicloCompeltado == false && GAMEOVER != true)
        {
            DestroyLines();
            EncenderPart();

            GameObject[] G1 = GameObject.FindGameObjectsWithTag("PortalBlue");
            foreach (GameObject G in G1)
            {
                G.SendMessage("DesparecerPortal");
            }

            CicloCompeltado = true;
            JuegosGanados += 1;
        }
    }

    void DestroyLines()
    {
        GameObject[] GO1 = GameObject.FindGameObjectsWithTag("Linea");
        foreach (GameObject GO in GO1)
        {
            Destroy(GO);
        }
        GameObject[] GO2 = GameObject.FindGameObjectsWithTag("Light");
        foreach (GameObject GO in GO2)
        {
            Destroy(GO);
        }
    }

    void EncenderPart()
    {
        // Brings particles from DrawLine's depth of 50 to z -0.5; DestruirP removes them one
        // second later.
        GameObject[] Part = GameObject.FindGameObjectsWithTag("Pargen");
        foreach (GameObject P in Part)
        {
            P.transform.position = new Vector3(P.transform.position.x, P.transform.position.y, -0.5f);
        }

        Invoke("DestruirP", 1f);

        if (GAMEOVER != true && GAMEOVERRED != true)
        {
            NuevoCiclo();
        }

        Invoke("EncenderBBG", 1f);
    }

    void NuevoPortal()
    {
        float RandRangeXX = Random.Range(-2.2f, 2.2f); //-2.2 hasta 2.2
        // The first portal's y lies in -3.5 to 2, while OtroNuevoPortal uses -3.5 to 3.5.
        float RandRangeYY = Random.Range(-3.5f, 2f);
        Vector3 PortalPos = new Vector3(RandRangeXX, RandRangeYY, -0.5f);
        Instantiate(PrefabPoral, PortalPos, Quaternion.identity);
        BDC = 0;
        BDCT = BolarAMeter;
        CicloCompeltado = false;
        // After more than five wins, a second portal is placed away from this one.
        if (JuegosGanados > 5)
        {
            OtroNuevoPortal(PortalPos);
        }
    }

    void OtroNuevoPortal(Vector3 MyPos)
    {
        float RandRangeXX;
        float RandRangeYY;
        Vector3 PortalPos;
        // Keeps drawing random positions until one is at least 3.5 units from the first portal.
        do
        {
            RandRangeXX = Random.Range(-2.2f, 2.2f); //-2.2 hasta 2.2
            RandRangeYY = Random.Range(-3.5f, 3.5f);
            PortalPos = new Vector3(RandRangeXX, RandRangeYY, -0.5f);
        }
        while(Vector3.Distance(PortalPos, MyPos) < 3.5f);

        Instantiate(PrefabPoral, PortalPos, Quaternion.identity);
    }

    void EncenderBBG()
    {
        // No balls are asked for after a game over. Above two wins, another ball kind is added;
        // above five, a red ball is added as well.
        if (GAMEOVER != true && GAMEOVERRED != true)
        {
            BBG.CreateOneBall = true;
            if (JuegosGanados > 2)
            {
                BBG.CreateAnOneBall = true;
                BolarAMeter = 2;
            }
            if (JuegosGanados > 5)
            {
                BBG.CreateRedBall = true;
            }
        }
    }

    void DestruirP()
    {
        GameObject[] Part = GameObject.FindGameObjectsWithTag("Pargen");
        foreach (GameObject P in Part)
        {
            Destroy(P);
        }
    }

    void NuevoCiclo()
    {
        if (GAMEOVER != true)
        {
            // The zero-delay Invoke runs after FixedUpdate has set CicloCompeltado. Setting the
            // draw counter to 0 makes DrawLine hide its indicators and allow three new lines.
            Invoke("NuevoPortal", 0f);
            CicloCompeltado = false;
            DL.DrawCounter = 0;
        }
        
    }

    void TaskOnClick()
    {
        // The time scale is global and may still be 0 from pause, so it is restored before
        // reloading.
        Time.timeScale = 1;
        SceneManager.LoadScene("SampleScene");
        // LoadScene finishes on a later frame, so these flags are saved before the new scene's
        // Start and FixedUpdate read them.
        PlayerPrefs.SetInt("ClickPlayAgain", 1);
        PlayerPrefs.SetInt("ClickPlayAgain2", 1);
        PlayerPrefs.SetInt("ClickPlayAgain3", 1);
    }

    void TaskOnClickShop()
    {
        SceneManager.LoadScene("Shop");
    }

    void TaskOnClickRESET()
    {
        // The reset button counts toward the ad cycle just like a game over.
        NumJuegos++;
        PlayerPrefs.SetInt("NumJuegos", NumJuegos);
        if (NumJuegos == 4)
        {
            AdmobS.ShowI();
            NumJuegos = 0;
            PlayerPrefs.SetInt("NumJuegos", NumJuegos);
        }
        if (NumJuegos == 3)
        {
            AdmobS.RequestInt();
        }
        Time.timeScale = 1;
        SceneManager.LoadScene("SampleScene");
        PlayerPrefs.SetInt("ClickPlayAgain", 1);
        PlayerPrefs.SetInt("ClickPlayAgain2", 1);
        PlayerPrefs.SetInt("ClickPlayAgain3", 1);
    }

    void BallBluePos()
    {
        BolasRestantes = 0;
        GameObject[] BlueBall = GameObject.FindGameObjectsWithTag("BallBlue");
        foreach (GameObject BaBl in BlueBall)
        {
            BolasRestantes += 1;
            BallPos[0] = BaBl.transform.position;
        }
    }

    /// <summary>
    /// Counts tagged balls that moved less than 0.1 from their stored positions. If every ball has
    /// stopped, the game ends; with no balls, 0 equals 0 and the game also ends.
    /// </summary>
    void CompararPosBall()
    {
        BolasRestantes = 0;
        BolasParadas = 0;
        GameObject[] BlueBall = GameObject.FindGameObjectsWithTag("BallBlue");
        foreach (GameObject BaBl in BlueBall)
        {
            BolasRestantes += 1;
            Dif[BolasRestantes] = Vector3.Distance(BaBl.transform.position, BallPos[BolasRestantes]);
            if (Dif[BolasRestantes] < 0.1f)
                BolasParadas += 1;
        }
        if (BolasParadas == BolasRestantes)
        {
            GAMEOVER = true;
            BPA.SetActive(true);
        }
    }

    void TaskOnClick2()//pausar
    {
        // Toggles pause by showing ResetO and setting the time scale to 0, and reverses both on
        // the next press. DrawLine takes no input while the time scale is not 1.
        if (ResetO.active == true)
        {
            ResetO.SetActive(false);
            Time.timeScale = 1;
            Debug.Log("Tiempo1");
        }
        else if (ResetO.active == false)
        {
            ResetO.SetActive(true);
            Time.timeScale = 0;
            Debug.Log("Tiempo0");
        }
    }
}
