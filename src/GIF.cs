/*
 * Plays a sprite animation on a UI Image and sends it drifting along its local right axis, faster
 * as it ages. It also fades the image in and destroys it after five seconds. Start records the
 * spawn time, picks one of eight orientations and caches the Image. Each Update then picks the
 * frame, calls Switch to move and apply the one-time rotation, runs Fade and checks the lifetime.
 */
using UnityEngine;
using UnityEngine.UI;

public class GIF : MonoBehaviour
{
    public int framesPerSecond = 2;
    public Sprite[] frames;

    float quandoSeiNato, quantoHaiVissuto;

    int rand;
    Image img;

    bool haRuotato = false;
    float speed = 1f;
    // Start is called before the first frame update
    void Start()
    {
        quandoSeiNato = Time.time;

        rand = Random.Range(0, 8);
        img = GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        // Uses global time, so every instance shows the same frame; e.g. 2 fps, 4 frames and
        // Time.time 3.2 give 6.4 % 4 = 2.4, truncated to frame 2.
        int frame = (int)(Time.time * framesPerSecond % frames.Length);

        GetComponent<Image>().overrideSprite = frames[frame];

        quantoHaiVissuto = Time.time - quandoSeiNato;

        // Grows linearly from 1 unit/s at spawn to 6 at the five-second limit.
        speed = quantoHaiVissuto + 1;
        Switch();
        Fade();

        if (quantoHaiVissuto >= 5)
            Destroy(gameObject);
    }

    void Switch()
    {
        transform.Translate(Vector2.right * Time.deltaTime * speed);

        // Translate works in local space, so the rotation applied once here turns the travel
        // direction; the first call moves before rotating.
        if (!haRuotato)
        {
            switch (rand)
            {
                case 0:
                    transform.Rotate(Vector3.forward, 90);
                    break;
                case 1:
                    transform.Rotate(Vector3.forward, -90);
                    break;
                case 2:
                    transform.Rotate(Vector3.up, 180);
                    break;
                case 3:
                    transform.Rotate(Vector3.up, -180);
                    break;
                case 4:
                    transform.Rotate(Vector3.up, 180);
                    transform.Rotate(Vector3.forward, 45);
                    break;
                case 5:
                    transform.Rotate(Vector3.up, 180);
                    transform.Rotate(Vector3.forward, -45);
                    break;
                case 6:
                    transform.Rotate(Vector3.forward, 45);
                    break;
                case 7:
                    transform.Rotate(Vector3.forward, -45);
                    break;
            }

            haRuotato = true;
        }
    }

    bool Fade()
    {
        // Adds 0.1 alpha per frame, so an image starting at alpha 0 is opaque after ten frames.
        if (img.color.a < 1)
        {
            Color tempColor = img.color;
            img.color = new Color(tempColor.r, tempColor.g, tempColor.b, tempColor.a + 0.1f);
            return true;
        }
        return false;
    }
}
