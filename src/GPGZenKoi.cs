using UnityEngine;

#if UNITY_ANDROID && !UNITY_EDITOR

public static class GPGZenKoi
{
	public const string achievement_dragon_master = "ACHIEVEMENT_ID_DRAGON_MASTER";
	public const string achievement_alien = "ACHIEVEMENT_ID_ALIEN";
	public const string achievement_camouflage = "ACHIEVEMENT_ID_CAMOUFLAGE";
	public const string achievement_toupe = "ACHIEVEMENT_ID_TOUPE";
	public const string achievement_giraffe = "ACHIEVEMENT_ID_GIRAFFE";
	public const string achievement_well_connected = "ACHIEVEMENT_ID_WELL_CONNECTED";
	public const string achievement_dawn = "ACHIEVEMENT_ID_DAWN";
	public const string achievement_black_gold = "ACHIEVEMENT_ID_BLACK_GOLD";
	public const string achievement_stylo = "ACHIEVEMENT_ID_STYLO";
	public const string leaderboard_dragon_points = "LEADERBOARD_ID_DRAGON_POINTS";
	public const string achievement_nimble_bites = "ACHIEVEMENT_ID_NIMBLE_BITES";
	public const string achievement_lava = "ACHIEVEMENT_ID_LAVA";
	public const string achievement_lime = "ACHIEVEMENT_ID_LIME";
	public const string achievement_eggcellent = "ACHIEVEMENT_ID_EGGCELLENT";
	public const string achievement_dusk = "ACHIEVEMENT_ID_DUSK";
	public const string achievement_monstera = "ACHIEVEMENT_ID_MONSTERA";
	public const string achievement_kusama = "ACHIEVEMENT_ID_KUSAMA";
	public const string achievement_spearmint = "ACHIEVEMENT_ID_SPEARMINT";
	public const string achievement_bandage = "ACHIEVEMENT_ID_BANDAGE";
	public const string achievement_strata = "ACHIEVEMENT_ID_STRATA";
	public const string achievement_special_deliveries = "ACHIEVEMENT_ID_SPECIAL_DELIVERIES";
	public const string achievement_gold_leaf = "ACHIEVEMENT_ID_GOLD_LEAF";
	public const string achievement_generous = "ACHIEVEMENT_ID_GENEROUS";
	public const string achievement_clones = "ACHIEVEMENT_ID_CLONES";
	public const string achievement_syrup = "ACHIEVEMENT_ID_SYRUP";
	public const string achievement_gift_fairy = "ACHIEVEMENT_ID_GIFT_FAIRY";
	public const string achievement_broken_heart = "ACHIEVEMENT_ID_BROKEN_HEART";
	public const string achievement_mistletoe = "ACHIEVEMENT_ID_MISTLETOE";
	public const string achievement_dragon_rider = "ACHIEVEMENT_ID_DRAGON_RIDER";
	public const string achievement_biscotti = "ACHIEVEMENT_ID_BISCOTTI";
	public const string achievement_foliage = "ACHIEVEMENT_ID_FOLIAGE";
	public const string achievement_speedy = "ACHIEVEMENT_ID_SPEEDY";
	public const string achievement_orca = "ACHIEVEMENT_ID_ORCA";
	public const string achievement_dragon_scholar = "ACHIEVEMENT_ID_DRAGON_SCHOLAR";
	public const string achievement_supreme_dragon = "ACHIEVEMENT_ID_SUPREME_DRAGON";
	public const string achievement_deutsch = "ACHIEVEMENT_ID_DEUTSCH";
	public const string achievement_tagged = "ACHIEVEMENT_ID_TAGGED";
	public const string achievement_honey_and_cream = "ACHIEVEMENT_ID_HONEY_AND_CREAM";
	public const string achievement_supreme_koi = "ACHIEVEMENT_ID_SUPREME_KOI";
	public const string achievement_rorschach = "ACHIEVEMENT_ID_RORSCHACH";
	public const string achievement_magikoi = "ACHIEVEMENT_ID_MAGIKOI";
	public const string achievement_fire = "ACHIEVEMENT_ID_FIRE";
	public const string achievement_magnanimous = "ACHIEVEMENT_ID_MAGNANIMOUS";
	public const string achievement_ice = "ACHIEVEMENT_ID_ICE";
	public const string achievement_grape = "ACHIEVEMENT_ID_GRAPE";
	public const string achievement_zebra = "ACHIEVEMENT_ID_ZEBRA";
	public const string achievement_cosmic = "ACHIEVEMENT_ID_COSMIC";
	public const string achievement_strawberry = "ACHIEVEMENT_ID_STRAWBERRY";
	public const string achievement_ice_flow = "ACHIEVEMENT_ID_ICE_FLOW";
	public const string achievement_yayoi = "ACHIEVEMENT_ID_YAYOI";
	public const string achievement_lucha_libre = "ACHIEVEMENT_ID_LUCHA_LIBRE";
}
#endif // UNITY_ANDROID && !UNITY_EDITOR
