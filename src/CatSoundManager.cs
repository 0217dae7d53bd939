/*
 * Plays the cat's sounds through the one AudioSource on the same object and publishes itself as a
 * static instance in Awake. The pitch methods fetch the source on demand, so a size change can set
 * the pitch before Awake has run; Purr, Yowl and Meow use the source directly.
 */
using System.Collections.Generic;
using UnityEngine;
[RequireComponent(typeof(AudioSource))]
public class CatSoundManager : MonoBehaviour {
    public List<AudioClip> clips;
    public AudioClip yowlClip;
    private AudioSource source;
    public static CatSoundManager instance;
    void Awake() {
        instance = this;
        // Initialize audio source
        if (source == null)
            InitializeAudioSource();
        ResetPitch();
    }
    public void RaisePitch() {
        // Initialize audio source
        if (source == null)
            InitializeAudioSource();
        source.pitch = 1.6f;
    }
    public void LowerPitch() {
        // Initialize audio source
        if (source == null)
            InitializeAudioSource();
        source.pitch = 0.75f;
    }
    public void ResetPitch() {
        // Initialize audio source
        if (source == null)
            InitializeAudioSource();
        source.pitch = 1;
    }
    public void Purr() {
        source.clip = clips[0];
        source.loop = true;
        source.Play();
    }
    public void StopPurr() {
        source.loop = false;
        source.Pause();
    }
    public void Yowl() {
        source.clip = yowlClip;
        source.Play();
    }
    /// <summary>
    /// The int range 1 to 3 excludes 3, so Meow picks clip 1 or 2 and never clip 0, which Purr
    /// loops; the list needs at least three clips.
    /// </summary>
    public void Meow() {
        int rng = Random.Range(1, 3);
        source.clip = clips[rng];
        source.Play();
    }

    private void InitializeAudioSource() {
        source = gameObject.GetComponent<AudioSource>();
    }
}
