using UnityEngine;

/// <summary>
/// A notice shown by the info panel controller; it lives as a child of the controller's object.
/// </summary>
public class InfoPanelBaseClass : MonoBehaviour
{
}
