/*
 * A singleton that holds AudioSources for two music tracks and three sound effects. It plays them
 * only when the saved ES3 flags isMusic and isSound are true. It remembers the music last started,
 * so a SettingEventArgs event can start or stop that track once the player changes the setting.
 * Awake keeps the first instance and destroys any later one. Start subscribes to the event through
 * the EventComponent.
 */
using GameFramework.Event;
using UnityEngine;
using UnityGameFramework.Runtime;

public class SoundManager : MonoBehaviour
{
    public static SoundManager share { get; private set; }
    public AudioSource music1;
    public AudioSource music2;
    public AudioSource pageEffect;
    public AudioSource getHeroEffect;
    public AudioSource levelUpEffect;
    /// <summary>
    /// Set by playMusic even while music is off, so switching music on later starts this track.
    /// stopMusic clears it.
    /// </summary>
    private AudioSource lastMusic;

    void Awake()
    {
        if (share == null)
        {
            share = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // A second manager destroys its own object, so share keeps the first one.
            Destroy(gameObject);
        }
    }

    void Start()
    {
        GameEntry.GetComponent<EventComponent>().Subscribe(SettingEventArgs.EventId, settingChange);
    }

    private void settingChange(object sender, GameEventArgs e)
    {
        // With no current track, a settings change does nothing.
        if (lastMusic == null)
        {
            return;
        }

        // ES3.Load without a default throws when the key is missing, so isMusic has to be saved
        // before any music or settings call. The same holds for isSound before any effect.
        if (ES3.Load<bool>("isMusic"))
        {
            if (!lastMusic.isPlaying)
            {
                lastMusic.Play();
            }
        }
        else
        {
            lastMusic.Stop();
        }
    }

    public void PlayMusic1()
    {
        playMusic(music1);
    }

    public void StopMusic1()
    {
        stopMusic(music1);
    }

    public void PlayMusic2()
    {
        playMusic(music2);
    }

    public void StopMusic2()
    {
        stopMusic(music2);
    }

    public void PlayPage()
    {
        playEffect(pageEffect);
    }

    public void PlayGetHeroEffect()
    {
        playEffect(getHeroEffect);
    }

    public void PlayLevelUpEffect()
    {
        playEffect(levelUpEffect);
    }

    private void playMusic(AudioSource music)
    {
        lastMusic = music;
        if (ES3.Load<bool>("isMusic") && !music.isPlaying)
        {
            music.Play();
        }
    }

    private void stopMusic(AudioSource music)
    {
        // Clears the last track whichever track is being stopped. Example: stopping music2 while
        // music1 was last still leaves no track for settingChange.
        lastMusic = null;
        music.Stop();
    }

    private void playEffect(AudioSource effect)
    {
        // Effects are not tracked, so a settings change never affects them.
        if (ES3.Load<bool>("isSound"))
        {
            effect.Play();
        }
    }
}
