/*
 * After Vinci hides the canvas's first child and sets haVinto, Update spawns at a shrinking
 * interval. Each spawn is either a text prefab (65%) or a nyan prefab (35%), placed at a random
 * spot on the canvas. CambiaLingua loads the language scene.
 */
using UnityEngine;

public class Gestione : MonoBehaviour
{
    bool haVinto;
    float traQuantoControllo, ogniQuantoControllo = 0.5f;
    public GameObject haiVintoGO, nyan;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Nothing spawns until Vinci has run; traQuantoControllo holds the next allowed spawn
        // time.
        if (haVinto && Time.time > traQuantoControllo)
        {
            traQuantoControllo = Time.time + ogniQuantoControllo;
            ControllaTraMeno();
            int random = Random.Range(0, 100);
            if (random < 65)
                GeneraTesto();
            else
                GeneraNyan();
        }
    }

    void GeneraTesto()
    {
        GameObject go = Instantiate(haiVintoGO);
        go.transform.SetParent(FindObjectOfType<Canvas>().transform, false);

        go.GetComponent<RectTransform>().localPosition = new Vector3(Random.Range(-Screen.width / 2, Screen.width / 2), Random.Range(-Screen.height / 2, Screen.height / 2), 0);
    }

    void GeneraNyan()
    {
        GameObject go = Instantiate(nyan);
        go.transform.SetParent(FindObjectOfType<Canvas>().transform, false);

        go.GetComponent<RectTransform>().localPosition = new Vector3(Random.Range(-Screen.width / 2, Screen.width / 2), Random.Range(-Screen.height / 2, Screen.height / 2), 0);
    }

    void ControllaTraMeno()
    {
        // Cuts 0.02 per spawn from 0.5 until the interval falls below 0.02, after about 25 spawns,
        // leaving it near zero so spawns come about once per frame.
        if (ogniQuantoControllo >= 0.02f)
            ogniQuantoControllo -= 0.02f;
    }

    public void Vinci()
    {
        FindObjectOfType<Canvas>().transform.GetChild(0).gameObject.SetActive(false);
        haVinto = true;
    }

    public void CambiaLingua()
    {
        Application.LoadLevel("Lingua");
    }
}
