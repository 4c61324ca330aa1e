/*
 * Labels the attached Text with a "click here to win" prompt chosen by the language stored in
 * PlayerPrefs under "Lingua".
 */
using UnityEngine;
using UnityEngine.UI;

public class TraduciBottoneVinci : MonoBehaviour
{
    Text testoDa;
    string testo;

    // Start is called before the first frame update
    void Start()
    {
        testoDa = GetComponent<Text>();
        // Fills testo first; with no matching language it stays null when copied to the label.
        Traduci();

        testoDa.text = testo;
    }

    /// <summary>
    /// Writes only the field, so calling it after Start leaves the label unchanged.
    /// </summary>
    public void Traduci()
    {
        switch (PlayerPrefs.GetString("Lingua"))
        {
            case "English":
                testo = "Click here to win";
                break;
            case "Italian":
                testo = "Clicca qui per vincere";
                break;
            case "Spanish":
                testo = "Haga clic aquí para ganar";
                break;
            case "German":
                testo = "Klicken Sie hier, um zu gewinnen";
                break;
            case "Chinese":
                testo = "点击这里夺冠";
                break;
            default:
                break;
        }

    }
}
