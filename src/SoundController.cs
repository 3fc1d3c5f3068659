using UnityEngine;

/// <summary>
/// Plays the music and the button sounds. It sits on the Menu scene's SoundController object and
/// keeps that object across scene loads.
/// </summary>
public class SoundController : MonoBehaviour
{

	public AudioSource musicSource;
	public AudioClip menuClip;
	public AudioClip gamePlayClip;
	public AudioClip buttonClip;
	public AudioClip buttonBulletClip;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
	}

	public void changeBGClipforGamePlay()
	{
		playMusic(gamePlayClip);
	}

	public void changeBGClipforMenus()
	{
		playMusic(menuClip);
	}

	public void playButtonsSound()
	{
		musicSource.PlayOneShot(buttonClip);
	}

	public void playButtonBulletSound()
	{
		musicSource.PlayOneShot(buttonBulletClip);
	}

	// Asking for the music that already plays leaves it playing.
	void playMusic(AudioClip clip)
	{
		if (musicSource.clip != clip)
		{
			musicSource.clip = clip;
			musicSource.Play();
		}
	}
}
