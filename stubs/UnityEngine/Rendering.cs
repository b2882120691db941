// Stand-in for Unity's rendering, animation and audio types: no renderer, animation or audio runs; each only keeps what it is told.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class Material : Object
	{
		public Texture mainTexture { get; set; }
		public Color color { get; set; }
	}

	public class MaterialPropertyBlock
	{
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();

		public void Clear()
		{
			textures.Clear();
		}

		public void SetTexture(string name, Texture value)
		{
			textures[name] = value;
		}

		public Texture GetTexture(string name)
		{
			Texture value;
			return textures.TryGetValue(name, out value) ? value : null;
		}
	}

	public class Renderer : Component
	{
		Material ownMaterial;
		readonly MaterialPropertyBlock block = new MaterialPropertyBlock();

		public bool enabled = true;

		public Bounds bounds { get; set; }

		public Material material
		{
			get { return ownMaterial ?? (ownMaterial = new Material { name = name + " (Instance)", color = Color.white }); }
			set { ownMaterial = value; }
		}

		public void SetPropertyBlock(MaterialPropertyBlock properties)
		{
			block.Clear();
			block.SetTexture("_MainTex", properties.GetTexture("_MainTex"));
		}
	}

	public class TextMesh : Component
	{
		public string text { get; set; }
	}

	public class Animator : Behaviour
	{
		public readonly Dictionary<string, int> integers = new Dictionary<string, int>();
		public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetInteger(string name, int value)
		{
			integers[name] = value;
		}

		public int GetInteger(string name)
		{
			int value;
			return integers.TryGetValue(name, out value) ? value : 0;
		}

		public void SetBool(string name, bool value)
		{
			bools[name] = value;
		}

		public bool GetBool(string name)
		{
			bool value;
			return bools.TryGetValue(name, out value) && value;
		}
	}

	public class AudioClip : Object
	{
		public float length { get; set; }
	}

	public class AudioSource : Behaviour
	{
		public readonly List<AudioClip> playedOneShots = new List<AudioClip>();

		public bool isPlaying { get; private set; }

		public void PlayOneShot(AudioClip clip)
		{
			playedOneShots.Add(clip);
		}
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}
	}

	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawCube(Vector3 center, Vector3 size)
		{
		}
	}
}
