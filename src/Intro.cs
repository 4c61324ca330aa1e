using UnityEngine;

public class Intro : MonoBehaviour
{
    /// <summary>
    /// Delay in seconds; Start turns it into an absolute time.
    /// </summary>
    public float quantoTempo = 0.5f;
    // Start is called before the first frame update
    void Start()
    {
        quantoTempo += Time.time;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time.time > quantoTempo)
        {
            // A stored language skips the selection scene; an empty string means none was ever
            // chosen.
            if (PlayerPrefs.GetString("Lingua") != string.Empty)
                Application.LoadLevel("Gioco");
            else
                Application.LoadLevel("Lingua");
        }
    }
}
