// Stand-in for Unity's player loop: Awake, OnEnable, Start, Update, coroutines, LateUpdate, OnDisable and OnDestroy by reflection, one frame per call of Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>
		/// Exceptions thrown by the game's code inside a message or coroutine: logged, as Unity does, and counted.
		/// </summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		internal static bool inFrame;

		/// <summary>
		/// The live GameObjects of the scene, roots and children.
		/// </summary>
		public static IEnumerable<GameObject> SceneObjects()
		{
			return objects.Where(o => !o.destroyed).ToArray();
		}

		public static IEnumerable<GameObject> Roots()
		{
			return SceneObjects().Where(o => o.transform.parent == null);
		}

		/// <summary>
		/// Plays one frame: Start where due, Update, coroutines, LateUpdate, end-of-frame coroutines, then the
		/// objects destroyed in it go.
		/// </summary>
		public static void Frame()
		{
			inFrame = true;
			Time.frameCount++;
			Time.time += Time.deltaTime;
			Input.BeginFrame();
			foreach (Behaviour b in Behaviours())
			{
				if (!b.started && b.awoken && b.isActiveAndEnabled)
				{
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach (Behaviour b in Behaviours())
			{
				if (b.started && b.isActiveAndEnabled)
				{
					Call(b, "Update");
				}
			}
			RunCoroutines(false);
			foreach (Behaviour b in Behaviours())
			{
				if (b.started && b.isActiveAndEnabled)
				{
					Call(b, "LateUpdate");
				}
			}
			RunCoroutines(true);
			foreach (KeyValuePair<Object, float> pending in pendingDestroy.ToArray())
			{
				if (pending.Value <= Time.time)
				{
					pendingDestroy.Remove(pending);
					DestroyNow(pending.Key);
				}
			}
			Input.EndFrame();
			inFrame = false;
		}

		/// <summary>
		/// Destroys every object at once and resets time, input and the log of exceptions.
		/// </summary>
		public static void Reset()
		{
			foreach (GameObject root in Roots().ToArray())
			{
				DestroyNow(root);
			}
			objects.Clear();
			coroutines.Clear();
			pendingDestroy.Clear();
			Exceptions.Clear();
			Time.time = 0f;
			Time.frameCount = 0;
			Input.EndFrame();
		}

		static List<Behaviour> Behaviours()
		{
			var list = new List<Behaviour>();
			foreach (GameObject go in SceneObjects())
			{
				if (go.activeInHierarchy)
				{
					list.AddRange(go.components.OfType<Behaviour>());
				}
			}
			return list;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.done && c.IsDue(endOfFrame))
				{
					c.Advance();
				}
			}
			coroutines.RemoveAll(c => c.done);
		}

		/// <summary>
		/// Calls a message method of a component, public or private, with no argument or with one.
		/// An exception is logged and counted, as Unity does.
		/// </summary>
		public static bool Call(Component target, string method, object arg = null)
		{
			MethodInfo info = Find(target.GetType(), method);
			if (info == null)
			{
				return false;
			}
			ParameterInfo[] parameters = info.GetParameters();
			try
			{
				info.Invoke(target, parameters.Length == 0 ? null : new[] { Adapt(arg, parameters[0].ParameterType) });
			}
			catch (Exception e)
			{
				Report(e is TargetInvocationException ? e.InnerException : e);
			}
			return true;
		}

		/// <summary>
		/// A text argument, as the Host's send verb gives, becomes the number, flag or enum value the method takes.
		/// </summary>
		static object Adapt(object arg, Type type)
		{
			if (!(arg is string) || type.IsInstanceOfType(arg))
			{
				return arg;
			}
			// Unity's SendMessage passes its argument unconverted, while this stub parses a string
			// argument.
			return type.IsEnum ? Enum.Parse(type, (string)arg) : Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Console.WriteLine("[Exception] " + e);
		}

		static MethodInfo Find(Type type, string method)
		{
			string key = type.FullName + ":" + method;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
			{
				return found;
			}
			for (Type t = type; t != null && found == null; t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == method && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition);
			}
			methods[key] = found;
			return found;
		}

		internal static void Send(IEnumerable<GameObject> targets, string method, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject go in targets.ToArray())
			{
				if (!go.activeInHierarchy)
				{
					continue;
				}
				foreach (Component c in go.components.ToArray())
				{
					if (c is MonoBehaviour && !c.destroyed && Call(c, method, value))
					{
						received = true;
					}
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
			{
				Debug.LogError("SendMessage " + method + " has no receiver!");
			}
		}

		internal static void Activate(Component c)
		{
			if (!c.awoken)
			{
				c.awoken = true;
				Call(c, "Awake");
			}
			if (c is Behaviour && ((Behaviour)c).enabledFlag && !c.destroyed && c.gameObject.activeInHierarchy)
			{
				Call(c, "OnEnable");
			}
		}

		internal static void Deactivate(Component c)
		{
			if (c.awoken && c is Behaviour && ((Behaviour)c).enabledFlag)
			{
				Call(c, "OnDisable");
			}
			if (c is MonoBehaviour)
			{
				((MonoBehaviour)c).StopAllCoroutines();
			}
		}

		/// <summary>
		/// Runs Awake and OnEnable, or OnDisable, on a subtree whose activity changed.
		/// </summary>
		internal static void ChangeActivation(GameObject go, bool active)
		{
			foreach (Component c in go.components.ToArray())
			{
				if (active)
				{
					if (!go.activeInHierarchy)
					{
						return;
					}
					Activate(c);
				}
				else
				{
					Deactivate(c);
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
			{
				if (child.gameObject.activeSelf)
				{
					ChangeActivation(child.gameObject, active);
				}
			}
		}

		internal static void ActivateTree(GameObject root)
		{
			if (root.activeInHierarchy)
			{
				ChangeActivation(root, true);
			}
		}

		internal static void Destroy(Object obj, float delay)
		{
			if (ReferenceEquals(obj, null))
			{
				return;
			}
			pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (ReferenceEquals(obj, null) || obj.destroyed)
			{
				return;
			}
			var go = obj as GameObject;
			var component = obj as Component;
			if (go != null)
			{
				if (go.activeInHierarchy)
				{
					ChangeActivation(go, false);
				}
				DestroyTree(go);
				if (go.transform.parent != null)
				{
					go.transform.parent.children.Remove(go.transform);
				}
			}
			else if (component != null)
			{
				if (component is Transform)
				{
					// Destroying a Transform does nothing and logs nothing here, while Unity
					// refuses it with an error in the log.
					return;
				}
				if (component.gameObject.activeInHierarchy)
				{
					Deactivate(component);
				}
				if (component.awoken)
				{
					Call(component, "OnDestroy");
				}
				component.destroyed = true;
				component.gameObject.components.Remove(component);
			}
			else
			{
				obj.destroyed = true;
			}
		}

		static void DestroyTree(GameObject go)
		{
			foreach (Transform child in go.transform.children.ToArray())
			{
				DestroyTree(child.gameObject);
			}
			foreach (Component c in go.components.ToArray())
			{
				if (c.awoken)
				{
					Call(c, "OnDestroy");
				}
				c.destroyed = true;
			}
			go.destroyed = true;
			objects.Remove(go);
		}
	}

	public class Coroutine
	{
		readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal bool done;
		int resumeFrame;
		int endOfFrame = -1;
		float resumeTime;
		Coroutine waitingFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			stack.Push(routine);
		}

		internal bool IsDue(bool atEndOfFrame)
		{
			if (owner == null || !owner.gameObject.activeInHierarchy)
			{
				Stop();
				return false;
			}
			if (endOfFrame >= 0)
			{
				return atEndOfFrame && Time.frameCount >= endOfFrame;
			}
			return !atEndOfFrame && Time.frameCount >= resumeFrame && Time.time >= resumeTime && (waitingFor == null || waitingFor.done);
		}

		internal void Stop()
		{
			done = true;
			owner.coroutines.Remove(this);
		}

		/// <summary>
		/// Runs the routine to its next yield; a nested IEnumerator runs at once in its place.
		/// </summary>
		internal void Advance()
		{
			endOfFrame = -1;
			resumeTime = 0f;
			waitingFor = null;
			while (!done)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Engine.Report(e);
					Stop();
					return;
				}
				if (!more)
				{
					stack.Pop();
					if (stack.Count == 0)
					{
						Stop();
					}
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator)
				{
					stack.Push((IEnumerator)current);
					continue;
				}
				resumeFrame = Time.frameCount + 1;
				if (current is WaitForSeconds)
				{
					resumeTime = Time.time + ((WaitForSeconds)current).seconds;
				}
				else if (current is WaitForEndOfFrame)
				{
					endOfFrame = Engine.inFrame ? Time.frameCount : Time.frameCount + 1;
				}
				else if (current is Coroutine)
				{
					waitingFor = (Coroutine)current;
				}
				return;
			}
		}
	}
}
