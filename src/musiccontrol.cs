/*
 * Plays one background song at a time from the clip array. playmusic starts clip t only when it
 * differs from songplaying, destroying the existing CurrentSong object first; t of -1 just stops
 * the music. PlayAudioClip builds a fresh CurrentSong object with an AudioSource parented under
 * GlobalGameLogic.
 */
using UnityEngine;
using System;

[Serializable]
public class musiccontrol : MonoBehaviour
{
	public AudioClip[] clip;
	public GameObject song;
	public int songplaying = -1;
	
	public void playmusic(int t)
	{
		if (t == -1)
		{
			stopmusic();
			songplaying = -1;
		}
		else if (songplaying != t)
		{
			stopmusic();
			// Clip 5 plays once, and its object is destroyed after the clip's length. Every other
			// clip loops.
			if (t == 5)
				PlayAudioClip(t,new Vector3(0,0,0),1,0);
			else
				PlayAudioClip(t,new Vector3(0,0,0),1,1);
			songplaying = t;
		}
	}
	
	public AudioSource PlayAudioClip(int t, Vector3 position, float volume, int loop)
	{
		song = new GameObject("CurrentSong");
		song.transform.position = position;
		AudioSource asource = (AudioSource) song.AddComponent(typeof(AudioSource));
		AudioClip songclip = clip[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(clip, t)];
		asource.clip = songclip;
		asource.volume = volume;
		asource.loop = loop == 1;
		asource.Play();
		if (loop == 0)
			UnityEngine.Object.Destroy(song, songclip.length);
		song.transform.parent = GameObject.Find("GlobalGameLogic").transform;
		return asource;
	}
	
	public void stopmusic()
	{
		song = GameObject.Find("CurrentSong");
		UnityEngine.Object.Destroy(song);
	}
}
