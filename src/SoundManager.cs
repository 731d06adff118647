/*
 * Keeps one background-music AudioSource alive across scene loads and drives the menu's sound
 * toggle from a saved setting. The int preference "sound" is shared state: 0 means on and 1 means
 * muted. SoundSystem applies that state without changing it, while SetSoundSystem flips it and
 * then applies the new state. Both update the sound icon through Menu.instance, so a Menu must
 * already have run Awake.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;
    public AudioSource source;
    public AudioClip[] backgroundClip, effectClip;
    
    void Awake()
    {
        if (instance == null)
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
        else
        {
            // Later copies are destroyed so only the first source keeps playing.
            Destroy(gameObject);
        }

        SoundSystem();
    }

    public void PlayBG()
    {
        source.clip = backgroundClip[0];
        source.Play();
        source.loop = true;
    }

    public void SoundSystem()
    {
        // A missing "sound" key reads as 0, so the first launch starts with music on; values other
        // than 0 or 1 change nothing.
        switch (PlayerPrefs.GetInt("sound"))
        {
            case 0:
                Menu.instance.soundImage.sprite = Menu.instance.soundSpr[0];
                source.volume = 1f;
                PlayBG();
                break;
            case 1:
                Menu.instance.soundImage.sprite = Menu.instance.soundSpr[1];
                source.volume = 0f;
                break;
        }
    }

    public void SetSoundSystem()
    {
        // Example: a stored 0 becomes 1, showing the muted icon at volume 0; a stored 1 becomes 0,
        // showing the on icon at volume 1 and restarting the music.
        switch (PlayerPrefs.GetInt("sound"))
        {
            case 0:
                Menu.instance.soundImage.sprite = Menu.instance.soundSpr[1];
                PlayerPrefs.SetInt("sound", 1);
                source.volume = 0f;
                break;
            case 1:
                Menu.instance.soundImage.sprite = Menu.instance.soundSpr[0];
                PlayerPrefs.SetInt("sound", 0);
                source.volume = 1f;
                PlayBG();
                break;
        }
    }
}
