/*
 * Drives a spawned "you won" text. Start records its spawn time, picks one of nine movement cases
 * and fills the Text in the saved language. Each Update then moves it with speed rising by age,
 * raises its alpha and destroys it at five seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class traslaACaso : MonoBehaviour
{
    float speed = 1f, quandoSeiNato, quantoHaiVissuto;
    int rand;
    Text texto;
    string testo;

    // Start is called before the first frame update
    void Start()
    {
        quandoSeiNato = Time.time;
        // The integer overload excludes the maximum, giving 0 to 8, one value per switch case.
        rand = Random.Range(0, 9);
        texto = GetComponent<Text>();
        // Traduci must fill testo before it is copied; an unknown language leaves it null.
        Traduci();
        texto.text = testo;
    }

    bool Fade()
    {
        // Adds 0.1 per frame until alpha reaches at least 1, so a transparent text is fully
        // visible after ten frames.
        if (texto.color.a < 1)
        {
            Color tempColor = texto.color;
            texto.color = new Color(tempColor.r, tempColor.g, tempColor.b, tempColor.a + 0.1f);
            return true;
        }
        return false;
    }

    // Update is called once per frame
    void Update()
    {
        quantoHaiVissuto = Time.time - quandoSeiNato;

        // At age 2 s speed is 3, so at 60 fps one frame moves about 0.05 units.
        speed = quantoHaiVissuto + 1;

        // Cases 2 and 4 both go left and cases 5 and 8 both go down-right, so those directions
        // come up twice as often. The diagonal cases translate twice, moving √2 times faster than
        // the straight ones.
        switch (rand)
        {
            case 0:
                transform.Translate(Vector2.up * Time.deltaTime * speed);
                break;
            case 1:
                transform.Translate(Vector2.down * Time.deltaTime * speed);
                break;
            case 2:
                transform.Translate(Vector2.left * Time.deltaTime * speed);
                break;
            case 3:
                transform.Translate(Vector2.right * Time.deltaTime * speed);
                break;
            case 4:
                transform.Translate(Vector2.left * Time.deltaTime * speed);
                break;
            case 5:
                transform.Translate(Vector2.down * Time.deltaTime * speed);
                transform.Translate(Vector2.right * Time.deltaTime * speed);
                break;
            case 6:
                transform.Translate(Vector2.up * Time.deltaTime * speed);
                transform.Translate(Vector2.left * Time.deltaTime * speed);
                break;
            case 7:
                transform.Translate(Vector2.up * Time.deltaTime * speed);
                transform.Translate(Vector2.right * Time.deltaTime * speed);
                break;
            case 8:
                transform.Translate(Vector2.down * Time.deltaTime * speed);
                transform.Translate(Vector2.right * Time.deltaTime * speed);
                break;
            default:
                break;
        }
        Fade();

        if (quantoHaiVissuto >= 5)
            Destroy(gameObject);
    }

    public void Traduci()
    {
        switch (PlayerPrefs.GetString("Lingua"))
        {
            case "English":
                testo = "YOU WON";
                break;
            case "Italian":
                testo = "HAI VINTO";
                break;
            case "Spanish":
                testo = "GANASTE";
                break;
            case "German":
                testo = "SIE GEWONNEN";
                break;
            case "Chinese":
                testo = "你赢了";
                break;
            default:
                break;
        }

    }
}
