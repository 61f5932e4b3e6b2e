using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using lib.utils;

namespace lib.locale {	
	/// <summary>
	/// A localization system based on an XML, referenced by a short-hand code e.g. T("Claim", "IDS_RAID_CLAIM");
	/// </summary>
	public static class Loc {
		public delegate void LocLoadResultHandler();
		public static LocLoadResultHandler OnLoadSuccess;
		public static LocLoadResultHandler OnLoadFailure;

		public static string LastError = null;
		/// <summary>
		/// Only these codes are ever chosen as the language; any other detected locale ends up as
		/// "en".
		/// </summary>
		private static string[] _supportedLanguages = new string[] { "en", "fr", "it", "de", "es", "zh-Hans", "zh-Hant", "ja", "ko", "th", "pt-BR" };
		private static string _language;
		private static Dictionary<string, string> _languageDictionary;
		private static bool _loadedForGetterSetterOnly = false;
		/// <summary>
		/// Built once when the class loads, so the root address must already be set at that moment.
		/// </summary>
		private static string _languageUrlPrefix = ServerInterfaceClass.RootCDN_URL + "lang/Carpe_";

		private static Regex _argBlockRegex = new Regex("{([0-9]+):(.*?)}"),
							 _argIndexRegex = new Regex("([0-9]+)");
	
		public static void Initialise() {
			Common.OutputAppendText("Loc._languageUrl=" + _languageUrlPrefix, 1024 );
			// Keeps a language that was already chosen, e.g. by an earlier Language read, rather
			// than detecting it again.
			if( _language == null ) {
				_language = DetermineLanguage();
			}
			Common.OutputAppendText("Loc._language=" + _language, 1024 );
		}

		/// <summary>
		/// Whether Localisation has been initialized.
		/// </summary>
		/// <value><c>true</c> if initialised; otherwise, <c>false</c>.</value>
		public static bool IsInitialised { get { return _language != null; } }
	
		public static string DetermineLanguage() {
			string locale = "en";

			// Overwrites the "en" default, so a null result would throw at StartsWith below.
			locale = Common.GetAndroidLocaleLanguage();

			Common.OutputAppendText("Loc.locale=" + locale, 1024 );

			// Special case: chinese can be translated in Hans or Hant
			if( locale.StartsWith("zh") ) {
				// Both "zh-Hans" and "zh_CN"-style locales map to simplified; every other Chinese
				// locale, including Hong Kong or Taiwan, maps to traditional.
				if( locale.Contains("Hans") || locale.Contains("CN") ) {	// Chinese Simplified
					_language = "zh-Hans";
				} else {												// Chinese Traditional
					_language = "zh-Hant";
				}
			} else if( locale.StartsWith("pt") ) {
				// Every Portuguese variant uses the Brazilian file, e.g. "pt-PT" becomes "pt-BR".
				_language = "pt-BR";
			} else if( locale.Length >= 2 ) {
				// Keeps only the two-letter prefix, e.g. "fr-CA" becomes "fr". A locale shorter
				// than two characters leaves _language as it was.
				_language = locale.Substring(0, 2);
			}

			bool isValid = false;
			foreach( string s in _supportedLanguages ) {
				if( s == _language ) {
					isValid = true;
					break;
				}
			}
			
			// The whole code is compared, e.g. "nl" is not listed and so falls back to "en".
			if(!isValid) {
				_language = "en";
			}
			return _language;
		}


		/// <summary>
		/// Gets the languages supported by Loc.
		/// </summary>
		/// <value>The supported languages.</value>
		public static string[] SupportedLanguages {
			get { return _supportedLanguages; }
		}

		/// <summary>
		/// Stores the offline translations in place
		/// </summary>
		/// <param name="inOfflineTranslations"></param>
		public static void StoreOfflineTranslations(Dictionary<string, string> inOfflineTranslations) {
			// The dictionary is kept by reference, not copied; a later successful load replaces
			// it.
			_languageDictionary = inOfflineTranslations;
		}


		/// <summary>
		/// Gets the URL for the language file for inLang.
		/// </summary>
		/// <returns>The language file UR.</returns>
		/// <param name="inLang">String in lang.</param>
		public static string GetLanguageFileURL(string inLang=null) { 
			if(inLang == null) inLang = _language;
			// Detection sets _language as a side effect, so the second assignment only repeats
			// that.
			if(inLang == null) inLang = _language = DetermineLanguage();
			// For example, "fr" gives the prefix followed by "fr.xml".
			return _languageUrlPrefix + inLang + ".xml";
		}

		/// <summary>
		/// Gets the current language.
		/// </summary>
		/// <value>The language.</value>
		public static string Language {
			get { if(_language == null) _language = DetermineLanguage(); return _language; }
		}

