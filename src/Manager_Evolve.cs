using UnityEngine;

/// <summary>
/// Holds the evolve sound: Character starts it when it evolves and the next question stops it.
/// </summary>
public class Manager_Evolve : MonoBehaviour
{
    static Manager_Evolve instance = null;
    public AudioSource SoundEvolve;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public static void Play_SoundEvolve()
    {
        if (instance.SoundEvolve.enabled)
        {
            instance.SoundEvolve.Play();
        }
    }

    public static void Stop_SoundEvolve()
    {
        instance.SoundEvolve.Stop();
    }
}
