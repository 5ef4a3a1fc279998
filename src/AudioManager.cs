using System.Collections;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager instance;

    // The song playing now. A new song replaces it.
    AudioSource activeSong = null;

    private void Awake()
    {
        instance = this;
    }

    public void PlaySFX(AudioClip effect, float volume = 1f, float pitch = 1f)
    {
        AudioSource source = CreateSource(effect, volume, pitch, false);
        source.Play();

        // The effect's object goes once the clip has played.
        Destroy(source.gameObject, effect.length);
    }

    public void PlaySong(AudioClip song, float maxVolume = 1f, float pitch = 1f, float startingVolume = 0f, bool playOnStart = true, bool loop = true)
    {
        if (activeSong != null)
        {
            Destroy(activeSong.gameObject);
        }

        activeSong = CreateSource(song, startingVolume, pitch, loop);
        if (playOnStart)
        {
            activeSong.Play();
        }

        StartCoroutine(RaiseVolume(activeSong, maxVolume));
    }

    AudioSource CreateSource(AudioClip clip, float volume, float pitch, bool loop)
    {
        AudioSource source = new GameObject(clip.name).AddComponent<AudioSource>();
        source.clip = clip;
        source.volume = volume;
        source.pitch = pitch;
        source.loop = loop;
        return source;
    }

    /// <summary>
    /// Rises by one volume unit a second until maxVolume, or until another song replaces this one.
    /// </summary>
    IEnumerator RaiseVolume(AudioSource song, float maxVolume)
    {
        while (song == activeSong && song.volume != maxVolume)
        {
            song.volume = Mathf.MoveTowards(song.volume, maxVolume, Time.deltaTime);
            yield return null;
        }
    }
}
