using UnityEngine;

/// <summary>
/// The game's music, booster loop, click and zombie sounds. Other scripts reach it through Static,
/// which is set in Awake.
/// </summary>
public class SoundController : MonoBehaviour {

    public static SoundController Static;
    public AudioSource bgSound;
    public AudioSource Booster;
    public AudioSource clickSound;
    // Played by name: each source's object carries the sound's name, such as "ZomieHit".
    public AudioSource[] namedSounds;

    bool isMute = false;

    void Awake()
    {
        Static = this;
    }
    public void PlayClickSound()
    {
        clickSound.Play();
    }
    /// <summary>
    /// Mutes every sound of the game, or brings them back.
    /// </summary>
    public void ToggleMute()
    {
        isMute = !isMute;
        bgSound.mute = isMute;
        Booster.mute = isMute;
        clickSound.mute = isMute;
        foreach (AudioSource sound in namedSounds)
        {
            sound.mute = isMute;
        }
    }
    public void playSoundFromName(string soundName)
    {
        foreach (AudioSource sound in namedSounds)
        {
            if (sound.name == soundName)
            {
                sound.Play();
            }
        }
    }
}
