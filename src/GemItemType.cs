/*
 * Three categories of gem items, numbered explicitly from zero.
 */
using UnityEngine;
public enum GemItemType
{
    prey   = 0,
    gem    = 1,
    portal = 2
}
