/*
 * Holds an array of four colours that can be edited in the Unity inspector.
 */
using UnityEngine;

public class PondColourChanger : MonoBehaviour
{

    public Color[] PondColours = new Color[4];
}
