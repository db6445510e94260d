/*
 * Keeps the game's settings and identifiers in Unity PlayerPrefs through static properties, each
 * backed by a private key string and a default value. checkSave compares the stored version id
 * with SAVE_VERSION_ID. On a mismatch, including a fresh install where the key is missing, it
 * wipes every stored key, writes all the defaults and flushes to disk. Getters fall back to the
 * PlayerPrefs defaults of 0, 0f or an empty string when a key is absent, so values read before
 * checkSave has run may differ from the defaults declared here. Enums are stored as ints after a
 * cast through byte, and 64-bit values and dates are stored as strings.
 */
using UnityEngine;
using System;
using static HOGNotifications;

public class LocalSave : MonoBehaviour
{
	/// <summary>
	/// Changing this number makes checkSave reset every setting on the next launch. A missing key
	/// reads as 0, which differs from 10, so a first launch also gets the defaults.
	/// </summary>
	private static int SAVE_VERSION_ID = 10;
	private static string SAVE_VERSION_ID_NAME = "SaveVersionId";
	public static int save_version_id
	{
		get
		{
			return PlayerPrefs.GetInt(SAVE_VERSION_ID_NAME);
		}
		set
		{
			PlayerPrefs.SetInt(SAVE_VERSION_ID_NAME, value);
		}
	}

	/// <summary>
	/// Until this has run once, getters return the PlayerPrefs fallback (0, 0f or an empty string)
	/// instead of the defaults declared here.
	/// </summary>
	public static void checkSave()
	{
		if (save_version_id != SAVE_VERSION_ID) {
			// DeleteAll removes every PlayerPrefs key, including any written by other code, not
			// only the ones reassigned below.
			PlayerPrefs.DeleteAll();
			save_version_id	= SAVE_VERSION_ID;
			language		= STANDARD_LANGUAGE;
			timeOfNextDay	= STANDARD_TIME;
			battle_speed	= STANDARD_BATTLE_SPEED;
			shake_battle_camera		= STANDARD_SHAKE_BATTLE_CAMERA;
			blur_battle_camera		= STANDARD_BLUR_BATTLE_CAMERA;
			brigade_icon_sign		= STANDARD_BRIGADE_ICON_SIGN;
			brigade_fire		= STANDARD_BRIGADE_FIRE;
			qualityMode		= STANDARD_QUALITY_MODE;
			qualityBundle	= STANDARD_QUALITY_BUNDLE;
			qualityFPS		= STANDARD_QUALITY_FPS;
			audio_mute		= STANDARD_VALUE_MUTE;
			audio_volume	= STANDARD_VALUE_VOLUME;
			audio_music		= STANDARD_VALUE_MUSIC;
			audio_fx		= STANDARD_VALUE_FX;
			originalViewerId= STANDARD_ORIGINAL_VIEWER_ID;
			shiftViewerId	= STANDARD_SHIFT_VIEWER_ID;
			wasSocialAuthenticated = SOCIAL_WAS_NOT_AUTHENTICATED_BOOL;
			advertisingId	= ADVERTISING_ID_EMPTY;
			in_command_to_disconnect = STANDARD_IN_TO_DISCONNECT;
			out_command_to_disconnect = STANDARD_OUT_TO_DISCONNECT;
			server_id = STANDARD_SERVER_ID;
			testerGroupId = STANDARD_TESTER_GROUP;
			notificationsMode = STANDARD_NOTIFICATIONS_MODE;
			planned_notifications = STANDARD_PLANNED_NOTIFICATIONS;
			socialNetworkRating = SOCIAL_NETWORK_RATING;
			socialNetworkRatingTime = SOCIAL_NETWORK_RATING_TIME;
			// Setters only update PlayerPrefs in memory, and Unity writes them to disk on quit, so
			// the reset is saved right away here.
			forceSave();
		}		
		
	}

	/// <summary>
	/// Called by checkSave. None of the setters in this class call it, so changes made through the
	/// setters are not flushed until this runs or the application quits.
	/// </summary>
	public static void forceSave()
	{
		PlayerPrefs.Save();
	}
	
	private static LanguageCode STANDARD_LANGUAGE = LanguageCode.N;
	private static string LANGUAGE_NAME = "Language";
	public static LanguageCode language
	{
		get
		{
			// The stored int passes through byte, so only its low 8 bits survive. A missing key
			// reads 0 and becomes the LanguageCode with value 0.
			return (LanguageCode)( (byte)PlayerPrefs.GetInt(LANGUAGE_NAME) );
		}
		set
		{
			PlayerPrefs.SetInt(LANGUAGE_NAME, (int)((byte)value));
		}
	}
	
