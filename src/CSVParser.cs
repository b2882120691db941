/*
 * Turns CSV text that has a header row into either named rows of parsed values or objects filled
 * in by reflection. Both readers are lazy iterators, so the CsvReader is created on first
 * enumeration and each record is parsed only when the caller moves forward. Empty cells and
 * columns whose header starts with '!' are skipped. ReadObjects sends every other cell to
 * SetCSVField, which uses a public instance method named after the column plus "FromString" if the
 * type has one, and otherwise parses the public field of that name by its type. With the Obsolete
 * error flag set, any reference to this class fails to compile.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using LumenWorks.Framework.IO.Csv;
using UnityEngine;
using System.Reflection;

[Obsolete("Use CSVMapper instead", true)]
public class CSVParser
{
	/// <summary>
	/// Returns primary table and list of names
	/// </summary>
	public static IEnumerable< KeyValuePair<string, Dictionary<string, T>> > ReadMatrix<T>(string toRead, Func<string, T> parser)
	{
		// A null input gives an empty sequence instead of throwing.
		if(toRead == null)
			yield break;

		// The true argument treats the first line as headers, so records start at the second line.
		CsvReader csv = new CsvReader(new StringReader(toRead), true);
		string[] headers = csv.GetFieldHeaders();
		while(csv.ReadNextRecord())
		{
			Dictionary<string, T> rowContents = new Dictionary<string, T>();
			// The first column is the row key and its header is ignored, which is why the loop
			// starts at 1. For example, headers 'name,atk,def' and the row 'fire,3,' give ("fire",
			// {atk: parser("3")}), and the empty def cell is left out.
			string rowName = csv[0];
			for(int i = 1; i < headers.Length; i++)
			{
				if(!string.IsNullOrEmpty(csv[i]))
				{
					if(!headers[i].StartsWith("!"))
					{
						// Dictionary.Add throws if two non-'!' headers share a name.
						rowContents.Add(headers[i], parser(csv[i]));
					}
					else 
					{
						Debug.LogWarning("Unused column detected, is there a problem with the exporter?");
					}
				}
			}
			yield return new KeyValuePair<string, Dictionary<string, T>>(rowName, rowContents);
		}
	}

	public static IEnumerable<T> ReadObjects<T>(string toRead, bool warnOnDuplicates = true) where T : ICSVParseable, new()
	{
		if(toRead == null)
			yield break;

		// Holds the IDs already seen so repeats can be reported. A repeated record is still
		// yielded, and it is only logged when warnOnDuplicates is set.
		HashSet<string> idSet = new HashSet<string>();

		CsvReader csv = new CsvReader(new StringReader(toRead), true);
		string[] headers = csv.GetFieldHeaders ();
		while (csv.ReadNextRecord ()) {
			// A fresh instance is made for each record. Fields whose cells are skipped keep the
			// values set by the parameterless constructor.
			T parsedRecord = new T();
			for (int i = 0; i < headers.Length; i++) {
				if(!string.IsNullOrEmpty(csv [i])) {
					if (!headers[i].StartsWith("!")) {
						SetCSVField(parsedRecord, headers[i], csv[i]);
					}
					else 
					{
						Debug.LogWarning("Unused column detected, is there a problem with the exporter?");
					}
				}
			}
			string parsedId = parsedRecord.GetID();
			// A record with a null or empty ID is dropped without any message and never reaches
			// the caller.
			if(!string.IsNullOrEmpty(parsedId))
			{
				if(idSet.Contains(parsedId))
				{
					if(warnOnDuplicates){
						Debug.LogError(string.Format("Duplicate detected {0} for object {1}", parsedId, parsedRecord.GetType()));
					}
				}
				else 
				{
					idSet.Add(parsedId);
				}
				yield return parsedRecord;
			}
		}
	}
	
	/// <summary>
	/// Sets one field of the object from a CSV cell. A public method named name + "FromString" is used when the type has one,
	/// otherwise the public field of that name is parsed according to its type.
	/// </summary>
	private static void SetCSVField(object ob, string name, string val)
	{
		Type obType = ob.GetType ();
		// The method is only looked up among public instance methods. It receives the raw cell
		// text and does all the parsing for that column.
		MethodInfo methodInfo = obType.GetMethod(name + "FromString", BindingFlags.Instance | BindingFlags.Public);
		if(methodInfo != null)
		{
            {
                methodInfo.Invoke(ob, new object[] { val });
			}
		}
		else
		{
			// GetField(name) matches only public fields. A field whose type is not handled by the
			// chain below is left unchanged, with no message.
			FieldInfo fieldInfo = obType.GetField(name);

			// Parse exceptions are caught and logged per cell, so one bad cell leaves only that
			// field unset and the rest of the columns and records continue.
			try {
                if (fieldInfo == null)
                {
                    Debug.LogError(string.Format("Class {0} is missing field '{1}' or parsing method '{1}FromString'", obType.ToString(), name));
                }
                else if (fieldInfo.FieldType == typeof(string))
                {
                    fieldInfo.SetValue(ob, val);
                }
				else if (fieldInfo.FieldType == typeof(int))
				{
					fieldInfo.SetValue(ob, int.Parse(val));
				}
				else if (fieldInfo.FieldType == typeof(short))
				{
					fieldInfo.SetValue(ob, short.Parse(val));
				}
				else if (fieldInfo.FieldType == typeof(long))
				{
					fieldInfo.SetValue(ob, long.Parse(val));
				}
				else if (fieldInfo.FieldType == typeof(float))
				{
					// The decimal point is read the same on every locale.
					fieldInfo.SetValue(ob, float.Parse(val, CultureInfo.InvariantCulture));
				}
                else if (fieldInfo.FieldType == typeof(bool))
                {
                    fieldInfo.SetValue(ob, bool.Parse(val));
                }
                else if (fieldInfo.FieldType == typeof(UnityEngine.Vector2)) 
                {
					fieldInfo.SetValue(ob, MathfExtensions.parseVector2FromString(val));
                }
				else if (fieldInfo.FieldType == typeof(IntVector2))
				{
					fieldInfo.SetValue(ob, MathfExtensions.parseIntVector2FromString(val));
				}
				else if (fieldInfo.FieldType == typeof(UnityEngine.Vector3))
				{
					fieldInfo.SetValue(ob, MathfExtensions.parseVector3FromString(val));
				}
				else if (fieldInfo.FieldType == typeof(UnityEngine.Vector4))
				{
					fieldInfo.SetValue(ob, MathfExtensions.parseVector4FromString(val));
				}
				else if (fieldInfo.FieldType == typeof(UnityEngine.Color))
				{
					fieldInfo.SetValue(ob, MathfExtensions.parseColorFromString(val));
				}
				else if (fieldInfo.FieldType == typeof(System.TimeSpan))
				{
					// The cell holds whole seconds as an unsigned integer, so '90' becomes 1
					// minute 30 seconds. A negative or fractional value fails to parse and is
					// logged.
					fieldInfo.SetValue(ob, System.TimeSpan.FromSeconds(uint.Parse(val)));
				}
                else if (fieldInfo.FieldType == typeof(System.DateTime))
                {
                    // A time without a zone is read as UTC and the result is kept in UTC, whatever
                    // the device's zone or culture.
                    fieldInfo.SetValue(ob, System.DateTime.Parse(val, System.Globalization.CultureInfo.InvariantCulture,System.Globalization.DateTimeStyles.AssumeUniversal | System.Globalization.DateTimeStyles.AdjustToUniversal));
                }
                else if (fieldInfo.FieldType.IsEnum)
                {
					try {
						// Enum.Parse matches member names with case and also accepts numeric text.
						// A failure here is logged by this handler, not the outer one.
						fieldInfo.SetValue(ob, Enum.Parse(fieldInfo.FieldType, val));
					} catch (Exception)
					{
						Debug.LogError("Trying to parse enum field: " + fieldInfo.Name + " value: " + val + " not found in the enum " + fieldInfo.FieldType.Name + " assigning default value instead.");
						fieldInfo.SetValue(ob, 0);
					}
                }
			} catch(Exception e) {
				Debug.LogError("Trying to parse an object of type: " + ob + ", name = " + name + ", val = " + val + "\n" + e.ToString());
			}
		}
	}
}
