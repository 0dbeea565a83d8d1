/*
 * Scene-wide audio helper reached through the static instance, which holds whichever object ran
 * Awake last. PlaySound layers one-shots, while PlayLoop and StopLoop set, play, stop and clear
 * the source's single clip.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
    public static SoundManager instance;

    [Header("Audio Source")]
    public AudioSource ManagerAudio;
    public AudioClip CraneSound;
    public AudioClip ExplosionSound;
    public AudioClip DrillSound;
    public AudioClip ScrewDriverSound;
    public AudioClip MixerSound;
    public AudioClip idletruck;
    public AudioClip[] CharSound;

    // Use this for initialization
    void Awake () {
        instance = this;
    }
	
    public void PlaySound(AudioClip x)
    {
        ManagerAudio.PlayOneShot(x);
    }

    public void PlayLoop(AudioClip x)
    {
        ManagerAudio.clip = x;
        ManagerAudio.Play();
    }

    public void StopLoop(AudioClip x)
    {
        // Stops whatever clip the source is playing, whichever clip is passed in.
        ManagerAudio.Stop();
        ManagerAudio.clip = null;
    }
}
