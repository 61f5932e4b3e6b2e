/*
 * Stores downloaded files as raw bytes in a folder under the persistent data path and records each
 * file's last use time in PlayerPrefs. Writes and reads refresh that time. The expiry sweep
 * compares it against a day limit, and removing a file deletes both the file and its key. All
 * members are static, and files are addressed by bare filename relative to the cache folder.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Globalization;

using UnityEngine;

public class NORRATRACache
{
	static readonly string LOCAL_CACHE_PATH = Path.Combine(Application.persistentDataPath, "norratra_cache");
	/// <summary>
	/// Each cached file has its own PlayerPrefs key, built from the bare filename.
	/// </summary>
	static string GetLastAccessTimeKeyForFilename(string inFilename) { return "NORRATRA_CacheLastAccessedTimes_" + inFilename; }

	public NORRATRACache() { }

	// --------------------------------------------------
	// Cache funcs

	public static bool WriteIntoNORRATRACache(string inFilename, byte[] inBytes)
	{
		string filenameWithPath = Path.Combine(LOCAL_CACHE_PATH, inFilename);
		// Any exception from creating the folder, writing the file or updating the timestamp is
		// swallowed here, and the outcome is judged afterwards from the file on disk.
		try
		{
			if ( !Directory.Exists(LOCAL_CACHE_PATH) )
			{
				Directory.CreateDirectory(LOCAL_CACHE_PATH);
			}

			File.WriteAllBytes(filenameWithPath, inBytes);

			SetFileLastAccessedTime(inFilename, DateTime.UtcNow);
		}
		catch (System.Exception)
		{
		}

		bool outSuccess = false;
		if ( File.Exists(filenameWithPath) )
		{
			// Ensure that writing the file was successful
			FileInfo fileInfo = new FileInfo(filenameWithPath);
			// A size that differs from the input is treated as a partial write, so the file and
			// its key are removed and false is returned.
			if ( fileInfo.Length == inBytes.Length )
			{
				outSuccess = true;
			}
			else
			{
				RemoveFileFromCache(inFilename);
			}
		}

		return outSuccess;
	}

	public static bool IsFileCached(string inFilename)
	{
		string filenameWithPath = Path.Combine(LOCAL_CACHE_PATH, inFilename);
		return File.Exists(filenameWithPath);
	}

	public static byte[] GetFileFromCache(string inFilename)
	{
		byte[] outFileBytes = null;
		string filenameWithPath = Path.Combine(LOCAL_CACHE_PATH, inFilename);
		// Returns null when the file is absent. A successful read counts as a use and refreshes
		// the last access time.
		if ( File.Exists(filenameWithPath) )
		{
			outFileBytes = File.ReadAllBytes(filenameWithPath);

			SetFileLastAccessedTime(inFilename, DateTime.UtcNow);
		}
		else
		{ }

		return outFileBytes;
	}

	public static Texture2D GenerateTexture2DFromCache(string inFilename)
	{
		Texture2D outTex = null;
		byte[] fileBytes = GetFileFromCache(inFilename);
		if (fileBytes != null)
		{
			// The 0x0 size is a placeholder, because LoadImage resizes the texture to the image.
			// Undecodable bytes return null, and the texture is destroyed.
			Texture2D tex = new Texture2D(0, 0);
			var success = tex.LoadImage(fileBytes);
			if (success)
			{
				outTex = tex;
			}
			else
			{
				UnityEngine.Object.Destroy(tex);
			}
		}

		return outTex;
	}
	// --------------------------------------------------

	// --------------------------------------------------

	// File search/removal functions

	public static string [] GetCachedFilenamesByPrefix(string inFilePrefix, bool inTruncatePrefix = false)
	{
		List<string> outList = new List<string>();

		if ( Directory.Exists(LOCAL_CACHE_PATH) )
		{
			string [] filenames = Directory.GetFiles(LOCAL_CACHE_PATH);
			// The listing is walked backwards, so results come out in the reverse of
			// Directory.GetFiles order. With inTruncatePrefix set, the prefix "img_" turns
			// "img_a.png" into "a.png".
			for (int i = filenames.Length - 1; i >= 0; --i)
			{
				string filePath = filenames[i];
				string filename = Path.GetFileName(filePath);
				if ( filename.StartsWith(inFilePrefix) )
				{
					if (inTruncatePrefix)
					{
						outList.Add( filename.Remove(0, inFilePrefix.Length) );
					}
					else
					{
						outList.Add(filename);
					}
				}
			}
		}

		return outList.ToArray();
	}

	// Clear out outdated/unused files
	public static void ClearExpiredFilesInNORRATRACache(int inExpiryInDays)
	{
		if ( Directory.Exists(LOCAL_CACHE_PATH) )
		{
			string[] filenames = Directory.GetFiles(LOCAL_CACHE_PATH);
			for (int i = 0, iMax = filenames.Length; i < iMax; ++i)
			{
				string filenameWithPath = filenames[i];
				string filename = Path.GetFileName(filenameWithPath);

				string lastAccessTimeKey = GetLastAccessTimeKeyForFilename(filename);
				if ( PlayerPrefs.HasKey(lastAccessTimeKey) )
				{
					DateTime lastAccessTime = StringToDateTime( PlayerPrefs.GetString(lastAccessTimeKey) );
					// A stored time that cannot be parsed comes back as DateTime.MinValue, and
					// such a file is kept rather than expired.
					if (lastAccessTime != DateTime.MinValue)
					{
						DateTime utcNow = DateTime.UtcNow;
						// TimeSpan.Days counts whole days only. With a limit of 3, a file last
						// used 2 days 23 hours ago stays, and one used 3 days ago is removed.
						if ((utcNow - lastAccessTime).Days >= inExpiryInDays)
						{
							RemoveFileFromCache(filename);
						}
					}
				}
				else
				{
					// Not sure how this happened, but not the end of the world. We'll touch the file
					// to put it into the "recently used" category.
					SetFileLastAccessedTime(filename, DateTime.UtcNow);
				}
			}
		}
	}

	static void RemoveFileFromCache(string inFilename)
	{
		string filenameWithPath = Path.Combine(LOCAL_CACHE_PATH, inFilename);
		bool fileExists = File.Exists(filenameWithPath);
		// Does nothing when the file is missing, so a timestamp key left behind for a file that no
		// longer exists is not cleared.
		if (fileExists)
		{
			// Clean prefs
			string lastAccessTimeKey = GetLastAccessTimeKeyForFilename(inFilename);
			if ( PlayerPrefs.HasKey(lastAccessTimeKey) )
			{
				PlayerPrefs.DeleteKey(lastAccessTimeKey);
			}

			// Clean file
			File.Delete(filenameWithPath);
		}
	}

	public static void ClearAllFilesInNORRATRACache()
	{
		if ( Directory.Exists(LOCAL_CACHE_PATH) )
		{
			string[] filenames = Directory.GetFiles(LOCAL_CACHE_PATH);
			for (int i = 0, iMax = filenames.Length; i < iMax; ++i)
			{
				string filenameWithPath = filenames[i];
				string filename = Path.GetFileName(filenameWithPath);
				// Every file goes through RemoveFileFromCache so that its key is cleared too.
				// Directory.Delete without the recursive flag succeeds only on an empty folder.
				RemoveFileFromCache(filename);
			}

			Directory.Delete(LOCAL_CACHE_PATH);
		}
	}
	// --------------------------------------------------


	// --------------------------------------------------
	// Internal functions

	static void SetFileLastAccessedTime(string inFilename, DateTime inLastAccessedTime)
	{
		PlayerPrefs.SetString(GetLastAccessTimeKeyForFilename(inFilename), DateTimeToString(inLastAccessedTime));
	}

	// DateTime <-> String conversions. Always use UTC here.
	static string DateTimeToString(DateTime inDateTime)
	{
		// The "u" pattern appends Z without converting the value, so only UTC inputs are stored
		// with a correct time.
		return inDateTime.ToString("u");
	}

	static DateTime StringToDateTime(string inDateTimeAsString)
	{
		try
		{
			// RoundtripKind reads the Z as DateTimeKind.Utc, so the expiry check's subtraction
			// from DateTime.UtcNow compares UTC with UTC.
			return DateTime.ParseExact(inDateTimeAsString, "u", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
		}
		catch (Exception)
		{
			return DateTime.MinValue;
		}
	}
}
