/*
 * Plays the menu music, raising the volume over time, and lowers it once ButtonPressed is called
 * for the move into the game.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
[Serializable]
public class MusicFadeIn : MonoBehaviour
{
	public float audioVolume;
	public AudioClip mainMenuMusic;
	public bool startGame;

	public MusicFadeIn()
	{
		this.audioVolume = 0.1f;
	}

	public virtual void Start()
	{
		this.audio.volume = this.audioVolume;
	}

	public virtual void Update()
	{
		// Above 0.8 the volume is clamped back to 0.8, so the rise of 0.3 per second stops there,
		// about 2.3 seconds after starting at 0.1. Once startGame is set, the fall of 0.5 per
		// second outpaces the rise, for a net drop of 0.2 per second.
		if (!(this.audioVolume <= 0.8f))
		{
			this.audioVolume = 0.8f;
		}
		else
		{
			if (!(this.audioVolume >= 1))
			{
				this.audioVolume += 0.3f * Time.deltaTime;
				this.audio.volume = this.audioVolume;
			}
		}
		if (this.startGame)
		{
			this.audioVolume -= 0.5f * Time.deltaTime;
			this.audio.volume = this.audioVolume;
		}
	}

	public virtual void ButtonPressed()
	{
		this.startGame = true;
	}

	public virtual void Awake()
	{
		this.audio.clip = this.mainMenuMusic;
		this.audio.Play();
	}
}