		/// <summary>
		/// Gets a value indicating whether translations for the current language have been loaded.
		/// </summary>
		/// <value><c>true</c> if loaded; otherwise, <c>false</c>.</value>
		public static bool Loaded { 
			get { return _loadedForGetterSetterOnly; } 
			private set { 
				// Reacts only on the first false-to-true change, so OnLoadSuccess fires at most
				// once and Loaded can never go back to false.
				bool loadCompletedForFirstTime = !_loadedForGetterSetterOnly && value;
				if( loadCompletedForFirstTime ) {
					_loadedForGetterSetterOnly = true;
					if( OnLoadSuccess != null ) OnLoadSuccess();
				}
			} 
		}

		/// <summary>
		/// Handles confirmation from the calling function that the file has been loaded okay.
		/// </summary>
		public delegate bool ProcessFileLoadOutcome(WWWCacheLoader.FileLoadOutcome inOutcome, string inMsg);
		private static ProcessFileLoadOutcome _processFileLoadOutcome;

		/// <summary>
		/// Loads the translation language XML.
		/// </summary>
		public static void Load(ProcessFileLoadOutcome inProcessFileLoadOutcome) {
			// Stored before the check, so a later call replaces the handler even when loading has
			// already finished.
			_processFileLoadOutcome = inProcessFileLoadOutcome;
			if( !Loaded ) {
				if( !IsInitialised ) {
					Loc.Initialise();
				}

				// English needs no file because T returns the English text directly.
				if( Loc.Language == "en" ) {
					Loaded = true;
				} else {
					// Only the file name is passed, so the loader must rebuild the full location
					// itself. The numbers are passed through unchanged.
					WWWCacheLoader.LoadFromCacheOrDownload(Path.GetFileName(GetLanguageFileURL()), CompleteHandler, 10, 10f, 30f);
				}
			}
		}

		/// <summary>
		/// Handle completion of the LoadXML process by parsing the data
		/// </summary>
		private static void CompleteHandler(string inFilename, byte[] inBytes, WWWCacheLoader.FileLoadOutcome inOutcome, string inMsg) {
			if( _processFileLoadOutcome != null ) {
				// With no handler stored, the result is dropped and neither event fires.
				bool isSuccess = _processFileLoadOutcome(inOutcome, inMsg);
				if( isSuccess ) {
					// A failed decode or a failed match keeps no entries, so every later lookup
					// falls back to "?????".
					_languageDictionary = ParseLoadedTranslationFile(Encoding.UTF8.GetString(inBytes));
					Loaded = true;
				} else {
					if( OnLoadFailure != null ) OnLoadFailure();
				}
			}
		}

		/// <summary>
		/// Parses the xml string passed in and returns a dictionary of string ids and their corresponding translations
		/// </summary>
		/// <returns>A dictionary of id + translated text</returns>
		/// <param name="inLoaderText">In XML file text</param>
		public static Dictionary<string, string> ParseLoadedTranslationFile(string inLoaderText) {
			Dictionary<string,string> returnDictionary = new Dictionary<string, string> ();
			// Expects each trans-unit with its source on its own line. Source text is one line
			// with no line breaks, and ids are upper case, digits or underscores.
			Regex	resIdRegex = new Regex("<trans-unit id=\"\\d+\" resname=\"([_A-Z0-9]+)\">\\r*\\n*\\s+<source>\\r*\\n*(.*)\\r*\\n*<\\/source>\\r*\\n*\\s+<\\/trans-unit>");

			MatchCollection matches = resIdRegex.Matches(inLoaderText);
			foreach( Match m in matches ) {
				string key = m.Groups[1].Value;
				// The first occurrence of a duplicate resname wins and later ones are ignored.
				if( !returnDictionary.ContainsKey(key) ) {
					string value = m.Groups[2].Value;
					returnDictionary.Add(key, value);
				}
			}
			return returnDictionary;
		}
		
		/// <summary>
		/// Takes text and converts it to the id equivalent.
		/// <example>
		/// "Hello" would be returned as "HELLO"
		/// </example> 
		/// </summary>
		/// <returns>The string identifier from text.</returns>
		/// <param name="inText">The input text to be converted.</param>
		private static string GetStringIdFromText(string inText) { return inText.ToUpper (); }

