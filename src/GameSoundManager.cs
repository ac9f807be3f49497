/*
 * Indexes the inspector clip array by clip name in Awake so static GetClip can look up clips
 * anywhere; duplicate names keep the first clip, and lookups before Awake or with unknown names
 * return null.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameSoundManager : MonoBehaviour {
	
	public AudioClip[] clips;
	private static Dictionary<string, AudioClip> _clips;

	void Awake () {
		_clips = new Dictionary<string, AudioClip>();
		for (int i = 0; i < clips.Length; i++) {
			if (!_clips.ContainsKey(clips[i].name)) {
				_clips.Add(clips[i].name, clips[i]);
			}
		}
	}

	public static AudioClip GetClip(string name) {
		if (_clips == null) return null;
		if (!_clips.ContainsKey(name)) return null;
		return _clips[name];
	}
}
