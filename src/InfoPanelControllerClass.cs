using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the info panels (notices) on screen: they are the InfoPanelBaseClass children of its
/// object.
/// </summary>
public class InfoPanelControllerClass : MonoBehaviour
{
	public static InfoPanelControllerClass Obj { get; private set; }

	private void Awake()
	{
		Obj = this;
	}

	public List<InfoPanelBaseClass> GetAllInfoPanelsOfType(Type inType)
	{
		return new List<InfoPanelBaseClass>(Array.FindAll(GetComponentsInChildren<InfoPanelBaseClass>(true), inType.IsInstanceOfType));
	}

	public void RemoveAllInfoPanelOfType(Type inType)
	{
		foreach (InfoPanelBaseClass infoPanel in GetAllInfoPanelsOfType(inType))
		{
			RemoveInfoPanel(infoPanel);
		}
	}

	public void RemoveInfoPanel(InfoPanelBaseClass inInfoPanel)
	{
		// Unparented first, so it is gone from the list even before Destroy takes effect.
		inInfoPanel.transform.SetParent(null);
		Destroy(inInfoPanel.gameObject);
	}
}