		/// <summary>
		/// The main translation function.
		/// </summary>
		/// <returns>The translated text.</returns>
		/// <param name="inEnglish">The English text to be translated.</param>
		/// <param name="inStringIdOverride">If not null, this will be the string id in the xml, as opposed to the automatically generated one based on the English string.</param>
		/// <param name="inArgs">A list of text items that will replace {0:text} etc. in the translated string.</param>
		private static string _T(string inEnglish, string inStringIdOverride, string[] inArgs = null, Dictionary<string,string> inDictionary = null) {
			// Throws if no dictionary was stored or passed, because TryGetValue is then called on
			// null.
			if(inDictionary == null) inDictionary = _languageDictionary;
	
			string stringId = inStringIdOverride;
			// For example, "Claim" becomes "IDS_CLAIM"; spaces and punctuation are kept as they
			// are.
			if(stringId == null) stringId = "IDS_" + GetStringIdFromText(inEnglish);

			string translatedText = null;
			inDictionary.TryGetValue(stringId, out translatedText);
			if(translatedText == null) {
				// Missing ids show "?????" instead of the English text, so gaps stay visible on
				// screen.
				translatedText = "?????";
				
				Common.OutputAppendText("\n FAILED Loc::_T(" + stringId + ", " + inEnglish + ")",  66560u);
			} else {
				// Translation files store line breaks as the two characters backslash and n, and
				// this turns them into real newlines.
				if(translatedText.IndexOf("\\n") >= 0) {
					translatedText = translatedText.Replace("\\n", "\n");
				}

				if(inArgs != null && inArgs.Length > 0) {
					translatedText = CompleteMessage(translatedText, inArgs);
				}
			}
			
			return translatedText;
		}

		/// <summary>
		/// Converts a message that contains placeholders e.g. {0:text} into a fully complete message 
		/// </summary>
		/// <returns>A completed message string with the placeholders replaced with values</returns>
		/// <param name="inText">The original text containing the placeholders e.g. You have {0:count} coins </param>
		/// <param name="inArgs">In arguments.</param>
		private static string CompleteMessage(string inText, string[] inArgs) {
			// Replace this:
			// "Welcome {0:name} to {1:game}, {2:message}".
			// With this:
			// "Welcome Player to the game, Come back again!"

			MatchCollection matches = _argBlockRegex.Matches(inText);
			
			// A count mismatch is only recorded in LastError and never cleared; substitution still
			// goes ahead.
			if(inArgs.Length != matches.Count)
				LastError = "Number of args supplied ("+inArgs.Length+") does not match number of curly brackets ("+matches.Count+")";
			
			foreach(Match m in matches) {
				
				string capturedText = m.Groups[0].Value;				
				// The index comes from the first run of digits in the whole block, e.g. "{1:game}"
				// gives 1.
				Match m2 = _argIndexRegex.Match(capturedText);
				
				if(m2.Success) {
					int argNumber = -1;
					int.TryParse(m2.ToString(), out argNumber);
				
					if(argNumber >= 0 && argNumber < inArgs.Length) {
						// Replace changes every copy of the block, so a repeated "{0:name}" is
						// filled each time.
						inText = inText.Replace(capturedText, inArgs[argNumber]);
					} else {
						// An index outside the args removes the placeholder, e.g. "{3:x}" with two
						// args becomes empty.
						inText = inText.Replace(capturedText, string.Empty);
					}
				}
			}
			
			return inText;
		}
		
		/// <summary>
		/// Gets the translation for a piece of text.
		/// </summary>
		/// <returns>The translaton.</returns>
		/// <param name="inEnglish">The in text.</param>
		/// <param name="inStringIdOverride">In string identifier.</param>
		/// <param name="inArgs">In arguments.</param>
		public static string T(string inEnglish, string inStringIdOverride=null, params string[] inArgs) {
			// English and unsupported languages get the English text back, its placeholders filled.
			if(_language == "en" || Array.IndexOf(_supportedLanguages, _language) == -1) return (inArgs != null && inArgs.Length > 0) ? CompleteMessage(inEnglish, inArgs) : inEnglish; 
			return _T(inEnglish, inStringIdOverride, inArgs, null);
		}
	 
		public static string GrabTranslation(Dictionary<string, string> inTranslatedDict, string inStringIdOverride = null, string[] inArgs = null) {
			// With no id override the id becomes "IDS_", so callers should pass an id.
			return _T(string.Empty, inStringIdOverride, inArgs, inTranslatedDict);
		}
		
		/// <summary>
		/// Convenience function that effecitvely does a T(..).ToUpper();
		/// </summary>
		/// <returns>The translation in upper case.</returns>
		/// <param name="inEnglish">The English text to translate.</param>
		/// <param name="inStringIdOverride">The string id.</param>
		/// <param name="inArgs">In arguments.</param>
		public static string TU(string inEnglish, string inStringIdOverride=null, string[] inArgs=null) { 
			// Throws if T returns null, which can only happen when inEnglish is null in English
			// mode.
			return T(inEnglish, inStringIdOverride, inArgs).ToUpper();
		}
	}
}