	//// INTERESTING TIME
	
	private static DateTime STANDARD_TIME = MyTime.timeOfNextDay();
	private static string TIME_OF_NEXT_DAY = "TimeOfNextDay";
	/// <summary>
	/// Its default, STANDARD_TIME, is computed once when the class's static fields are initialised,
	/// not at the moment checkSave runs.
	/// </summary>
	public static DateTime timeOfNextDay
	{
		get
		{
			DateTime res;
			// If the key is missing, the empty string fails to parse and res stays
			// DateTime.MinValue. Writing with ToString() and reading with TryParse both use the
			// current culture.
			DateTime.TryParse(PlayerPrefs.GetString(TIME_OF_NEXT_DAY), out res);
			return res;
		}
		set
		{			
			PlayerPrefs.SetString(TIME_OF_NEXT_DAY, value.ToString());
		}
	}	

	//// BATTLE
	
	private static float STANDARD_BATTLE_SPEED = 1.5f;
	private static string BATTLE_SPEED_NAME = "BattleSpeed";
	public static float battle_speed
	{
		get
		{
			// A missing key returns 0f, not the 1.5f default.
			return PlayerPrefs.GetFloat(BATTLE_SPEED_NAME);
		}
		set
		{			
			PlayerPrefs.SetFloat(BATTLE_SPEED_NAME, value);
		}
	}
	
	//// BATTLE CAMERA

	private static int STANDARD_SHAKE_BATTLE_CAMERA = 1;
	private static string SHAKE_BATTLE_CAMERA_NAME = "ShakeBattleCamera";
	public static int shake_battle_camera
	{
		get
		{
			return PlayerPrefs.GetInt(SHAKE_BATTLE_CAMERA_NAME);
		}
		set
		{			
			PlayerPrefs.SetInt(SHAKE_BATTLE_CAMERA_NAME, value);
		}
	}
	
	private static int STANDARD_BLUR_BATTLE_CAMERA = 1;
	private static string BLUR_BATTLE_CAMERA_NAME = "BlurBattleCamera";
	public static int blur_battle_camera
	{
		get
		{
			return PlayerPrefs.GetInt(BLUR_BATTLE_CAMERA_NAME);
		}
		set
		{			
			PlayerPrefs.SetInt(BLUR_BATTLE_CAMERA_NAME, value);
		}
	}	
	
	//// BATTLE BRIGADE

	private static int STANDARD_BRIGADE_ICON_SIGN = 1;
	private static string BRIGADE_ICON_SIGN_NAME = "BrigadeIconSign";
	public static int brigade_icon_sign
	{
		get
		{
			return PlayerPrefs.GetInt(BRIGADE_ICON_SIGN_NAME);
		}
		set
		{			
			PlayerPrefs.SetInt(BRIGADE_ICON_SIGN_NAME, value);
		}
	}
	
	private static int STANDARD_BRIGADE_FIRE = 1;
	private static string BRIGADE_FIRE_NAME = "BrigadeFire";
	public static int brigade_fire
	{
		get
		{
			return PlayerPrefs.GetInt(BRIGADE_FIRE_NAME);
		}
		set
		{			
			PlayerPrefs.SetInt(BRIGADE_FIRE_NAME, value);
		}
	}		
	
	//// QUALITY
	
	private static GraphicsQualityMode STANDARD_QUALITY_MODE = GraphicsQualityMode.HIGH;
	private static string QUALITY_MODE_NAME = "qualityMode";
	public static GraphicsQualityMode qualityMode
	{
		// Same byte round-trip as language: values above 255 would lose their high bits.
		get { return (GraphicsQualityMode)(byte)PlayerPrefs.GetInt(QUALITY_MODE_NAME); }
		set { PlayerPrefs.SetInt(QUALITY_MODE_NAME, (int)(byte)value); }
	}
	
	static UrlRouter.StandardQualityId STANDARD_QUALITY_BUNDLE = UrlRouter.StandardQualityId.HD;
	static string QUALITY_BUNDLE_NAME = "qualityBundle";
	public static UrlRouter.StandardQualityId qualityBundle
	{
		get { return (UrlRouter.StandardQualityId)(byte)PlayerPrefs.GetInt(QUALITY_BUNDLE_NAME); }
		set { PlayerPrefs.SetInt(QUALITY_BUNDLE_NAME, (int)(byte)value); }
	}
	
