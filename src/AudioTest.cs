/*
 * Test harness that plays a random sound effect when X is released and a random song when M is
 * pressed, both through AudioManager.instance.
 */
using UnityEngine;

public class AudioTest : MonoBehaviour
{
    public float volume, pitch;
    public AudioClip[] clips, music;

    void Start()
    {

    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.X))
        {
            // Random.Range with ints excludes the upper bound, so the index runs from 0 to
            // clips.Length - 1 and the array needs at least one entry.
            AudioManager.instance.PlaySFX(clips[Random.Range(0, clips.Length)], volume, pitch);
        }

        if (Input.GetKeyDown(KeyCode.M))
        {
            AudioManager.instance.PlaySong(music[Random.Range(0, music.Length)], 1f, 1f, 0f, true, true);
        }
    }
}
