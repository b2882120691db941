using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Loads the game's sounds by the string constants that name them and plays them.
/// </summary>
public class SoundManager : MonoBehaviour {
	public static SoundManager Instance { get; private set; }

	readonly Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
	AudioSource source;

	void Awake() {
		Instance = this;
		source = gameObject.AddComponent<AudioSource>();
	}

	/// <summary>
	/// Loads the clips of each string constant in a comma-separated list of constant names.
	/// </summary>
	public void LoadCommonSounds(string soundConstants) {
		foreach (string constant in soundConstants.Split(',')) {
			LoadClips(GameDataManager.Instance.stringConstants[constant.Trim()]);
		}
	}

	/// <summary>
	/// Loads the clips of every tap constant.
	/// </summary>
	public void LoadTapConstants() {
		foreach (var constant in GameDataManager.Instance.stringConstants.Where(c => c.Key.Contains("TAP"))) {
			LoadClips(constant.Value);
		}
	}

	void LoadClips(string clipNames) {
		foreach (string clip in clipNames.Split(',')) {
			Load(clip.Trim());
		}
	}

	AudioClip Load(string clipName) {
		AudioClip clip;
		if (!clips.TryGetValue(clipName, out clip)) {
			clip = ResourceManager.Load<AudioClip>("Sounds/" + clipName);
			clips[clipName] = clip;
		}
		return clip;
	}

	public void PlayTapSFX(string clipName) {
		source.PlayOneShot(Load(clipName));
		Debug.Log("SoundManager plays: " + clipName);
	}
}