	private static int STANDARD_QUALITY_FPS = 1;
	private static string QUALITY_FPS_NAME = "qualityFPS";
	public static int qualityFPS
	{
		get
		{
			return PlayerPrefs.GetInt(QUALITY_FPS_NAME);
		}
		set
		{			
			PlayerPrefs.SetInt(QUALITY_FPS_NAME, value);
		}
	}		
	
	//// AUDIO

	private static int STANDARD_VALUE_MUTE = 1;
	private static string VALUE_MUTE_NAME = "AudioMute";
	public static int audio_mute
	{
		get
		{
			return PlayerPrefs.GetInt(VALUE_MUTE_NAME);
		}
		set
		{			
			PlayerPrefs.SetInt(VALUE_MUTE_NAME, value);
		}
	}
	
	public static float STANDARD_VALUE_VOLUME = 0.5f;
	private static string VALUE_VOLUME_NAME = "ValueVolume";
	public static float audio_volume
	{
		get
		{
			return PlayerPrefs.GetFloat(VALUE_VOLUME_NAME);
		}
		set
		{			
			PlayerPrefs.SetFloat(VALUE_VOLUME_NAME, value);
		}
	}			
	
	public static float STANDARD_VALUE_MUSIC = 0.5f;
	private static string VALUE_MUSIC_NAME = "ValueMusic";
	public static float audio_music
	{
		get
		{
			return PlayerPrefs.GetFloat(VALUE_MUSIC_NAME);
		}
		set
		{			
			PlayerPrefs.SetFloat(VALUE_MUSIC_NAME, value);
		}
	}	
	
	public static float STANDARD_VALUE_FX = 0.5f;
	private static string VALUE_FX_NAME = "ValueFx";
	public static float audio_fx
	{
		get
		{
			return PlayerPrefs.GetFloat(VALUE_FX_NAME);
		}
		set
		{			
			PlayerPrefs.SetFloat(VALUE_FX_NAME, value);
		}
	}	
	
	// ---
	
	private static ulong STANDARD_ORIGINAL_VIEWER_ID = 1500;
	private static string VALUE_STANDARD_VIEWER_ID = "OriginalViewerId";
	/// <summary>
	/// Stored as a string because PlayerPrefs has no 64-bit integer type.
	/// </summary>
	public static ulong originalViewerId
	{
		get
		{
			ulong res = 0;
			// Parse failure, including a missing key, leaves res at 0.
			ulong.TryParse(PlayerPrefs.GetString(VALUE_STANDARD_VIEWER_ID), out res);
			return res;
		}
		set
		{			
			PlayerPrefs.SetString(VALUE_STANDARD_VIEWER_ID, value.ToString());
		}
	}			
	
	private static int STANDARD_SHIFT_VIEWER_ID = 0;
	/// <summary>
	/// The key text must stay exactly as written. Changing it would make existing saves read 0.
	/// </summary>
	private static string VALUE_SHIFT_VIEWER_ID = "ShiftlViewerId";
	public static int shiftViewerId
	{
		get
		{
			return PlayerPrefs.GetInt(VALUE_SHIFT_VIEWER_ID);
		}
		set
		{			
			PlayerPrefs.SetInt(VALUE_SHIFT_VIEWER_ID, value);
		}
	}					

	/// <summary>
	/// Not stored. It is recomputed on every read from the two stored keys above.
	/// </summary>
	public static ulong viewerId { get { return CommonFuncs.ulongPlusInt(originalViewerId, shiftViewerId); } }
	
	// ---
	
	private static int SOCIAL_WAS_NOT_AUTHENTICATED = 0;
	private static int SOCIAL_WAS_AUTHENTICATED = 1;
	private static bool SOCIAL_WAS_NOT_AUTHENTICATED_BOOL = false;
	private static string WAS_SOCIAL_AUTHENTICATED_NAME = "WasSocialAuthenticated";
	public static bool wasSocialAuthenticated
	{
		get
		{
			// Any nonzero stored value reads as true, not only SOCIAL_WAS_AUTHENTICATED. A missing
			// key reads as false.
			return PlayerPrefs.GetInt(WAS_SOCIAL_AUTHENTICATED_NAME) != SOCIAL_WAS_NOT_AUTHENTICATED;
		}
		set
		{			
			PlayerPrefs.SetInt(WAS_SOCIAL_AUTHENTICATED_NAME, value ? SOCIAL_WAS_AUTHENTICATED : SOCIAL_WAS_NOT_AUTHENTICATED);
		}
	}
	
