// Stand-in for Unity's device input, cameras and ray casts: touches and the mouse set for the next frame, ScreenPointToRay, and Physics.Raycast against BoxColliders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	public static class Input
	{
		static readonly List<Touch> nextTouches = new List<Touch>();
		static Touch[] currentTouches = new Touch[0];
		static bool nextDown, nextUp, down, up;

		public static Vector3 mousePosition { get; private set; }

		/// <summary>
		/// The device: a touch for the next frame.
		/// </summary>
		public static void SetTouch(int fingerId, Vector2 position, TouchPhase phase)
		{
			nextTouches.Add(new Touch { fingerId = fingerId, position = position, phase = phase });
		}

		/// <summary>
		/// The device: the mouse for the next frame.
		/// </summary>
		public static void SetMouse(Vector2 position, bool pressed, bool released)
		{
			mousePosition = position;
			nextDown = pressed;
			nextUp = released;
		}

		internal static void BeginFrame()
		{
			currentTouches = nextTouches.ToArray();
			nextTouches.Clear();
			down = nextDown;
			up = nextUp;
			nextDown = nextUp = false;
		}

		internal static void EndFrame()
		{
			currentTouches = new Touch[0];
			down = up = false;
		}

		public static int touchCount
		{
			get { return currentTouches.Length; }
		}

		public static Touch GetTouch(int index)
		{
			return currentTouches[index];
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && down;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && up;
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}

		public Vector3 GetPoint(float distance)
		{
			return origin + direction * distance;
		}
	}

	public struct RaycastHit
	{
		public Collider collider { get; set; }
		public Vector3 point { get; set; }
		public float distance { get; set; }
	}

	public class Collider : Component
	{
		public bool enabled = true;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
	}

	public class Camera : Behaviour
	{
		public float depth;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public int cullingMask = -1;
		public bool orthographic;
		public float orthographicSize = 5f;

		static IEnumerable<Camera> Enabled()
		{
			return Engine.SceneObjects().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<Camera>()).Where(c => c.enabled);
		}

		public static Camera main
		{
			get { return Enabled().FirstOrDefault(); }
		}

		public static int allCamerasCount
		{
			get { return Enabled().Count(); }
		}

		public static int GetAllCameras(Camera[] cameras)
		{
			int count = 0;
			foreach (Camera c in Enabled())
			{
				if (count < cameras.Length)
				{
					cameras[count++] = c;
				}
			}
			return count;
		}

		/// <summary>
		/// A ray from the near plane through a screen point in pixels, (0,0) at the bottom left. Every
		/// camera is taken as orthographic.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 screen)
		{
			float aspect = (float)Screen.width / Screen.height;
			float nx = screen.x / Screen.width * 2f - 1f;
			float ny = screen.y / Screen.height * 2f - 1f;
			Quaternion rotation = transform.rotation;
			var local = new Vector3(nx * orthographicSize * aspect, ny * orthographicSize, nearClipPlane);
			return new Ray(transform.position + rotation * local, rotation * Vector3.forward);
		}
	}

	public static class Physics
	{
		/// <summary>
		/// The nearest enabled BoxCollider, on an active object of a layer in the mask, that the ray
		/// meets within maxDistance. Boxes are taken as axis-aligned in the world.
		/// </summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0)
				{
					continue;
				}
				foreach (BoxCollider box in go.GetComponents<BoxCollider>())
				{
					float distance;
					if (box.enabled && Hit(ray, box, out distance) && distance <= maxDistance && distance < best)
					{
						best = distance;
						hitInfo = new RaycastHit { collider = box, distance = distance, point = ray.GetPoint(distance) };
					}
				}
			}
			return hitInfo.collider != null;
		}

		static bool Hit(Ray ray, BoxCollider box, out float distance)
		{
			Vector3 center = box.transform.TransformPoint(box.center);
			Vector3 half = Vector3.Scale(box.size, box.transform.lossyScale) * 0.5f;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] min = { center.x - Math.Abs(half.x), center.y - Math.Abs(half.y), center.z - Math.Abs(half.z) };
			float[] max = { center.x + Math.Abs(half.x), center.y + Math.Abs(half.y), center.z + Math.Abs(half.z) };
			float near = 0f, far = float.MaxValue;
			distance = 0f;
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < min[i] || o[i] > max[i])
					{
						return false;
					}
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
				if (near > far)
				{
					return false;
				}
			}
			distance = near;
			return true;
		}
	}
}
