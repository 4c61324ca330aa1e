// Example host: does the Unity editor's part (builds the three scenes in code) and the player's
// (runs frames, takes button clicks typed at the console and prints what the screen would show).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A clickable button; the click calls what the editor's OnClick would.
/// </summary>
public class Bottone : MonoBehaviour
{
    /// <summary>
    /// Main calls this directly in place of an editor event; the host builders always set it, so a
    /// button made any other way with no click would throw a NullReferenceException when picked.
    /// </summary>
    public Action click;
}

public static class Program
{
    /// <summary>
    /// One simulated frame is a thirtieth of a second, so Aspetta(1) runs 30 frames.
    /// </summary>
    public const float Passo = 1f / 30;

    /// <summary>
    /// Each builder runs inside Motore.Carica after Oggetti has been replaced, so every GameObject
    /// it creates joins the new scene; registering a name again overwrites the earlier builder.
    /// </summary>
    public static void RegistraScene()
    {
        Motore.Registra("Intro", () => new GameObject("Intro").AddComponent<Intro>());
        Motore.Registra("Lingua", () =>
        {
            var canvas = NuovoCanvas();
            var scelta = canvas.AddComponent<setLingua>();
            // The foreach variable is fresh on each pass, so each closure keeps its own language:
            // button 2 calls setL("Italian").
            foreach (var lingua in new[] { "English", "Italian", "Spanish", "German", "Chinese" })
                NuovoBottone(canvas, () => scelta.setL(lingua)).GetComponent<Text>().text = lingua;
        });
        Motore.Registra("Gioco", () =>
        {
            var canvas = NuovoCanvas();
            var gestione = canvas.AddComponent<Gestione>();
            // Order counts: Bottoni lists buttons in creation order, so the win button is number 1
            // (index 0) and the language button is number 2.
            NuovoBottone(canvas, gestione.Vinci).AddComponent<TraduciBottoneVinci>();
            NuovoBottone(canvas, gestione.CambiaLingua).AddComponent<TraduciBottoneLingua>();

            // Prefabs: out of the scene, at alpha 0 so that the fade-in shows.
            gestione.haiVintoGO = NuovoPrefab("haiVinto");
            gestione.haiVintoGO.AddComponent<Text>().color = new Color(1, 1, 1, 0);
            gestione.haiVintoGO.AddComponent<traslaACaso>();
            gestione.nyan = NuovoPrefab("nyan");
            gestione.nyan.AddComponent<Image>().color = new Color(1, 1, 1, 0);
            // Missing art: blank placeholder sprites, known by their names.
            gestione.nyan.AddComponent<GIF>().frames = Enumerable.Range(0, 6).Select(i => new Sprite { name = "nyan" + i }).ToArray();
        });
    }

    static GameObject NuovoCanvas()
    {
        var canvas = new GameObject("Canvas");
        canvas.AddComponent<Canvas>();
        return canvas;
    }

    /// <summary>
    /// Parenting to the canvas means hiding the canvas also hides the button through
    /// activeInHierarchy; the caption stays null until a caller or another component sets it.
    /// </summary>
    static GameObject NuovoBottone(GameObject canvas, Action click)
    {
        var bottone = new GameObject("Bottone");
        bottone.transform.SetParent(canvas.transform, false);
        bottone.AddComponent<Text>();
        bottone.AddComponent<Bottone>().click = click;
        return bottone;
    }

    /// <summary>
    /// The GameObject constructor has already added the object to the current scene; removing it
    /// keeps it out of frames and out of Schermo, so it serves only as a template for Instantiate.
    /// </summary>
    static GameObject NuovoPrefab(string nome)
    {
        var prefab = new GameObject(nome);
        Motore.Oggetti.Remove(prefab);
        return prefab;
    }

    public static void Aspetta(float secondi)
    {
        // The half-step margin absorbs float drift: from time t with secondi 1, fine is t + 1 -
        // 1/60, so after 29 frames t + 0.967 is still below it and after 30 frames t + 1 is not,
        // giving exactly 30 frames even if the sum rounds a little low.
        for (float fine = Time.time + secondi - Passo / 2; Time.time < fine;)
            Motore.Frame(Passo);
    }

    static IEnumerable<GameObject> Visibili() => Motore.Oggetti.Where(go => go.activeInHierarchy);

    /// <summary>
    /// The list is rebuilt on every call, so hidden buttons drop out and the numbers of the rest
    /// shift.
    /// </summary>
    public static List<Bottone> Bottoni() => Visibili().Select(go => go.GetComponent<Bottone>()).Where(b => b != null).ToList();

    public static string Schermo()
    {
        var righe = new List<string> { $"== {Motore.Scena}, {Time.time:0.00} s" };
        var bottoni = Bottoni();
        foreach (var go in Visibili())
        {
            var testo = go.GetComponent<Text>();
            var immagine = go.GetComponent<Image>();
            var p = go.transform.localPosition;
            // Buttons are tested first because they also carry a Text, which would otherwise print
            // as loose text; objects with neither Text nor Image, such as the canvas, print
            // nothing.
            if (go.GetComponent<Bottone>() is Bottone b)
                righe.Add($"[{bottoni.IndexOf(b) + 1}] {testo.text}");
            else if (testo != null)
                righe.Add($"text \"{testo.text}\" at ({p.x:0.0}, {p.y:0.0}) alpha {testo.color.a:0.0}");
            else if (immagine != null)
                righe.Add($"image {immagine.overrideSprite?.name} at ({p.x:0.0}, {p.y:0.0}) alpha {immagine.color.a:0.0}");
        }
        return string.Join(Environment.NewLine, righe);
    }

    public static void Main()
    {
        RegistraScene();
        Motore.Carica("Intro");
        Aspetta(1);
        Console.WriteLine(Schermo());
        for (string riga; (riga = Console.ReadLine()) != null;)
        {
            // No frame runs between the last printout and this call, so the numbers match the
            // screen the user just saw.
            var bottoni = Bottoni();
            if (int.TryParse(riga, out int n) && n >= 1 && n <= bottoni.Count)
                bottoni[n - 1].click();
            else if (riga.Trim() != "")
            {
                Console.WriteLine("Type a shown button's number, or an empty line to wait one second.");
                continue;
            }
            Aspetta(1);
            Console.WriteLine(Schermo());
        }
    }
}
