using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loads particle effects by name from Particles/ and plays them where asked, each for a few seconds.
/// </summary>
public class ParticleManager : MonoBehaviour
{
	const float PLAY_SECONDS = 2f;

	public static ParticleManager Instance { get; private set; }

	readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

	void Awake()
	{
		Instance = this;
	}

	public void loadParticleSystem(string effectName)
	{
		if (!loaded.ContainsKey(effectName))
		{
			loaded[effectName] = ResourceManager.Load<GameObject>("Particles/" + effectName);
		}
	}

	public void playParticleSystem(string effectName, Vector3 position, Vector3 eulerAngles)
	{
		loadParticleSystem(effectName);
		var effect = (GameObject)Instantiate(loaded[effectName], position, Quaternion.Euler(eulerAngles.x, eulerAngles.y, eulerAngles.z));
		Destroy(effect, PLAY_SECONDS);
		Debug.Log("ParticleManager plays " + effectName + " at " + position);
	}
}
