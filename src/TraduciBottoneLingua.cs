/*
 * Sets the attached Text to a "change language" label in the language saved under the PlayerPrefs
 * key "Lingua".
 */
using UnityEngine;
using UnityEngine.UI;

public class TraduciBottoneLingua : MonoBehaviour
{
    Text testoDa;
    string testo;

    // Start is called before the first frame update
    void Start()
    {
        testoDa = GetComponent<Text>();
        // Must run before the assignment below; an unrecognised or unset language leaves testo
        // null.
        Traduci();

        testoDa.text = testo;
    }

    /// <summary>
    /// Only updates testo; a later call does not change the displayed text by itself.
    /// </summary>
    public void Traduci()
    {
        switch (PlayerPrefs.GetString("Lingua"))
        {
            case "English":
                testo = "Change language";
                break;
            case "Italian":
                testo = "Cambia lingua";
                break;
            case "Spanish":
                testo = "Cambiar idioma";
                break;
            case "German":
                testo = "Sprache ändern";
                break;
            case "Chinese":
                testo = "改变语言";
                break;
            default:
                break;
        }

    }
}
