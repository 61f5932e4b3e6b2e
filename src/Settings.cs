/*
 * Holds game-wide constants: bit flags packed into one Int32, timings in seconds for hatching and
 * incubation, caps on levels, attributes, eating, egg and gift slots and friends, per-second
 * energy and sting rates, and the game's display name.
 */
using UnityEngine;
using System;
using SimpleJSON;
using static lib.utils.Common;

public class Settings
{
	/// <summary>
	/// Each flag is a distinct single bit, from 1 &lt;&lt; 0 up to 1 &lt;&lt; 14, so flags combine
	/// with | and are tested with &amp; inside one Int32.
	/// </summary>
	public const Int32 FLAG_SOUND  					= 1 << 0; // client. 
	public const Int32 FLAG_MUSIC  					= 1 << 1; // client. 
	public const Int32 FLAG_SUPPORT_NEW				= 1 << 2; // client.
	public const Int32 FLAG_APP_RATED				= 1 << 3; // client.
	public const Int32 FLAG_CLIENT_CACHE_RESET		= 1 << 4; // client
	public const Int32 FLAG_STARTER_PACK_BOUGHT		= 1 << 5; // client
	public const Int32 FLAG_PAYING_PLAYER           = 1 << 6; // server only
	public const Int32 FLAG_SVR_ONLY_BROADCAST_MSG_SENT 
													= 1 << 7; // server only
	public const Int32 FLAG_GOOGLEPLAYDAYS_PACK     = 1 << 8; // client only
	public const Int32 FLAG_VALUE_PACK_BOUGHT		= 1 << 9; // client only
	public const Int32 FLAG_OFFER_PACK_BOUGHT		= 1 << 10; // client only
	public const Int32 FLAG_FUN_PACK_BOUGHT			= 1 << 11; // client only
	public const Int32 FLAG_NICE_PACK_BOUGHT		= 1 << 12; // client only
	public const Int32 FLAG_HAPPY_PACK_BOUGHT		= 1 << 13; // client only
	public const Int32 FLAG_PURCHASING_UNAVAILABLE	= 1 << 14; // client only

	/// <summary>
	/// One less than bit 14 gives 0x3FFF, bits 0 to 13: every flag above except
	/// FLAG_PURCHASING_UNAVAILABLE, including the two marked server only.
	/// </summary>
	public const Int32 FLAGS_CLIENT_FLAG_MASK       = FLAG_PURCHASING_UNAVAILABLE - 1; 

	public const uint HATCHING_ANIMATION_SECONDS = 8;
	public const uint FIRST_TIME_INCUBATION_SECONDS = 10;
	public const uint INCUBATION_DISCREPENCY_ALLOWED = 10;
	
	public const uint MIN_ADULT_LEVEL = 4;
	public const uint MAX_ATTRIBUTE = 10;
	public const uint MAX_LEVEL = 30;
	
	public const float ENERGY_USED_PER_SECOND = 0.0f;
	public const float ENERGY_RESTORED_PER_SECOND = 0.0f;
	public const float STING_DAMAGE_PER_SECOND = 10.0f;

	public const uint MAX_EAT = 6;
	public const uint MAX_EGG_SLOTS = 8;
	public const uint MAX_GIFT_INBOX_SLOTS = 8;
	public const uint MAX_FRIENDS = 20;
	
	public const string GAME_NAME = "Zen Koi 2";
}
