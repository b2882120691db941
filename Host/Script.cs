/*
 * Carries out one line of a test script on the running scene: advancing frames, feeding touch or
 * mouse input, sending messages to objects, setting component fields, instantiating views and
 * printing object trees. Run strips the comment, echoes the line and splits it into words for Do.
 * The usual parse and lookup exceptions become a "!" line, so one bad line does not end the
 * script; other exceptions propagate. Find resolves object paths against the hierarchy each time
 * it is called, building each path with PathOf.
 */
using System;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The script verbs: frames, touch, mouse, press, send, set, load, show. A '#' starts a comment.
	/// </summary>
	public static class Script
	{
		public static void Run(string line)
		{
			// A '#' anywhere ends the line, so a value given to send or set cannot contain one.
			int comment = line.IndexOf('#');
			string text = (comment >= 0 ? line.Substring(0, comment) : line).Trim();
			if (text.Length == 0)
			{
				return;
			}
			Console.WriteLine("> " + text);
			// Runs of spaces or tabs collapse here, so send and set rejoin their value words with
			// single spaces.
			string[] words = text.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
			try
			{
				// A missing word, such as "frames" with no count, fails on the array access and is
				// reported by the handler below.
				Do(words, text);
			}
			catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is InvalidOperationException || e is System.IO.InvalidDataException || e is Newtonsoft.Json.JsonException)
			{
				Console.WriteLine("! " + e.Message);
			}
		}

		static void Do(string[] w, string text)
		{
			switch (w[0])
			{
			case "frames":
				// A count of 0 or less runs no frames.
				for (int i = int.Parse(w[1]); i > 0; i--)
				{
					Engine.Frame();
				}
				break;
			case "touch":
				Input.SetTouch(int.Parse(w[1]), new Vector2(Number(w[2]), Number(w[3])), (TouchPhase)Enum.Parse(typeof(TouchPhase), w[4], true));
				break;
			case "mouse":
				if (w[3] != "down" && w[3] != "held" && w[3] != "up")
				{
					throw new FormatException("mouse takes down, held or up");
				}
				// "held" sets neither the down flag nor the up flag.
				Input.SetMouse(new Vector2(Number(w[1]), Number(w[2])), w[3] == "down", w[3] == "up");
				break;
			case "press":
				Find(w[1]).SendMessage("OnClicked");
				break;
			case "send":
				Find(w[1]).SendMessage(w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null);
				break;
			case "set":
				GameObject target = Find(w[1]);
				Component component = target.GetComponent(ViewLoader.FindType(w[2]));
				if (component == null)
				{
					throw new ArgumentException(w[1] + " has no " + w[2]);
				}
				// For "set Forge Building level 3", w[3] is "level" and the value is "3". JSON is
				// tried first, so 3, true or [1,2] keep their types, and anything else, such as
				// hello world, becomes a string.
				string value = string.Join(" ", w.Skip(4));
				JToken token;
				try
				{
					token = JToken.Parse(value);
				}
				catch (Newtonsoft.Json.JsonException)
				{
					token = new JValue(value);
				}
				ViewLoader.SetField(component, w[3], token, target.transform.root.gameObject);
				break;
			case "load":
				var view = Resources.Load(w[1]) as GameObject;
				if (view == null)
				{
					throw new ArgumentException("No view " + w[1]);
				}
				// The copy takes the view's own name, so later lines can address it by that name.
				UnityEngine.Object.Instantiate(view).name = view.name;
				break;
			case "show":
				Show.Print(Find(w[1]), w.Length > 2 ? w[2] : null);
				break;
			default:
				throw new ArgumentException("Unknown verb: " + w[0] + " (frames, touch, mouse, press, send, set, load, show)");
			}
		}

		static float Number(string word)
		{
			return float.Parse(word, CultureInfo.InvariantCulture);
		}

		static string PathOf(GameObject go)
		{
			// Builds "Root/Child/Leaf" by walking up the parents, recomputed on each call.
			return go.transform.parent == null ? go.name : PathOf(go.transform.parent.gameObject) + "/" + go.name;
		}

		/// <summary>
		/// A path from a scene root ("Forge/btn_trade"), or the end of one that only one object has, or a
		/// name that is unique in the scene; "[N]" after it picks the Nth (from 0) of several.
		/// </summary>
		public static GameObject Find(string path)
		{
			var all = Engine.SceneObjects().ToArray();
			int bracket = path.LastIndexOf('[');
			// Requiring bracket > 0 means a bare "[0]" falls through to the plain lookup. For
			// "btn_trade[1]", the matches are a root named btn_trade and every object whose path
			// ends in "/btn_trade", in scene order; the second is returned.
			if (bracket > 0 && path.EndsWith("]"))
			{
				string prefix = path.Substring(0, bracket);
				var matches = all.Where(o => PathOf(o) == prefix || PathOf(o).EndsWith("/" + prefix)).ToArray();
				// A non-number index throws FormatException, and a negative one fails on the array
				// access; Run reports both.
				int index = int.Parse(path.Substring(bracket + 1, path.Length - bracket - 2));
				if (index < matches.Length)
				{
					return matches[index];
				}
				throw new ArgumentException("No object at " + path);
			}
			// A full path from a root wins, even when other objects end with the same path.
			GameObject exact = all.FirstOrDefault(o => PathOf(o) == path);
			if (exact != null)
			{
				return exact;
			}
			// The "/" boundary keeps "trade" from matching "btn_trade". Two or more matches are
			// reported rather than guessed.
			var found = all.Where(o => PathOf(o).EndsWith("/" + path)).ToArray();
			if (found.Length == 1)
			{
				return found[0];
			}
			throw new ArgumentException((found.Length == 0 ? "No object at " : "More than one object at ") + path);
		}
	}
}
