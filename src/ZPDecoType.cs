/*
 * Three categories of decoration items, numbered explicitly from zero.
 */
using UnityEngine;

public enum ZPDecoType
{
    IAP             = 0,
    ESSENCE         = 1,
    NON_PURCHASABLE = 2
}
