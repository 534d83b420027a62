/*
 * Routes effects and music through GameAudio's two sources, checking the saved sound setting
 * first.
 */
using UnityEngine;

public class SoundManager {

	public static GameAudio GameAudio {
		get { return global::GameAudio.Instance; }
	}

	public static void PlaySound(AudioClip clip){
		if (PrefsManager.getSound () == 1) {
			GameAudio.sound.PlayOneShot (clip);
		}
	}

	// 1 turns sound on, 0 off.
	public static void setMuteSound(int v){
		PrefsManager.saveSound (v);
		// The 0 or 1 value doubles as the music volume.
		GameAudio.music.volume = v;
	}

	public static void FadeInLoopSound(AudioClip clip){
		AudioSource music = GameAudio.music;
		music.clip = clip;
		music.loop = true;
		// Starts silent, then fades to full volume over one second when sound is on.
		music.volume = 0f;
		if (PrefsManager.getSound () == 1) {
			music.Play ();
			LeanTween.value (GameAudio.gameObject, (float v) => {
				music.volume = v;
			}, 0f, 1f, 1f);
		}
	}
}
