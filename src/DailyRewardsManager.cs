/*
 * Enumerations for daily reward kinds and their rarity, with explicit values starting at zero.
 */
using UnityEngine;
public enum DailyRewardType {
    INVALID = 0,
    MISSING_KOI = 1,
    MYSTERY_KOI = 2,
    AGILITY_BOOST = 3,
    SPEED_BOOST = 4,
    ALL_BOOST = 5,
    PEARLS = 6,
    GEMS = 7
};
public enum DailyRewardsRarity {
    NONE       =  0,
    SPECIAL    =  1,
    MYSTERY    =  2,
};
