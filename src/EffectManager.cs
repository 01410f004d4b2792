/*
 * Effect prefabs are loaded by name from Resources and spawned at a given position. init must run
 * first and only once, because Dictionary.Add throws on a repeated name. Names whose prefab fails
 * to load are skipped, and later play requests for them do nothing.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public static class EffectManager {
	enum Effects {
		bh000	= 0
		, Bomb
		, eh000
		, FireLA
		, FireSA
		, FireSA2
		, FireSAa
		, FireSAb
		, FireSAc
		, FireSB
		, Honey
		, Kirakira
	}
	/// <summary>
	/// effectNames follows the enum order, and each entry is looked up under Effects/ in Resources.
	/// </summary>
	public static string[] effectNames = Enum.GetNames(typeof(Effects));
	private static Dictionary<string, GameObject> effectControl = new Dictionary<string, GameObject>();
	private static GameObject bombEffect = null;
	private static GameObject honeyEffect = null;

	public static void init() {
		foreach (string s in effectNames) {
			string path = "Effects/" + s;
			var prefab = Resources.Load(path) as GameObject;
			if (prefab != null) {
				EffectManager.effectControl.Add(s, prefab);
			}
		}
	}
	public static void play(string name, Vector3 pos) {
		if (!EffectManager.effectControl.ContainsKey(name)) {
			return;
		}
		UnityEngine.Object.Instantiate(EffectManager.effectControl[name], pos, Quaternion.identity);
	}

	public static void playHoney() {
		if (!EffectManager.effectControl.ContainsKey("Honey")) {
			return;
		}
		// Only one honey effect plays at a time: a new one spawns when none exists, when the
		// previous instance has been destroyed (Unity's null check), or when its particle system
		// has stopped; an instance without a ParticleSystem blocks new ones until it is destroyed.
		if (honeyEffect != null) {
			var ps = honeyEffect.GetComponent<ParticleSystem>();
			if (ps == null || ps.isPlaying) {
				return;
			}
		}
		Vector3 v = new Vector3(Player.gPosition.x, Player.gPosition.y, ParamState.bulletDepth);
		honeyEffect = UnityEngine.Object.Instantiate(EffectManager.effectControl["Honey"], v, Quaternion.identity) as GameObject;
	}
	public static void playBomb() {
		if (!EffectManager.effectControl.ContainsKey("Bomb")) {
			return;
		}
		// The bomb effect is placed at the centre of the virtual screen.
		Vector3 v = new Vector3(ParamState.vWidth / 2.0f, ParamState.vHeight / 2.0f, ParamState.bulletDepth);
		bombEffect = UnityEngine.Object.Instantiate(EffectManager.effectControl["Bomb"], v, Quaternion.identity) as GameObject;
	}
	public static bool isPlayBomb() {
		// Returns true until the last bomb instance is destroyed, because Unity compares destroyed
		// objects as equal to null.
		if (bombEffect != null) {
			return true;
		}
		return false;
	}
}
