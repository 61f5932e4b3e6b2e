using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace lib.utils
{
	/// <summary>
	/// Shared helpers: version numbers, logging, bit counting, the device language and tween curves.
	/// </summary>
	public static class Common
	{
		/// <summary>Easing curves of a transition.</summary>
		public enum Transitions
		{
			LINEAR,
			EASE_OUT,
		}

		/// <summary>
		/// Compares dotted version numbers part by part as numbers ("2.1.10" is newer than "2.1.7").
		/// A missing part counts as 0. Returns a negative, zero or positive number.
		/// </summary>
		public static int CompareVersionNumbers(string inVersionA, string inVersionB)
		{
			string[] partsA = inVersionA.Split('.');
			string[] partsB = inVersionB.Split('.');
			for (int i = 0, iMax = Math.Max(partsA.Length, partsB.Length); i < iMax; ++i)
			{
				int compare = VersionPart(partsA, i).CompareTo(VersionPart(partsB, i));
				if (compare != 0)
				{
					return compare;
				}
			}
			return 0;
		}

		static long VersionPart(string[] inParts, int inIndex)
		{
			long outValue = 0;
			if (inIndex < inParts.Length)
			{
				long.TryParse(inParts[inIndex], NumberStyles.Integer, CultureInfo.InvariantCulture, out outValue);
			}
			return outValue;
		}

		/// <summary>A new list of the versions, oldest first.</summary>
		public static List<string> GetSortedVersionNumbersAscending(List<string> inVersions)
		{
			List<string> outVersions = new List<string>(inVersions);
			outVersions.Sort(CompareVersionNumbers);
			return outVersions;
		}

		/// <summary>Writes the text to the log; inFlags is the log-category mask it belongs to.</summary>
		public static void OutputAppendText(string inText, uint inFlags = 1)
		{
			Debug.Log("[0x" + inFlags.ToString("X") + "] " + inText);
		}

		public static int NumberOfSetBits(uint inValue)
		{
			int outCount = 0;
			while (inValue != 0)
			{
				outCount += (int)(inValue & 1);
				inValue >>= 1;
			}
			return outCount;
		}

		/// <summary>
		/// The device's UI culture name from LC_ALL or LANG (else .NET's UI culture), e.g.
		/// "fr_FR.UTF-8" gives "fr-FR"; "C", "POSIX" or no culture gives "en".
		/// </summary>
		public static string GetAndroidLocaleLanguage()
		{
			string locale = Environment.GetEnvironmentVariable("LC_ALL");
			if (string.IsNullOrEmpty(locale))
			{
				locale = Environment.GetEnvironmentVariable("LANG");
			}
			if (string.IsNullOrEmpty(locale))
			{
				locale = CultureInfo.CurrentUICulture.Name;
			}

			// Drop the encoding and modifier: "fr_FR.UTF-8@euro" -> "fr_FR"
			int end = locale.IndexOfAny(new char[] { '.', '@' });
			if (end >= 0)
			{
				locale = locale.Substring(0, end);
			}
			if (locale == "C" || locale == "POSIX" || locale.Length == 0)
			{
				return "en";
			}
			return locale.Replace('_', '-');
		}
	}
}
