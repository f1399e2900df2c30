/*
 * Keeps one music player alive across scene loads and lets scenes choose a track through Instance.
 * The first object to run Awake becomes the instance, and later copies destroy their own
 * GameObject.
 */
using UnityEngine;

public class MusicSingleton : MonoBehaviour {

    public AudioClip music1;
    public AudioClip music2;
    public AudioClip music3;
    public AudioClip music4;
    public AudioClip music5;
    public AudioClip music6;
    public AudioClip music7;
    public AudioClip music8;

    // ссылка на экземпляр объекта
    private static MusicSingleton instance = null;

    // возвращает ссылку на экземпляр singleton-объекта
    public static MusicSingleton Instance
    {
        get
        {
            // This stays null until some MusicSingleton's Awake has run, so callers in Start rely
            // on Awake running first.
            return instance;
        }
    }

    // вызывается при создании объекта
    void Awake()
    {
        // если экземпляр уже есть, лишний объект уничтожается,
        // иначе сохраняем ссылку на текущий объект
        if (instance != null && instance != this)
        {
            Destroy(this.gameObject);
            return;
        }

        instance = this;
        // Kept across scene loads, so the track carries on into the next scene until another
        // playMusic call.
        DontDestroyOnLoad(this.gameObject);
    }

    public void playMusic1()
    {
        // Each playMusic method sets its clip on the same audio source and restarts playback,
        // which stops whatever was playing before.
        audio.clip = music1;
        audio.Play();
    }

    public void playMusic2()
    {
        audio.clip = music2;
        audio.Play();
    }

    public void playMusic3()
    {
        audio.clip = music3;
        audio.Play();
    }

    public void playMusic4()
    {
        audio.clip = music4;
        audio.Play();
    }

    public void playMusic5()
    {
        audio.clip = music5;
        audio.Play();
    }

    public void playMusic6()
    {
        audio.clip = music6;
        audio.Play();
    }

    public void playMusic7()
    {
        audio.clip = music7;
        audio.Play();
    }

    public void playMusic8()
    {
        audio.clip = music8;
        audio.Play();
    }
}