	private static string ADVERTISING_ID_EMPTY 			= string.Empty;
	/// <summary>
	/// Despite the key's wording, the setter stores the id text itself, and the default is an empty
	/// string.
	/// </summary>
	private static string WAS_ADVERTISING_ID_GOT_ONCE	= "WasAdvertisingIdGotOnce";
	public static string advertisingId
	{
		get
		{
			return PlayerPrefs.GetString(WAS_ADVERTISING_ID_GOT_ONCE);
		}
		set
		{			
			PlayerPrefs.SetString(WAS_ADVERTISING_ID_GOT_ONCE, value);
		}
	}		
	
	private static int STANDARD_IN_TO_DISCONNECT = 1;
	private static string IN_TO_DISCONNECT = "inCommandToDisconnect";
	public static int in_command_to_disconnect
	{
		get
		{
			return PlayerPrefs.GetInt(IN_TO_DISCONNECT);
		}
		set
		{			
			PlayerPrefs.SetInt(IN_TO_DISCONNECT, value);
		}
	}
	
	private static int STANDARD_OUT_TO_DISCONNECT = 1;
	private static string OUT_TO_DISCONNECT = "outCommandToDisconnect";
	public static int out_command_to_disconnect
	{
		get
		{
			return PlayerPrefs.GetInt(OUT_TO_DISCONNECT);
		}
		set
		{			
			PlayerPrefs.SetInt(OUT_TO_DISCONNECT, value);
		}
	}
	
	private static int STANDARD_SERVER_ID = 0;
	private static string SERVER_ID = "serverId";
	public static int server_id
	{
		get
		{
			return PlayerPrefs.GetInt(SERVER_ID);
		}
		set
		{			
			PlayerPrefs.SetInt(SERVER_ID, value);
		}
	}	
	
	private static TesterGroupId STANDARD_TESTER_GROUP = TesterGroupId.NONE;
	private static string TESTER_GROUP = "testerGroup";
	public static TesterGroupId testerGroupId
	{
		get { return (TesterGroupId)(byte)PlayerPrefs.GetInt(TESTER_GROUP); }
		set { PlayerPrefs.SetInt(TESTER_GROUP, (int)(byte)value); }
	}	
	
	private static HOGNotifications.NotificationsMode STANDARD_NOTIFICATIONS_MODE = HOGNotifications.NotificationsMode.ONE_TIME;
	private static string NOTIFICATIONS_MODE = "notificationsMode";
	public static HOGNotifications.NotificationsMode notificationsMode
	{
		// Unlike the other enums here, this one is cast straight to int without going through
		// byte.
		get { return (HOGNotifications.NotificationsMode)PlayerPrefs.GetInt(NOTIFICATIONS_MODE); }
		set { PlayerPrefs.SetInt(NOTIFICATIONS_MODE, (int)value); }
	}
	
	private static string STANDARD_PLANNED_NOTIFICATIONS = string.Empty;
	private static string PLANNED_NOTIFICATIONS = "plannedNotifications";
	public static string planned_notifications
	{
		get { return PlayerPrefs.GetString(PLANNED_NOTIFICATIONS); }
		set { PlayerPrefs.SetString(PLANNED_NOTIFICATIONS, value); }
	}
	
	// ---
	
	private static SocialNetworkType SOCIAL_NETWORK_RATING = SocialNetworkType.SNT_UNDEFINED;
	private static string SOCIAL_NETWORK_RATING_NAME = "socialNetworkEvaluation";
	public static SocialNetworkType socialNetworkRating
	{
		get { return (SocialNetworkType)(byte)PlayerPrefs.GetInt(SOCIAL_NETWORK_RATING_NAME); }
		set { PlayerPrefs.SetInt(SOCIAL_NETWORK_RATING_NAME, (int)(byte)value); }
	}	
	
	private static ulong SOCIAL_NETWORK_RATING_TIME = 0;
	private static string SOCIAL_NETWORK_RATING_TIME_NAME = "socialNetworkEvaluationTime";
	/// <summary>
	/// Same string storage as originalViewerId: an unparsable or missing value reads as 0.
	/// </summary>
	public static ulong socialNetworkRatingTime
	{
		get
		{
			ulong res = 0;
			ulong.TryParse(PlayerPrefs.GetString(SOCIAL_NETWORK_RATING_TIME_NAME), out res);
			return res;
		}
		set
		{			
			PlayerPrefs.SetString(SOCIAL_NETWORK_RATING_TIME_NAME, value.ToString());
		}
	}		
}
