/*
 * Plays one-shot sound effects from the clip array. Each sound gets its own temporary object,
 * which is destroyed when the clip finishes.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class playsounds : MonoBehaviour
{
    public AudioClip[] clip;

    public GameObject song;

    /// <summary>
    /// Plays clip t at the world origin at full volume.
    /// </summary>
    public void playeffect(int t)
    {
        PlayAudioClip(t, new Vector3(0, 0, 0), 1);
    }

    public AudioSource PlayAudioClip(int t, Vector3 position, float volume)
    {
        GameObject go = new GameObject("Sound Effect");
        go.transform.position = position;
        AudioSource source = (AudioSource) go.AddComponent(typeof(AudioSource));
        source.clip = clip[RuntimeServices.NormalizeArrayIndex(clip, t)];
        source.volume = volume;
        source.Play();
        Destroy(go, clip[RuntimeServices.NormalizeArrayIndex(clip, t)].length);
        return source;
    }
}
