/*
 * Plays background music: Awake publishes the shared instance, and Play uses the enum's value as
 * the clip index.
 */
using UnityEngine;

public class Music : MonoBehaviour
{
    public enum Type { MainMusic }

    public AudioSource audioSource;
    public AudioClip[] musics;

    public static Music instance;

    void Awake()
    {
        instance = this;
    }

    public void Play(Type type)
    {
        audioSource.clip = musics[(int)type];
        audioSource.Play();
    }
}
