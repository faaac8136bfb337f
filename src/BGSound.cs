/*
 * Keeps one audio object alive across scene loads and exposes play and stop calls for its
 * background sound, background music and button-click sources, reached through the static
 * Instance.
 */
using Constants;
using UnityEngine;

public class BGSound : MonoBehaviour
{
    public AudioSource BG_Sound;
    public AudioSource BT_Sound;
    public AudioSource BG_Music;
    static BGSound instance = null;
    public static BGSound Instance
    {
        get
        {
            return instance;
        }
    }
    void Awake()
    {
        // A later copy destroys itself, so the first one to run Awake stays as Instance.
        if ((instance != null) && (instance != this))
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }
    public void Play_BG_Sound()
    {
        BG_Sound.Play();
    }
    public void Stop_BG_Sound()
    {
        BG_Sound.Stop();
    }
    public void Play_BG_Music()
    {
        BG_Music.Play();
    }
    public void Stop_BG_Music()
    {
        BG_Music.Stop();
    }
    public void BT_Sound_Effect()
    {
        BT_Sound.Play();
    }
}
