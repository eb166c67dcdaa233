/*
 * Plays the typing or success clip through the AudioSource on its own object; Awake publishes the
 * instance and caches that source, so PlaySound works only after Awake.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public enum SoundType { Typing, Success }

    public static AudioManager Instance { get; private set; }

    [SerializeField] private AudioClip typingClip;
    [SerializeField] private AudioClip successClip;
    private AudioSource audioSource;

    private void Awake()
    {
        Instance = this;
        audioSource = GetComponent<AudioSource>();
    }

    public void PlaySound(SoundType soundType)
    {
        audioSource.PlayOneShot(soundType == SoundType.Typing ? typingClip : successClip);
    }
}
