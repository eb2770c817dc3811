/*
 * A shop screen where the diamond count saved under "Puntaje" buys and selects eight line colours
 * and four ball types. Start loads ownership flags from PlayerPrefs, connects each button to its
 * handler and hides the buy symbol of each owned item. A handler spends diamonds when its item is
 * unowned and affordable, saves the balance and ownership at once, then saves the item as the
 * current choice under "ColorLinea" or "BallSelection". FixedUpdate reads those choices back on
 * every step to place the two highlight markers, so the handlers never move the markers
 * themselves.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ShopScript : MonoBehaviour
{
    public Button Back;
    public Button Linea1;
    public Button Linea2;
    public Button Linea3;
    public Button Linea4;
    public Button Linea5;
    public Button Linea6;
    public Button Linea7;
    public Button Linea8;
    public Button Bola1;
    public Button Bola2;
    public Button Bola3;
    public Button Bola4;
    public GameObject BuySymbol1;
    public GameObject BuySymbol2;
    public GameObject BuySymbol3;
    public GameObject BuySymbol4;
    public GameObject BuySymbol5;
    public GameObject BuySymbol6;
    public GameObject BuySymbol7;
    public GameObject BuySymbol8;
    public GameObject BuySymbolBallB;
    public GameObject BuySymbolBallY;
    public GameObject BuySymbolBallG;
    /// <summary>
    /// Ownership of the fourth ball is held here and saved under "Buy12", not in Buy.
    /// </summary>
    public int Buy2;
    public GameObject BuySymbolBallP;
    /// <summary>
    /// Buy holds ownership flags, where 1 means owned. Indices 1–8 are the line colours (keys
    /// "Buy1" to "Buy8") and 9–11 are the first three balls ("Buy9" to "Buy11").
    /// </summary>
    public int[] Buy = new int [14];
    public Text DiamondT;
    /// <summary>
    /// DiamondC is a working copy of the saved diamond count. It is read once in Start and lowered
    /// by purchases, and each purchase writes it straight back to "Puntaje".
    /// </summary>
    int DiamondC;
    public int ColorLinea;
    public GameObject Seleccion;
    public GameObject Seleccion2;
    public int BallSelecction;
    AudioSource MySource;
    public AudioClip Seleccionar;
    public AudioClip Comprar;
    public AudioClip NOComprar;
    private void Start()
    {
        MySource = GetComponent<AudioSource>();
        // "Buy1" and "Buy9" default to 1, so the first line colour and the first ball count as
        // owned when nothing has been saved yet. Every other item defaults to unowned.
        Buy[1] = PlayerPrefs.GetInt("Buy1", 1);
        Buy[2] = PlayerPrefs.GetInt("Buy2", 0);
        Buy[3] = PlayerPrefs.GetInt("Buy3", 0);
        Buy[4] = PlayerPrefs.GetInt("Buy4", 0);
        Buy[5] = PlayerPrefs.GetInt("Buy5", 0);
        Buy[6] = PlayerPrefs.GetInt("Buy6", 0);
        Buy[7] = PlayerPrefs.GetInt("Buy7", 0);
        Buy[8] = PlayerPrefs.GetInt("Buy8", 0);
        Buy[9] = PlayerPrefs.GetInt("Buy9", 1);
        Buy[10] = PlayerPrefs.GetInt("Buy10", 0);
        Buy[11] = PlayerPrefs.GetInt("Buy11", 0);
        Buy2 = PlayerPrefs.GetInt("Buy12", 0);
        Back.onClick.AddListener(TaskOnClick);
        Linea1.onClick.AddListener(L1);
        Linea2.onClick.AddListener(L2);
        Linea3.onClick.AddListener(L3);
        Linea4.onClick.AddListener(L4);
        Linea5.onClick.AddListener(L5);
        Linea6.onClick.AddListener(L6);
        Linea7.onClick.AddListener(L7);
        Linea8.onClick.AddListener(L8);
        Bola1.onClick.AddListener(B1);
        Bola2.onClick.AddListener(B2);
        Bola3.onClick.AddListener(B3);
        Bola4.onClick.AddListener(B4);
        // These checks only cover what was owned when the scene opened. A purchase made later
        // hides its symbol inside its own handler.
        if(Buy[1] == 1)
        {
            BuySymbol1.SetActive(false);
        }
        if (Buy[2] == 1)
        {
            BuySymbol2.SetActive(false);
        }
        if (Buy[3] == 1)
        {
            BuySymbol3.SetActive(false);
        }
        if (Buy[4] == 1)
        {
            BuySymbol4.SetActive(false);
        }
        if (Buy[5] == 1)
        {
            BuySymbol5.SetActive(false);
        }
        if (Buy[6] == 1)
        {
            BuySymbol6.SetActive(false);
        }
        if (Buy[7] == 1)
        {
            BuySymbol7.SetActive(false);
        }
        if (Buy[8] == 1)
        {
            BuySymbol8.SetActive(false);
        }
        if (Buy[9] == 1)
        {
            BuySymbolBallB.SetActive(false);
        }
        if (Buy[10] == 1)
        {
            BuySymbolBallY.SetActive(false);
        }
        if (Buy[11] == 1)
        {
            BuySymbolBallG.SetActive(false);
        }
        if (Buy2 == 1)
        {
            BuySymbolBallP.SetActive(false);
        }
        DiamondC = PlayerPrefs.GetInt("Puntaje", 0);
    }
    /// <summary>
    /// This field initializer reads AdmobScript.Instance when the component object is created,
    /// before Start. TaskOnClick uses whatever it held at that moment.
    /// </summary>
    AdmobScript AdmobS = AdmobScript.Instance;
    private void FixedUpdate()
    {
        // Both selections are read back from PlayerPrefs on every step. A handler only has to save
        // a choice for the marker to move on the next step.
        DiamondT.text = DiamondC.ToString();
        ColorLinea = PlayerPrefs.GetInt("ColorLinea", 1);
        BallSelecction = PlayerPrefs.GetInt("BallSelection", 1);
        // Line colours sit in a 4-column grid at x −1.93, −0.68, 0.63 and 1.98. Row y is 2.23 for
        // colours 1–4 and 1.14 for colours 5–8, so colour 6 places the marker at (−0.68, 1.14). A
        // value outside 1–8 leaves the marker where it was.
        if (ColorLinea == 1)
        {
            Seleccion.transform.position = new Vector3(-1.93f, 2.23f, 0);
        }
        if (ColorLinea == 2)
        {
            Seleccion.transform.position = new Vector3(-.68f, 2.23f, 0);
        }
        if (ColorLinea == 3)
        {
            Seleccion.transform.position = new Vector3(.63f, 2.23f, 0);
        }
        if (ColorLinea == 4)
        {
            Seleccion.transform.position = new Vector3(1.98f, 2.23f, 0);
        }
        if (ColorLinea == 5)
        {
            Seleccion.transform.position = new Vector3(-1.93f, 1.14f, 0);
        }
        if (ColorLinea == 6)
        {
            Seleccion.transform.position = new Vector3(-.68f, 1.14f, 0);
        }
        if (ColorLinea == 7)
        {
            Seleccion.transform.position = new Vector3(.63f, 1.14f, 0);
        }
        if (ColorLinea == 8)
        {
            Seleccion.transform.position = new Vector3(1.98f, 1.14f, 0);
        }
        // The balls form a 2 × 2 grid: ball 1 at top left, 2 at top right, 3 at bottom left, 4 at
        // bottom right.
        if (BallSelecction == 1)
        {
            Seleccion2.transform.position = new Vector3(-1.93f, -1.02f, 0);
        }
        if (BallSelecction == 2)
        {
            Seleccion2.transform.position = new Vector3(.63f, -1.02f, 0);
        }
        if (BallSelecction == 3)
        {
            Seleccion2.transform.position = new Vector3(-1.93f, -2.14f, 0);
        }
        if (BallSelecction == 4)
        {
            Seleccion2.transform.position = new Vector3(.63f, -2.14f, 0);
        }
    }
    /// <summary>
    /// The ad is shown before leaving. Scene loading takes effect on the next frame, so the flags
    /// saved after LoadScene are already stored when SampleScene starts. ClickShop is set to 1
    /// here, while PreloadScript sets it to 0.
    /// </summary>
    void TaskOnClick()
    {
        AdmobS.ShowB();
        SceneManager.LoadScene("SampleScene");
        PlayerPrefs.SetInt("ClickPlayAgain", 0);
        PlayerPrefs.SetInt("ClickShop", 1);
        PlayerPrefs.SetInt("Jugada1", 1);
    }
    /// <summary>
    /// Handler pattern: try to buy, then select if owned. For example, a click with 250 diamonds on
    /// an unowned colour leaves 150. It saves "Puntaje" = 150 and the ownership key as 1, plays the
    /// purchase clip and selects the colour. A later click only selects it and plays the selection
    /// clip.
    /// </summary>
    private void L1()
    {
        bool Sonido = false;
        if (DiamondC >= 100 && Buy[1]==0)
        {
            DiamondC -= 100;
            PlayerPrefs.SetInt("Puntaje", DiamondC);
            Buy[1] = 1;
            PlayerPrefs.SetInt("Buy1", Buy[1]);
            MySource.clip = Comprar;
            MySource.Play();
            Sonido = true;
            BuySymbol1.SetActive(false);
        }
        // This block runs after the purchase block, so a fresh purchase is selected in the same
        // click. Sonido keeps the selection clip from replacing the purchase clip.
        if (Buy[1] == 1)
        {
            PlayerPrefs.SetInt("ColorLinea", 1);
            if(!Sonido)
            {
                MySource.clip = Seleccionar;
                MySource.Play();
            }
        }
    }
    /// <summary>
    /// Same pattern as L1 for line colour 2 at a price of 100, with a failure clip added.
    /// </summary>
    private void L2()
    {
        bool Sonido = false;
        if (DiamondC >= 100 && Buy[2] == 0)
        {
            DiamondC -= 100;
            PlayerPrefs.SetInt("Puntaje", DiamondC);
            Buy[2] = 1;
            PlayerPrefs.SetInt("Buy2", Buy[2]);
            MySource.clip = Comprar;
            MySource.Play();
            Sonido = true;
            BuySymbol2.SetActive(false);
        }
        if (Buy[2] == 1)
        {
            PlayerPrefs.SetInt("ColorLinea", 2);
            if (!Sonido)
            {
                MySource.clip = Seleccionar;
                MySource.Play();
            }
        }
        // This is reached with the item still unowned only when the purchase block did not run.
        // That means fewer than 100 diamonds, because exactly 100 would have bought it.
        if(DiamondC <= 100 && Buy[2]==0)
        {
            MySource.clip = NOComprar;
            MySource.Play();
        }
    }
    /// <summary>
    /// Line colour 3: price 100, ownership key "Buy3", and the same buy, select and failure steps
    /// as L2.
    /// </summary>
    private void L3()
    {
        bool Sonido = false;
        if (DiamondC >= 100 && Buy[3] == 0)
        {
            DiamondC -= 100;
            PlayerPrefs.SetInt("Puntaje", DiamondC);
            Buy[3] = 1;
            PlayerPrefs.SetInt("Buy3", Buy[3]);
            MySource.clip = Comprar;
            MySource.Play();
            Sonido = true;
            BuySymbol3.SetActive(false);
        }
        if (Buy[3] == 1)
        {
            PlayerPrefs.SetInt("ColorLinea", 3);
            if (!Sonido)
            {
                MySource.clip = Seleccionar;
                MySource.Play();
            }
        }
        if (DiamondC <= 100 && Buy[3] == 0)
        {
            MySource.clip = NOComprar;
            MySource.Play();
        }
    }
    /// <summary>
    /// Line colour 4: price 100, ownership key "Buy4".
    /// </summary>
    private void L4()
    {
        bool Sonido = false;
        if (DiamondC >= 100 && Buy[4] == 0)
        {
            DiamondC -= 100;
            PlayerPrefs.SetInt("Puntaje", DiamondC);
            Buy[4] = 1;
            PlayerPrefs.SetInt("Buy4", Buy[4]);
            MySource.clip = Comprar;
            MySource.Play();
            Sonido = true;
            BuySymbol4.SetActive(false);
        }
        if (Buy[4] == 1)
        {
            PlayerPrefs.SetInt("ColorLinea", 4);
            if (!Sonido)
            {
                MySource.clip = Seleccionar;
                MySource.Play();
            }
        }
        if (DiamondC <= 100 && Buy[4] == 0)
        {
            MySource.clip = NOComprar;
            MySource.Play();
        }
    }
    /// <summary>
    /// Line colour 5: price 100, ownership key "Buy5". Its marker goes to the first column of the
    /// second row.
    /// </summary>
    private void L5()
    {
        bool Sonido = false;
        if (DiamondC >= 100 && Buy[5] == 0)
        {
            DiamondC -= 100;
            PlayerPrefs.SetInt("Puntaje", DiamondC);
            Buy[5] = 1;
            PlayerPrefs.SetInt("Buy5", Buy[5]);
            MySource.clip = Comprar;
            MySource.Play();
            Sonido = true;
            BuySymbol5.SetActive(false);
        }
        if (Buy[5] == 1)
        {
            PlayerPrefs.SetInt("ColorLinea", 5);
            if (!Sonido)
            {
                MySource.clip = Seleccionar;
                MySource.Play();
            }
        }
        if (DiamondC <= 100 && Buy[5] == 0)
        {
            MySource.clip = NOComprar;
            MySource.Play();
        }
    }
    /// <summary>
    /// Line colour 6: price 100, ownership key "Buy6".
    /// </summary>
    private void L6()
    {
        bool Sonido = false;
        if (DiamondC >= 100 && Buy[6] == 0)
        {
            DiamondC -= 100;
            PlayerPrefs.SetInt("Puntaje", DiamondC);
            Buy[6] = 1;
            PlayerPrefs.SetInt("Buy6", Buy[6]);
            MySource.clip = Comprar;
            MySource.Play();
            Sonido = true;
            BuySymbol6.SetActive(false);
        }
        if (Buy[6] == 1)
        {
            PlayerPrefs.SetInt("ColorLinea", 6);
            if (!Sonido)
            {
                MySource.clip = Seleccionar;
                MySource.Play();
            }
        }
        if (DiamondC <= 100 && Buy[6] == 0)
        {
            MySource.clip = NOComprar;
            MySource.Play();
        }
    }
    /// <summary>
    /// Line colour 7: price 100, ownership key "Buy7".
    /// </summary>
    private void L7()
    {
        bool Sonido = false;
        if (DiamondC >= 100 && Buy[7] == 0)
        {
            DiamondC -= 100;
            PlayerPrefs.SetInt("Puntaje", DiamondC);
            Buy[7] = 1;
            PlayerPrefs.SetInt("Buy7", Buy[7]);
            MySource.clip = Comprar;
            MySource.Play();
            Sonido = true;
            BuySymbol7.SetActive(false);
        }
        if (Buy[7] == 1)
        {
            PlayerPrefs.SetInt("ColorLinea", 7);
            if (!Sonido)
            {
                MySource.clip = Seleccionar;
                MySource.Play();
            }
        }
        if (DiamondC <= 100 && Buy[7] == 0)
        {
            MySource.clip = NOComprar;
            MySource.Play();
        }
    }
    /// <summary>
    /// Line colour 8: price 100, ownership key "Buy8". Its marker goes to the last column of the
    /// second row.
    /// </summary>
    private void L8()
    {
        bool Sonido = false;
        if (DiamondC >= 100 && Buy[8] == 0)
        {
            DiamondC -= 100;
            PlayerPrefs.SetInt("Puntaje", DiamondC);
            Buy[8] = 1;
            PlayerPrefs.SetInt("Buy8", Buy[8]);
            MySource.clip = Comprar;
            MySource.Play();
            Sonido = true;
            BuySymbol8.SetActive(false);
        }
        if (Buy[8] == 1)
        {
            PlayerPrefs.SetInt("ColorLinea", 8);
            if (!Sonido)
            {
                MySource.clip = Seleccionar;
                MySource.Play();
            }
        }
        if (DiamondC <= 100 && Buy[8] == 0)
        {
            MySource.clip = NOComprar;
            MySource.Play();
        }
    }
    /// <summary>
    /// Ball 1 saves its choice under "BallSelection" instead of "ColorLinea". Because "Buy9"
    /// defaults to owned, a click normally just selects it.
    /// </summary>
    private void B1()
    {
        bool Sonido = false;
        if (DiamondC >= 100 && Buy[9] == 0)
        {
            DiamondC -= 100;
            PlayerPrefs.SetInt("Puntaje", DiamondC);
            Buy[9] = 1;
            PlayerPrefs.SetInt("Buy9", Buy[9]);
            MySource.clip = Comprar;
            MySource.Play();
            Sonido = true;
            BuySymbolBallB.SetActive(false);
        }
        if (Buy[9] == 1)
        {
            PlayerPrefs.SetInt("BallSelection", 1);
            if (!Sonido)
            {
                MySource.clip = Seleccionar;
                MySource.Play();
            }
        }
        if (DiamondC <= 100 && Buy[9] == 0)
        {
            MySource.clip = NOComprar;
            MySource.Play();
        }
    }
    /// <summary>
    /// Ball 2: price 100, ownership key "Buy10", selection value 2.
    /// </summary>
    private void B2()
    {
        bool Sonido = false;
        if (DiamondC >= 100 && Buy[10] == 0)
        {
            DiamondC -= 100;
            PlayerPrefs.SetInt("Puntaje", DiamondC);
            Buy[10] = 1;
            PlayerPrefs.SetInt("Buy10", Buy[10]);
            MySource.clip = Comprar;
            MySource.Play();
            Sonido = true;
            BuySymbolBallY.SetActive(false);
        }
        if (Buy[10] == 1)
        {
            PlayerPrefs.SetInt("BallSelection", 2);
            if (!Sonido)
            {
                MySource.clip = Seleccionar;
                MySource.Play();
            }
        }
        if (DiamondC <= 100 && Buy[10] == 0)
        {
            MySource.clip = NOComprar;
            MySource.Play();
        }
    }
    /// <summary>
    /// Ball 3 costs 150, so 160 diamonds leave 10. The failure clip plays when the count is below
    /// 150 and the ball is unowned.
    /// </summary>
    private void B3()
    {
        bool Sonido = false;
        if (DiamondC >= 150 && Buy[11] == 0)
        {
            DiamondC -= 150;
            PlayerPrefs.SetInt("Puntaje", DiamondC);
            Buy[11] = 1;
            PlayerPrefs.SetInt("Buy11", Buy[11]);
            MySource.clip = Comprar;
            MySource.Play();
            Sonido = true;
            BuySymbolBallG.SetActive(false);
        }
        if (Buy[11] == 1)
        {
            PlayerPrefs.SetInt("BallSelection", 3);
            if (!Sonido)
            {
                MySource.clip = Seleccionar;
                MySource.Play();
            }
        }
        if (DiamondC <= 150 && Buy[11] == 0)
        {
            MySource.clip = NOComprar;
            MySource.Play();
        }
    }
    /// <summary>
    /// Ball 4 costs 200 and keeps its ownership in Buy2 under "Buy12". With 199 diamonds nothing is
    /// bought and the failure clip plays.
    /// </summary>
    private void B4()
    {
        bool Sonido = false;
        if (DiamondC >= 200 && Buy2 == 0)
        {
            DiamondC -= 200;
            PlayerPrefs.SetInt("Puntaje", DiamondC);
            Buy2 = 1;
            PlayerPrefs.SetInt("Buy12", Buy2);
            MySource.clip = Comprar;
            MySource.Play();
            Sonido = true;
            BuySymbolBallP.SetActive(false);
        }
        if (Buy2 == 1)
        {
            PlayerPrefs.SetInt("BallSelection", 4);
            if (!Sonido)
            {
                MySource.clip = Seleccionar;
                MySource.Play();
            }
        }
        if (DiamondC <= 200 && Buy2 == 0)
        {
            MySource.clip = NOComprar;
            MySource.Play();
        }
    }
}
