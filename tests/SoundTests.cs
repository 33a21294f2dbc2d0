using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class SoundTests {
	[Fact]
	public void SoundToggleOffMutesMusicAndOnPlaysItAgain() {
		Engine.Clear();
		var sound = new GameObject("SoundManager").AddComponent<SoundManager>();
		sound.musicSource = sound.gameObject.AddComponent<AudioSource>();
		sound.effectsSource = sound.gameObject.AddComponent<AudioSource>();
		sound.mainMenuBGSound = new AudioClip { name = "mainMenu" };
		var gameManager = new GameObject("GameManager").AddComponent<GameManager>();
		gameManager.soundButton = gameManager.gameObject.AddComponent<tk2dUIToggleButton>();
		sound.playmainMenuBGSound();

		gameManager.soundButton.IsOn = false;
		gameManager.OnSoundButtonClicked();
		Assert.True(sound.musicSource.mute);
		Assert.True(sound.effectsSource.mute);

		gameManager.soundButton.IsOn = true;
		gameManager.OnSoundButtonClicked();
		Assert.False(sound.musicSource.mute);
		Assert.True(sound.musicSource.isPlaying);
		Assert.Equal("mainMenu", sound.musicSource.clip.name);
	}
}
