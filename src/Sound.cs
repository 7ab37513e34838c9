/*
 * Plays one-shot effects: Awake publishes the shared instance, and each enum's value indexes its
 * clip array, so clips must be listed in enum order.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
    public enum Others { Buy }
    public enum Button { Default }

    public AudioSource audioSource;
    // Indexed by the enums above.
    public AudioClip[] others;
    public AudioClip[] buttons;

    public static Sound instance;

    void Awake()
    {
        instance = this;
    }

    public void Play(Others type)
    {
        audioSource.PlayOneShot(others[(int)type]);
    }

    public void PlayButton(Button type)
    {
        audioSource.PlayOneShot(buttons[(int)type]);
    }
}
