/*
 * These xUnit tests play the game through the scenes that Program.RegistraScene builds, moving
 * simulated time with Motore.Frame and Program.Aspetta and clicking buttons through
 * Program.Bottoni. The constructor points PlayerPrefs at a new temporary file, so each test starts
 * with no saved language unless Avvia writes one. Avvia loads a scene and runs one frame. Nasce
 * clicks the win button and waits for a spawned object, and Vive checks that object's fade, speed
 * and lifetime. Motore and Time are static, so time keeps accumulating from one test to the next,
 * and the assertions use only differences.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game's jobs, played through the example's scenes and buttons, with a
// temporary prefs file.
public class GiocoTests : System.IDisposable
{
    public GiocoTests()
    {
        // xUnit creates a new instance for each test, so every test gets its own file and a
        // language saved in one test never leaks into another.
        PlayerPrefs.percorso = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        Program.RegistraScene();
    }

    /// <summary>
    /// File.Delete does nothing when the file was never written, as happens in tests that save no
    /// language.
    /// </summary>
    public void Dispose() => File.Delete(PlayerPrefs.percorso);

    /// <summary>
    /// The language is saved before loading so the scene can read it at its first frame; the one
    /// frame also runs each active component's Start and first Update.
    /// </summary>
    static void Avvia(string scena, string lingua = null)
    {
        if (lingua != null)
            PlayerPrefs.SetString("Lingua", lingua);
        Motore.Carica(scena);
        Motore.Frame(Program.Passo);
    }

    static string[] Didascalie() => Program.Bottoni().Select(b => b.GetComponent<Text>().text).ToArray();

    // Clicks the win button, then waits for the first spawned object that has a T.
    static GameObject Nasce<T>() where T : Component
    {
        Program.Bottoni()[0].click();
        // 300 frames is 10 simulated seconds.
        for (int i = 0; i < 300; i++)
        {
            Motore.Frame(Program.Passo);
            // Buttons carry a Text too, so they are excluded; the prefab never enters Oggetti, so
            // only spawned copies can match.
            var nato = Motore.Oggetti.FirstOrDefault(go => go.GetComponent<T>() != null && go.GetComponent<Bottone>() == null);
            if (nato != null)
                return nato;
        }
        throw new System.Exception("nothing spawned with a " + typeof(T).Name);
    }

    static float Distanza(Vector3 a, Vector3 b) => System.Math.Abs(a.x - b.x) + System.Math.Abs(a.y - b.y);

    // A spawned object fades in to alpha 1, moves faster with age and is gone 5 s after it was born.
    static void Vive(GameObject go, System.Func<float> alpha)
    {
        // Times are measured from roughly the moment of birth: p1 at 1 s, p2 at 3.5 s, and the
        // final position at 4.5 s; the object must still exist at 4.5 s and be gone at 5.2 s.
        var p0 = go.transform.localPosition;
        Program.Aspetta(1);
        var p1 = go.transform.localPosition;
        Assert.InRange(alpha(), 1f, 1.1f);
        Program.Aspetta(2.5f);
        var p2 = go.transform.localPosition;
        Program.Aspetta(1);
        // The first second's travel must be at least 0.5, and at least 1 shorter than the travel
        // from 3.5 s to 4.5 s.
        Assert.InRange(Distanza(p0, p1), 0.5f, Distanza(p2, go.transform.localPosition) - 1);
        Assert.Contains(go, Motore.Oggetti);
        Program.Aspetta(0.7f);
        Assert.DoesNotContain(go, Motore.Oggetti);
    }

    [Fact]
    public void IntroAttendeMezzoSecondoPoiApreLaSceltaOIlGioco()
    {
        // Avvia's frame plus 0.4 s reaches about 0.43 s and the scene is still Intro; 0.2 s more
        // reaches about 0.63 s, and with no saved language the next scene is Lingua.
        Avvia("Intro");
        Program.Aspetta(0.4f);
        Assert.Equal("Intro", Motore.Scena);
        Program.Aspetta(0.2f);
        Assert.Equal("Lingua", Motore.Scena);

        Avvia("Intro", "German");
        Program.Aspetta(0.6f);
        Assert.Equal("Gioco", Motore.Scena);
    }

    [Fact]
    public void UnBottoneDiLinguaLaSalvaEApreIlGioco()
    {
        Avvia("Lingua");
        Assert.Equal(new[] { "English", "Italian", "Spanish", "German", "Chinese" }, Didascalie());
        Program.Bottoni()[1].click();
        // LoadLevel only records the scene name, and Motore.Frame loads it at the end of the
        // frame, so one frame is needed before checking the scene.
        Motore.Frame(Program.Passo);
        Assert.Equal("Italian", PlayerPrefs.GetString("Lingua"));
        Assert.Equal("Gioco", Motore.Scena);
    }

    [Theory]
    [InlineData("English", "Click here to win", "Change language", "YOU WON")]
    [InlineData("Italian", "Clicca qui per vincere", "Cambia lingua", "HAI VINTO")]
    [InlineData("Spanish", "Haga clic aquí para ganar", "Cambiar idioma", "GANASTE")]
    [InlineData("German", "Klicken Sie hier, um zu gewinnen", "Sprache ändern", "SIE GEWONNEN")]
    [InlineData("Chinese", "点击这里夺冠", "改变语言", "你赢了")]
    [InlineData("Klingon", null, null, null)]
    public void ITestiSonoNellaLinguaSalvata(string lingua, string vinci, string cambia, string haiVinto)
    {
        Avvia("Gioco", lingua);
        Assert.Equal(new[] { vinci, cambia }, Didascalie());
        // The copy joins Oggetti through the GameObject constructor, so the next frame runs its
        // Start; the Klingon row expects every text to stay null.
        var testo = Object.Instantiate(Object.FindObjectOfType<Gestione>().haiVintoGO);
        Motore.Frame(Program.Passo);
        Assert.Equal(haiVinto, testo.GetComponent<Text>().text);
    }

    [Fact]
    public void VinciNascondeIlBottoneEGeneraSemprePiuSpesso()
    {
        Avvia("Gioco", "English");
        var canvas = Object.FindObjectOfType<Canvas>().transform;
        Program.Bottoni()[0].click();
        // Child 0 of the canvas is the win button, created first.
        Assert.False(canvas.GetChild(0).gameObject.activeSelf);

        var nati = new Dictionary<GameObject, (float tempo, Vector3 posto)>();
        // 180 frames is 6 simulated seconds; each new object is recorded with the time and
        // position at which it was first seen.
        for (int i = 0; i < 180; i++)
        {
            Motore.Frame(Program.Passo);
            foreach (var go in Motore.Oggetti.Where(go => go.transform != canvas && !nati.ContainsKey(go)))
                nati[go] = (Time.time, go.transform.localPosition);
        }
        var nuovi = nati.Keys.Skip(2).ToList();
        // Skipping the canvas and the two buttons leaves the live spawned objects, which must be
        // canvas children from index 2 onward in the same order, so destroyed objects must also
        // have left the child list.
        var vivi = Motore.Oggetti.Skip(3).ToList();
        Assert.All(vivi, go => Assert.Same(go.transform, canvas.GetChild(2 + vivi.IndexOf(go))));
        Assert.Contains(nuovi, go => go.GetComponent<Text>() != null);
        Assert.Contains(nuovi, go => go.GetComponent<Image>() != null);
        // More than half the x positions must differ, which shows that the spawn positions vary.
        Assert.True(nuovi.Select(go => nati[go].posto.x).Distinct().Count() > nuovi.Count / 2);
        var tempi = nuovi.Select(go => nati[go].tempo).ToList();
        // The last gap between spawns must be more than 0.1 s shorter than the first, so spawning
        // speeds up.
        Assert.True(tempi[^1] - tempi[^2] < tempi[1] - tempi[0] - 0.1f);
    }

    [Fact]
    public void IlTestoVolanteDiceHaiVintoESvanisce()
    {
        Avvia("Gioco", "Italian");
        var testo = Nasce<Text>();
        Vive(testo, () => testo.GetComponent<Text>().color.a);
        Assert.Equal("HAI VINTO", testo.GetComponent<Text>().text);
    }

    [Fact]
    public void LImmagineAnimataMostraIlFotogrammaDelTempoESvanisce()
    {
        Avvia("Gioco", "Italian");
        var nyan = Nasce<Image>();
        var gif = nyan.GetComponent<GIF>();
        var immagine = nyan.GetComponent<Image>();
        for (int i = 0; i < 6; i++)
        {
            Motore.Frame(Program.Passo);
            // The expected frame is the integer part of time × framesPerSecond modulo the frame
            // count: for example, 8 frames per second at 2.0 s gives 16 % 6 = 4.
            Assert.Same(gif.frames[(int)(Time.time * gif.framesPerSecond % gif.frames.Length)], immagine.overrideSprite);
        }
        Vive(nyan, () => immagine.color.a);
    }

    [Fact]
    public void CambiaLinguaTornaAllaScelta()
    {
        Avvia("Gioco", "English");
        // Button 1 is the change-language button; the following frame lets the requested scene
        // load.
        Program.Bottoni()[1].click();
        Motore.Frame(Program.Passo);
        Assert.Equal("Lingua", Motore.Scena);
    }
}
