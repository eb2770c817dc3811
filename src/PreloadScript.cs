/*
 * Resets three saved flags to fixed values and goes straight to the scene "SampleScene".
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PreloadScript : MonoBehaviour
{
    void Start()
    {
        PlayerPrefs.SetInt("Jugada1", 1);
        PlayerPrefs.SetInt("ClickPlayAgain", 0);
        PlayerPrefs.SetInt("ClickShop", 0);
        SceneManager.LoadScene("SampleScene");
    }
    void Update()
    {
        
    }
}
