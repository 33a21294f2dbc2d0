/*
 * Plays the menu, game and fail music looping on the music source, the completion clip once, and
 * button clicks on the separate effects source. Awake publishes the instance for other scripts,
 * and SetSound mutes or unmutes both sources together.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static SoundManager instance;
	public AudioSource musicSource;
	public AudioSource effectsSource;
	public AudioClip mainMenuBGSound;
	public AudioClip gameBGSound;
	public AudioClip levelFailBGSound;
	public AudioClip completeSound;
	public AudioClip buttonClickedSound;
	public bool isRestart;

	void Awake() {
		instance = this;
	}

	public void playmainMenuBGSound() {
		playMusic(mainMenuBGSound, true);
	}

	public void playGameBGSound() {
		playMusic(gameBGSound, true);
	}

	public void playLevelFailBGSound() {
		playMusic(levelFailBGSound, true);
	}

	public void playCompleteSound() {
		playMusic(completeSound, false);
	}

	public void playButtonClickedSound() {
		effectsSource.clip = buttonClickedSound;
		effectsSource.Play();
	}

	// Off mutes the music and the effects; on lets them be heard again.
	public void SetSound(bool isOn) {
		musicSource.mute = !isOn;
		effectsSource.mute = !isOn;
	}

	/// <summary>
	/// The clip and loop flag are set before Play, so the source starts the new clip in the mode
	/// asked for.
	/// </summary>
	private void playMusic(AudioClip clip, bool loop) {
		musicSource.clip = clip;
		musicSource.loop = loop;
		musicSource.Play();
	}
}
