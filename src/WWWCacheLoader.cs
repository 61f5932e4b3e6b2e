/*
 * Fetches server files by name using a cache table of paths and SHA-1 hashes. A locally cached
 * copy is served when its hash matches, and otherwise the file is downloaded, verified and stored
 * through NORRATRACache. ProcessCacheTableData must run first, because until then every load fails
 * at once with ERROR_FAILED_TO_RETRIEVE_URL_AND_HASH. The callback runs synchronously on a cache
 * hit or a table miss, and after the download coroutine finishes otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Security;
using System.Security.Cryptography;

using UnityEngine;
using UnityEngine.Networking;

using SimpleJSON;

using lib.utils;

public class WWWCacheLoader : MonoBehaviour
{
	public const string PATH_KEY							= "path";
	public const string HASH_VALUE_KEY						= "hashValue";
	public const string CLIENT_VERSIONS_KEY					= "clientVersions";
	public const string CACHE_EXPIRY_IN_DAYS_KEY			= "cacheExpiryInDays";

	public const string PLATFORM_KEY						= "androidPlatform";
	public const string ALL_PLATFORMS_KEY					= "allPlatforms";

	/// <summary>
	/// Raised with a null sender each time ProcessCacheTableData replaces the table, including when
	/// no version qualified and the table is null.
	/// </summary>
	public static System.EventHandler OnCacheTableRetrieved;

	// Only used inside ComputeHash
	static SHA1CryptoServiceProvider _sha = new SHA1CryptoServiceProvider();

	/// <summary>
	/// Merged map from filename to entry. An entry is usable only if it has both a path and a
	/// hashValue.
	/// </summary>
	static JSONClass _cacheTable;

	public enum FileLoadOutcome
	{
		SUCCESS									= 0,

		ERROR_FAILED_TO_RETRIEVE_URL_AND_HASH	= 1,
		ERROR_HASH_MISMATCH						= 2,
		ERROR_EXCEEDED_MAX_HASH_RETRIES			= 3,
		ERROR_DOWNLOADED_NULL_BYTES				= 4,

		ERROR_UNKNOWN							= 5,
	}

	public delegate void OnFileLoaded(string inFilename, byte [] inBytes, FileLoadOutcome inOutcome, string inMsg);

	static WWWCacheLoader _objForGetterOnly;
	/// <summary>
	/// Static methods cannot start coroutines, so on first use this creates a GameObject carrying
	/// this component and keeps it across scene loads.
	/// </summary>
	static WWWCacheLoader Obj
	{
		get
		{
			if (_objForGetterOnly == null)
			{
				WWWCacheLoader wwwCacheLoader = new GameObject("WWWCacheLoader").AddComponent<WWWCacheLoader>();
				DontDestroyOnLoad(wwwCacheLoader);

				_objForGetterOnly = wwwCacheLoader;
			}

			return _objForGetterOnly;
		}
	}

	#region Sanitize server data
	public static void ProcessCacheTableData(JSONClass inData)
	{
		List<string> versions = new List<string>();
		foreach (var versionAsKey in inData.keys)
		{
			// Only table versions at or below "2.1.7" are kept, that is, those for which
			// CompareVersionNumbers returns zero or less.
			int compareVersion = lib.utils.Common.CompareVersionNumbers(versionAsKey, "2.1.7");
			if ( compareVersion <= 0 )
			{
				versions.Add(versionAsKey);
			}
		}
		versions = lib.utils.Common.GetSortedVersionNumbersAscending(versions);

		JSONClass processedData = null;
		int lastIndex = versions.Count - 1;
		// Goes from newest to oldest and adds a file key only while it is still absent. The newest
		// entry therefore wins, and within one version the androidPlatform entries win over
		// allPlatforms. Example: for 2.1.5, 2.1.7 and 2.2.0, the 2.1.7 android entries form the
		// base, then the 2.1.7 allPlatforms, 2.1.5 android and 2.1.5 allPlatforms entries fill the
		// gaps.
		for (int i = lastIndex; i >= 0; --i)
		{
			string version = versions[i];
			JSONClass versionData = inData[version].AsObject;
			if (i == lastIndex)
			{
				// The latest version will be the bulk of the table, and we'll build upon this
				processedData = versionData[PLATFORM_KEY].AsObject;
			}
			else
			{
				var platformVersionObj = versionData[PLATFORM_KEY].AsObject;
				foreach (var fileKey in platformVersionObj.keys)
				{
					if ( !processedData.ContainsKey(fileKey) )
					{
						processedData.Add(fileKey, platformVersionObj[fileKey]);
					}
				}
			}

			var allPlatformsVersionObj = versionData[ALL_PLATFORMS_KEY].AsObject;
			foreach (var fileKey in allPlatformsVersionObj.keys)
			{
				if ( !processedData.ContainsKey(fileKey) )
				{
					processedData.Add(fileKey, allPlatformsVersionObj[fileKey]);
				}
			}
		}

		_cacheTable = processedData;

		if (OnCacheTableRetrieved != null)
		{
			OnCacheTableRetrieved(null, EventArgs.Empty);
		}
	}
	#endregion

	public static void LoadFromCacheOrDownload(string inFilename, OnFileLoaded inOnBytesComplete, int inMaxAttempts = 3)
	{
		// Passes 15 seconds per attempt and -1 as the total timeout on to URLLoader.
		LoadFromCacheOrDownload(inFilename, inOnBytesComplete, inMaxAttempts, 15.0f, -1);
	}

	public static void LoadFromCacheOrDownload(string inFilename, OnFileLoaded inOnBytesComplete, int inMaxAttempts, float inSecondsPerAttemptTimeout, float inSecondsTotalTimeout)
	{
		// Retrieve path + hash value from cache table
		// We have the possibility of downloading a file multiple times if we are unable to retrieve a hash that we're happy with

		string url = string.Empty;
		string serverHash = string.Empty;
		bool success = false;
		if (_cacheTable != null)
		{
			bool containsKey = _cacheTable.ContainsKey(inFilename);
			if (containsKey)
			{
				JSONClass hashObj = _cacheTable[inFilename].AsObject;
				if ( hashObj.ContainsKey(HASH_VALUE_KEY) && hashObj.ContainsKey(PATH_KEY) )
				{
					url = ServerInterfaceClass.RootCDN_URL + hashObj[PATH_KEY].Value;
					serverHash = hashObj[HASH_VALUE_KEY];

					success = true;
				}
			}
		}

		if (success)
		{
			bool downloadFromServer = true;
			// A cached copy is used only when its hash equals the table's. A stale copy falls
			// through to a download that overwrites it.
			if (NORRATRACache.IsFileCached(inFilename))
			{
				byte[] existingFileBytes = NORRATRACache.GetFileFromCache(inFilename);

				string cachedFileHash = ComputeHash(existingFileBytes);
				if (cachedFileHash == serverHash)
				{
					downloadFromServer = false;

					if (inOnBytesComplete != null)
					{
						// Load from existing bytes
						inOnBytesComplete(inFilename, existingFileBytes, FileLoadOutcome.SUCCESS, string.Empty);
					}
				}
			}

			if (downloadFromServer)
			{
				Obj.StartCoroutine(DownloadFileFromServerAndCacheIt(inFilename, url, serverHash, inMaxAttempts, inSecondsPerAttemptTimeout, inSecondsTotalTimeout, inOnBytesComplete));
			}
		}
		else
		{
			string msg = "Failed to retrieve cache info for file " + inFilename;
			if (inOnBytesComplete != null)
			{
				inOnBytesComplete(inFilename, null, FileLoadOutcome.ERROR_FAILED_TO_RETRIEVE_URL_AND_HASH, msg);
			}
		}
	}

	private static IEnumerator DownloadFileFromServerAndCacheIt(string inFilename, string inUrl, string inServerHash, int inMaxFailedAttempts, float inSecondsPerAttemptTimeout, float inSecondsTotalTimeout, OnFileLoaded inOnComplete)
	{
		byte[] bytes = null;

		List<string> prevDownloadHashes = new List<string>();
		int numAttempts = 0;

		FileLoadOutcome result = FileLoadOutcome.ERROR_UNKNOWN;
		string resultMsg = string.Empty;

		bool shouldRetry;
		do
		{
			shouldRetry = false;

			// inMaxFailedAttempts goes to URLLoader's own request handling. The hash retries
			// counted by numAttempts form a separate outer loop.
			URLLoader urlLoader = URLLoader.Make( inUrl, inMaxFailedAttempts, inSecondsPerAttemptTimeout, inSecondsTotalTimeout, null, true );
			yield return urlLoader.WaitForRequest();

			UnityWebRequest www = urlLoader.www;
			numAttempts ++;
			if (www != null)
			{
				bytes = www.downloadHandler.data;
				if (bytes != null)
				{
					string downloadHash = ComputeHash(bytes);
					bool isHashCorrect = (downloadHash == inServerHash);
					if ( isHashCorrect )
					{
						NORRATRACache.WriteIntoNORRATRACache(inFilename, bytes);

						result = FileLoadOutcome.SUCCESS;
					}
					else
					{
						// A wrong hash not seen before triggers another download, up to 30
						// attempts in total. Seeing a recorded wrong hash again ends with
						// ERROR_HASH_MISMATCH. Example: attempt 1 returns hash X, which is
						// recorded and retried, and attempt 2 returns X again and stops.
						if ( !prevDownloadHashes.Contains(downloadHash) )
						{
							if (numAttempts < 30)
							{
								// The empty bytes hash will be common - don't add it to the list of previously downloaded hashes, because it's weird to compare it
								if ( downloadHash != "DA-39-A3-EE-5E-6B-4B-0D-32-55-BF-EF-95-60-18-90-AF-D8-07-09")
								{
									prevDownloadHashes.Add(downloadHash);
								}

								shouldRetry = true;
							}
							else
							{
								result = FileLoadOutcome.ERROR_EXCEEDED_MAX_HASH_RETRIES;
								resultMsg = "Download of " + inFilename + " exceeded max hash retries. Expected server hash: " + inServerHash;
							}
						}
						else
						{
							result = FileLoadOutcome.ERROR_HASH_MISMATCH;
							resultMsg = "Hash mismatch for " + inFilename + ", downloadeded hash: " + downloadHash + ", expected server hash: " + inServerHash;
						}
					}
				}
				else
				{
					result = FileLoadOutcome.ERROR_DOWNLOADED_NULL_BYTES;
					resultMsg = "Downloaded bytes from " + inUrl + " is null.";
				}
			}
			else
			{
				result = FileLoadOutcome.ERROR_UNKNOWN;
				resultMsg = "Downloading " + inUrl + " error:" + urlLoader.LastError;
			}
		}
		while (shouldRetry);

		if(inOnComplete != null)
		{
			// bytes keeps the most recent downloaded data, so an outcome other than SUCCESS can
			// still arrive with non-null bytes.
			inOnComplete(inFilename, bytes, result, resultMsg);
		}
	}

	// Common hashing code
	public static string ComputeHash(byte [] inBytes)
	{
		// BitConverter.ToString writes the digest as uppercase hex pairs joined by hyphens, which
		// is the form compared with the table's hashValue. One shared SHA-1 instance serves every
		// call.
		return BitConverter.ToString( _sha.ComputeHash(inBytes) );
	}
}
