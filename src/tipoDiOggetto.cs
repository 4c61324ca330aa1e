/// <summary>
/// Two object kinds, text (0) and image (1), serializable for Unity.
/// </summary>
[System.Serializable]
public enum tipoDiOggetto
{
    testo = 0,
    immagine = 1,
}
