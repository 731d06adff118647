/*
 * Handles main-menu buttons: it starts the game or opens a web page, shows and closes the help
 * panel, and toggles sound. Awake publishes the instance through a static field. SoundManager
 * reads that field to swap the sound icon between the soundSpr sprites, while the sound state
 * itself lives in SoundManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu : MonoBehaviour
{
    /// <summary>
    /// Overwritten by the most recent Menu to run Awake.
    /// </summary>
    public static Menu instance;
    public Animator helpAnim;
    public GameObject helpObject;
    public Image soundImage;
    /// <summary>
    /// Index 0 is the sound-on icon and index 1 the muted icon.
    /// </summary>
    public Sprite[] soundSpr;

    void Awake()
    {
        instance = this;
    }

    public void PlayGame(int index)
    {
        switch (index)
        {
            case 0:
                // Stops the persistent music before the scene change, so it doesn't carry over
                // into the game.
                SoundManager.instance.source.Stop();
                Application.LoadLevel("Game");
                break;
            case 1:
                Application.OpenURL("https://www.google.com");
                break;
        }
        
    }

    public void Help(int index)
    {
        switch (index)
        {
            case 0:
                // Activate first, because an inactive object's Animator cannot play the "help"
                // state.
                helpObject.SetActive(true);
                helpAnim.Play("help");
                break;
            case 1:
                helpAnim.Play("helpok");
                break;
        }
    }

    public void Sound()
    {
        SoundManager.instance.SetSoundSystem();
    }
}
