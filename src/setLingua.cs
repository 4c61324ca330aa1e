/*
 * Saves the chosen language to PlayerPrefs, then loads the Gioco scene.
 */
using UnityEngine;

public class setLingua : MonoBehaviour
{
    public void setL(string Lingua)
    {
        PlayerPrefs.SetString("Lingua", Lingua);
        Debug.Log("ciao");
        Application.LoadLevel("Gioco");
    }
}
