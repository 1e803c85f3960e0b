/*
 * Persistent singleton that plays music and sound effects through two AudioSources, taking volumes
 * and mute flags from PlayerPrefs. changeClip starts a one-second fade-out coroutine that then
 * loads and plays the chosen track from Resources. The cor field marks that a fade is in progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
	public static AudioManager instance = null;

	public AudioSource efxSource;

	public AudioSource musicSource;

	public List<AudioClip> Soundeffect;

	public List<string> musics;

	public float lowPitchRange = 0.95f;

	public float highPitchRange = 1.05f;

	private int current = -1;

	private IEnumerator cor;

	private void Awake()
	{
		if (instance == null)
		{
			instance = this;
		}
		else if (instance != this)
		{
			Object.Destroy(base.gameObject);
		}
		Object.DontDestroyOnLoad(base.gameObject);
		LoadOptions();
	}

	public void LoadOptions()
	{
		musicSource.volume = PlayerPrefs.GetFloat("Volume", 1f);
		efxSource.volume = PlayerPrefs.GetFloat("VolumeE", 1f);
		if (PlayerPrefs.GetInt("Nomusic") == 1)
		{
			musicSource.enabled = false;
		}
		else
		{
			musicSource.enabled = true;
		}
		if (PlayerPrefs.GetInt("Nosound") == 1)
		{
			efxSource.enabled = false;
		}
		else
		{
			efxSource.enabled = true;
		}
	}

	public void changeClip(int i)
	{
		// Requests that arrive during a fade, or for the track already chosen, are ignored.
		// current is set before loading, so repeating an index mid-fade is also dropped.
		if (cor == null && i != current)
		{
			current = i;
			cor = ChangeMusic(i);
			StartCoroutine(cor);
		}
	}

	private IEnumerator ChangeMusic(int i)
	{
		float time = Time.time;
		while (Time.time - time < 1f)
		{
			// The fade is linear: 0.25 s in, the volume is 0.75 of the saved Volume.
			musicSource.volume = (1f - Time.time + time) * PlayerPrefs.GetFloat("Volume", 1f);
			yield return null;
		}
		// The path comes from musics, and the as cast yields null if the resource is not an
		// AudioClip.
		musicSource.clip = Resources.Load(musics[i]) as AudioClip;
		yield return null;
		musicSource.volume = PlayerPrefs.GetFloat("Volume", 1f);
		musicSource.Play();
		cor = null;
	}

	public void PlaySingle(int i)
	{
		Debug.Log("Sound" + i);
		efxSource.clip = Soundeffect[i];
		efxSource.Play();
	}

	/// <summary>
	/// Pitch set here stays on efxSource for later PlaySingle calls. The int Range excludes its
	/// upper bound, so num runs from 0 to Length-1. With no clips, clips[0] is out of range.
	/// </summary>
	public void RandomizeSfx(params AudioClip[] clips)
	{
		int num = Random.Range(0, clips.Length);
		float pitch = Random.Range(lowPitchRange, highPitchRange);
		efxSource.pitch = pitch;
		efxSource.clip = clips[num];
		efxSource.Play();
	}
}
