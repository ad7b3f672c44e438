/*
 * Holds small shared helpers: a global debug flag, sound playback on an object's own AudioSource,
 * reading and writing floats in the invariant culture so that text written by ToFloatString parses
 * back to the same value, a Hashtable setter that overwrites, and a show or hide on the active
 * flag.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

namespace URSECore
{
	public static class Stat
	{
		public static bool isDebug;
	}

	public static class SoundMgr
	{
		public static void PlaySound(GameObject target, string soundName, bool loop, bool restart, float maxTime, bool is3D)
		{
			AudioSource source = target.GetComponent<AudioSource>();
			// The source is added on the first play, so later plays and StopSound find and reuse
			// that same one.
			if (!source)
				source = target.AddComponent<AudioSource>();
			source.clip = soundName;
			source.loop = loop;
			source.Play();
		}

		public static void StopSound(GameObject target)
		{
			AudioSource source = target.GetComponent<AudioSource>();
			// An object that never played a sound has no source, so stopping it does nothing.
			if (source)
				source.Stop();
		}
	}

	public static class BaseActionsParser
	{
		/// <summary>
		/// Reads "x, y, z" as ToFloatString writes each number.
		/// </summary>
		public static Vector3 ParseVector3(string text)
		{
			// Fewer than three parts throws IndexOutOfRangeException, and parts after the third
			// are ignored; float.Parse accepts the space after each comma, so "1.5, 2, 3" gives
			// (1.5, 2, 3).
			string[] tmp = text.Split(',');
			return new Vector3(float.Parse(tmp[0], CultureInfo.InvariantCulture), float.Parse(tmp[1], CultureInfo.InvariantCulture),
				float.Parse(tmp[2], CultureInfo.InvariantCulture));
		}
	}

	public static class Extensions
	{
		public static void AddEx(this Hashtable hash, object key, object value)
		{
			// The indexer replaces an existing key, where Hashtable.Add would throw on a
			// duplicate.
			hash[key] = value;
		}

		/// <summary>
		/// The shortest invariant text that reads back as the same float.
		/// </summary>
		public static string ToFloatString(this float value)
		{
			// "R" gives a round-trippable form, and the invariant culture keeps '.' as the decimal
			// point whatever the machine's locale.
			return value.ToString("R", CultureInfo.InvariantCulture);
		}

		public static void FadeShow(this GameObject obj, bool show, float time, float delay, bool isImmediate, bool withChildren)
		{
			// The object is shown or hidden at once.
			obj.SetActive(show);
		}
	}
}
