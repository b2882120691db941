/*
 * Writes a readable dump of a GameObject and its active descendants to the console: one line per
 * object with its world position, and one per component with its public state. Print recurses
 * depth-first with a growing indent. Members walks the component's class chain by reflection, and
 * Format turns each value into short text, recursing into collections only to a limited depth.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// Prints a GameObject's active tree: names, and the public fields and properties of its components,
	/// which include the texts its text fields show; with a component type, only components of that type.
	/// </summary>
	public static class Show
	{
		public static void Print(GameObject go, string only = null, string indent = "")
		{
			Console.WriteLine(indent + go.name + " @" + go.transform.position);
			foreach (Component c in go.GetComponents<Component>())
			{
				// The filter compares only the simple type name, so it matches any type so named,
				// whatever its namespace.
				if (c is Transform || (only != null && c.GetType().Name != only))
				{
					continue;
				}
				string state = c is Behaviour && !((Behaviour)c).enabled ? " (disabled)" : "";
				string members = string.Join(", ", Members(c));
				Console.WriteLine(indent + "  " + c.GetType().Name + state + (members.Length > 0 ? ": " + members : ""));
			}
			foreach (Transform child in go.transform)
			{
				// An inactive child is skipped together with its whole subtree.
				if (child.gameObject.activeSelf)
				{
					Print(child.gameObject, only, indent + "  ");
				}
			}
		}

		static IEnumerable<string> Members(Component c)
		{
			var seen = new HashSet<string>();
			// The walk stops at the Unity base classes, so their inherited public members are left
			// out. Derived types come first, and fields and properties share the seen set, so a
			// name hidden by a subclass is shown once, with the subclass's value.
			for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
				foreach (FieldInfo f in t.GetFields(flags))
				{
					if (seen.Add(f.Name) && !typeof(Delegate).IsAssignableFrom(f.FieldType))
					{
						yield return f.Name + "=" + Format(f.GetValue(c));
					}
				}
				foreach (PropertyInfo p in t.GetProperties(flags))
				{
					// Indexers, write-only properties and properties with non-public getters are
					// skipped.
					if (p.GetIndexParameters().Length == 0 && p.CanRead && p.GetGetMethod() != null && seen.Add(p.Name))
					{
						yield return p.Name + "=" + Read(p, c);
					}
				}
			}
		}

		static string Read(PropertyInfo p, object target)
		{
			try
			{
				return Format(p.GetValue(target));
			}
			catch (TargetInvocationException e)
			{
				// A throwing getter prints as, for example, "<NullReferenceException>" instead of
				// ending the dump.
				return "<" + e.InnerException.GetType().Name + ">";
			}
		}

		public static string Format(object value, int depth = 0)
		{
			// Material is tested before UnityEngine.Object because it is one.
			if (value is Material)
			{
				var material = (Material)value;
				return "Material(" + material.color + ", " + Format(material.mainTexture) + ")";
			}
			if (value is UnityEngine.Object)
			{
				// The cast makes Unity's overloaded equality apply, so a destroyed object prints
				// "null".
				return (UnityEngine.Object)value == null ? "null" : ((UnityEngine.Object)value).name;
			}
			if (value == null)
			{
				return "null";
			}
			if (value is string)
			{
				return "\"" + value + "\"";
			}
			if (value is float || value is double)
			{
				// 1.23456f prints as "1.235" and 2.0 as "2".
				return Convert.ToDouble(value).ToString("0.###", CultureInfo.InvariantCulture);
			}
			if (value is DateTime)
			{
				return ((DateTime)value).ToString("u", CultureInfo.InvariantCulture);
			}
			// Dictionaries come before IEnumerable, and strings were handled earlier, because both
			// are enumerable. A top-level value has depth 0, so only two levels of nesting are
			// expanded; deeper collections fall through to Convert.ToString. At most 12 entries
			// are shown, then ", ...".
			if (value is IDictionary && depth < 2)
			{
				var d = (IDictionary)value;
				return "{" + string.Join(", ", d.Keys.Cast<object>().Take(12).Select(k => Format(k, depth + 1) + ": " + Format(d[k], depth + 1))) + (d.Count > 12 ? ", ..." : "") + "}";
			}
			if (value is IEnumerable && depth < 2)
			{
				var items = ((IEnumerable)value).Cast<object>().ToArray();
				return "[" + string.Join(", ", items.Take(12).Select(i => Format(i, depth + 1))) + (items.Length > 12 ? ", ..." : "") + "]";
			}
			return Convert.ToString(value, CultureInfo.InvariantCulture);
		}
	}
}
