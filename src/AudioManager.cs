using UnityEngine;
using UnityEngine.Audio;

/// <summary>
/// Plays the game's sound effects through the mixer whose levels the profile sets.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;

    public AudioMixer mixer;
    public AudioSource SFXSource;

    /// <summary>
    /// One clip per SFX value, indexed by it.
    /// </summary>
    public AudioClip[] SFXClips;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        GameManager.Profile.UpdateMixers();
    }

    public void PlaySFX(SFX sfx)
    {
        SFXSource.PlayOneShot(SFXClips[(int)sfx]);
    }
}
