/*
 * Holds the game's sound sources and clips, and Awake publishes the instance. GameScene fills
 * every AudioClip field by reflection, so a new clip field gets a blank clip there.
 */
using UnityEngine;

public class GameAudio : MonoBehaviour {

	public static GameAudio Instance;
	public AudioSource sound;
	public AudioSource music;

	public AudioClip collect_coin;
	public AudioClip coin_move_up;
	public AudioClip daily_bonus;
	public AudioClip new_card;
	public AudioClip padenie_sverhu;
	public AudioClip replay_priletaet;
	public AudioClip roll;
	public AudioClip share_priletaet;
	public AudioClip sunduk_prigaet;
	public AudioClip viezd_sredney_knopki;
	public AudioClip vzryv_priza;
	public AudioClip zapolnenie_zvezdy;
	// One per prize cell.
	public AudioClip[] prizes;

	void Awake () {
		Instance = this;
	}
}
