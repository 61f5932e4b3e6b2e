using UnityEngine;

/// <summary>
/// Marks the gem crafting button, which handles its own input blocking instead of the generic
/// button click handler.
/// </summary>
public class GemCraftingButtonControllerClass : MonoBehaviour
{
}
