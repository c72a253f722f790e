/*
 * Keeps a single persistent audio manager across scene loads. Other code calls
 * SoundManagerController.Instance.PlaySound with a SoundTypes value. PlaySound maps that value to
 * one of the assigned clips. GetAudioSource then plays the clip on an idle AudioSource, adding a
 * new source when none is free. The PlayerPrefs keys "Sound" and "bgMusic" act as mute flags: 0
 * means enabled.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManagerController : MonoBehaviour
{
	public static SoundManagerController Instance;
	public List<AudioSource> AudioSources;

	public AudioSource BackgroundSound;

	public AudioClip TouchBtn;
    public AudioClip eatCa;
    public AudioClip showWin;
    public AudioClip showLost;
    public AudioClip playerdie;
    public AudioClip eat_coin;
    public AudioClip eat_Bomb, PlayerLvUp;
    public AudioClip eat_Saobien,eat_Sua;
    public AudioClip hoisinh;
    public AudioClip water1, water2, water3, water4;
    public AudioClip tiengset;
    /// <summary>
    /// If an instance already exists, the new copy is destroyed at once. The first copy survives
    /// loads and sets the background music state from "bgMusic".
    /// </summary>
    void Awake ()
	{
		if (Instance) {
			DestroyImmediate (gameObject);

		} else {

			DontDestroyOnLoad (gameObject);

			Instance = this;

			if (PlayerPrefs.GetInt ("bgMusic") == 0) {
				PlayBackgroundSound ();
			} else {
				StopBackgroundSound ();
			}
		}
	}

	public void PlaySound (SoundTypes type)
	{
		// Any nonzero "Sound" value mutes every effect, including button clicks.
		if (PlayerPrefs.GetInt ("Sound") != 0) {
			return;
		}

		switch (type) {
		case SoundTypes.TouchBtn:
			GetAudioSource (TouchBtn);
			break;
        case SoundTypes.eatCa:
                GetAudioSource(eatCa); break;
        case SoundTypes.showWin:
            GetAudioSource(showWin); break;
        case SoundTypes.showLost:
            GetAudioSource(showLost); break;
        case SoundTypes.playerdie:
            GetAudioSource(playerdie); break;
        case SoundTypes.eat_coin:
            GetAudioSource(eat_coin); break;
        case SoundTypes.eat_Bomb:
            GetAudioSource(eat_Bomb); break;
        case SoundTypes.PlayerLvUp:
            GetAudioSource(PlayerLvUp); break;
        case SoundTypes.eat_Saobien:
            GetAudioSource(eat_Saobien); break;
        case SoundTypes.eat_Sua:
            GetAudioSource(eat_Sua); break;
        case SoundTypes.hoisinh:
            GetAudioSource(hoisinh); break;
        case SoundTypes.water1:
            GetAudioSource(water1); break;
        case SoundTypes.water2:
            GetAudioSource(water2); break;
        case SoundTypes.water3:
            GetAudioSource(water3); break;
        case SoundTypes.water4:
            GetAudioSource(water4); break;
        case SoundTypes.tiengset:
            GetAudioSource(tiengset); break;
        // A SoundTypes value with no matching case plays nothing.
        default:
			break;
		}
	}

	/// <summary>
	/// The first AudioSource that is not playing takes the clip. If all are busy, a new source is
	/// added and kept. For example, with three sources all playing, a fourth is created. The pool
	/// only grows and is never trimmed.
	/// </summary>
	public void GetAudioSource (AudioClip sound)
	{
		foreach (AudioSource s in AudioSources) {
			if (s.isPlaying == false) {
				s.clip = sound;
				s.Play ();
				return;
			}
		}

		AudioSource src = gameObject.AddComponent<AudioSource> ();
		src.clip = sound;
		src.Play ();
		AudioSources.Add (src);
	}

	public void StopBackgroundSound ()
	{
		BackgroundSound.Pause ();
	}

	public void PlayBackgroundSound ()
	{
		BackgroundSound.Play ();
	}
}
