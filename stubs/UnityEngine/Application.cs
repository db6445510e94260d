// Stand-in for the Unity engine: Application (the player as an Android build: version, paths, language,
// log events, URL opening and quitting), with the RuntimePlatform and SystemLanguage enums.
using System;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
	}

	public enum SystemLanguage
	{
		Afrikaans = 0,
		Arabic = 1,
		Basque = 2,
		Belarusian = 3,
		Bulgarian = 4,
		Catalan = 5,
		Chinese = 6,
		Czech = 7,
		Danish = 8,
		Dutch = 9,
		English = 10,
		Estonian = 11,
		Farsi = 12,
		Finnish = 13,
		French = 14,
		German = 15,
		Greek = 16,
		Hebrew = 17,
		Hungarian = 18,
		Icelandic = 19,
		Indonesian = 20,
		Italian = 21,
		Japanese = 22,
		Korean = 23,
		Latvian = 24,
		Lithuanian = 25,
		Norwegian = 26,
		Polish = 27,
		Portuguese = 28,
		Romanian = 29,
		Russian = 30,
		SerboCroatian = 31,
		Slovak = 32,
		Slovenian = 33,
		Spanish = 34,
		Swedish = 35,
		Thai = 36,
		Turkish = 37,
		Ukrainian = 38,
		Vietnamese = 39,
		ChineseSimplified = 40,
		ChineseTraditional = 41,
		Unknown = 42,
	}

	public static class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);
		public delegate void AdvertisingIdentifierCallback(string advertisingId, bool trackingEnabled, string errorMsg);

		// Raised by Debug.Log* (here on the thread that logs).
		public static event LogCallback logMessageReceivedThreaded;

		static string s_persistent_data_path;
		static readonly object s_path_lock = new object();

		public static string version { get { return "1.0.0"; } }
		public static string identifier { get { return "com.dordavio.heroes"; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isPlaying { get { return true; } }

		// Set by Quit(): the host that runs the frame loop reads it to stop (stand-in only).
		public static bool isQuitting { get; private set; }

		public static int targetFrameRate { get; set; } = -1;

		// UNITY_SYSTEM_LANGUAGE (a SystemLanguage name, e.g. Russian) when set, else English.
		public static SystemLanguage systemLanguage
		{
			get
			{
				string name = Environment.GetEnvironmentVariable("UNITY_SYSTEM_LANGUAGE");
				SystemLanguage language;
				if (!string.IsNullOrEmpty(name) && Enum.TryParse(name.Trim(), true, out language))
					return language;
				return SystemLanguage.English;
			}
		}

		// The folder named by UNITY_DATA_PATH, else a folder under the user's local application data; made when missing.
		public static string persistentDataPath
		{
			get
			{
				lock (s_path_lock)
				{
					if (s_persistent_data_path == null)
					{
						string path = Environment.GetEnvironmentVariable("UNITY_DATA_PATH");
						if (string.IsNullOrEmpty(path))
						{
							string local = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create);
							if (string.IsNullOrEmpty(local))
								local = Path.Combine(Path.GetTempPath(), "unity-local");
							path = Path.Combine(local, identifier);
						}
						path = Path.GetFullPath(path);
						Directory.CreateDirectory(path);
						s_persistent_data_path = path;
					}
					return s_persistent_data_path;
				}
			}
		}

		// The folder the game's files are run from (the build output, where Resources/ is copied); in the editor, the
		// project's Assets folder, which UNITY_ASSETS_PATH names when set (the editor's tools work on it).
		public static string dataPath
		{
			get
			{
				string assets = Environment.GetEnvironmentVariable("UNITY_ASSETS_PATH");
				return (string.IsNullOrEmpty(assets) ? AppContext.BaseDirectory : assets).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
			}
		}

		// Getting the advertising id is not supported here: the callback is never called.
		public static bool RequestAdvertisingIdentifierAsync(AdvertisingIdentifierCallback delegateMethod)
		{
			return false;
		}

		public static void OpenURL(string url)
		{
			Debug.Log("Application.OpenURL: " + url);
		}

		public static void Quit()
		{
			isQuitting = true;
			Debug.Log("Application.Quit");
		}

		internal static void raiseLogMessage(string condition, string stackTrace, LogType type)
		{
			LogCallback handler = logMessageReceivedThreaded;
			if (handler != null)
				handler(condition, stackTrace, type);
		}
	}
}
