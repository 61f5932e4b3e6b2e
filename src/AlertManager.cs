using lib.locale;
using lib.utils;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Shows alerts, each a new AlertClass object (named Alert) over the screens. Any alert shown
/// while the waiting-for-server alert is up replaces it.
/// </summary>
public static class AlertManager
{
	private const float WAITING_TIMEOUT_SECONDS = 10f;

	private static AlertClass _waitingAlert;

	public static void ShowAlertOk(string inMessage, string inTitle, AlertClass.Type inType, UnityAction inOkCallback = null)
	{
		MakeAlert(inMessage, inTitle, inType).AddButton("OkButton", Loc.T("Ok", "IDS_OK"), inOkCallback);
	}

	public static void ShowAlertOkCancel(string inMessage, string inTitle, AlertClass.Type inType, UnityAction inOkCallback)
	{
		AlertClass alert = MakeAlert(inMessage, inTitle, inType);
		alert.AddButton("OkButton", Loc.T("Ok", "IDS_OK"), inOkCallback);
		alert.AddButton("CancelButton", Loc.T("Cancel", "IDS_CANCEL"), null);
	}

	public static void ShowAlertYesNo(string inMessage, string inTitle, AlertClass.Type inType, UnityAction inYesCallback, UnityAction inNoCallback = null)
	{
		AlertClass alert = MakeAlert(inMessage, inTitle, inType);
		alert.AddButton("YesButton", Loc.T("Yes", "IDS_YES"), inYesCallback);
		alert.AddButton("NoButton", Loc.T("No", "IDS_NO"), inNoCallback);
	}

	/// <summary>Shows a waiting alert with no buttons; after inTimeoutSeconds of game time it closes and calls inTimeoutCallback.</summary>
	public static void ShowWaitingForServerAlert(string inMessage, BasicCallback inTimeoutCallback, float inTimeoutSeconds = WAITING_TIMEOUT_SECONDS)
	{
		AlertClass alert = MakeAlert(inMessage ?? Loc.T("Please wait...", "IDS_WAITING_FOR_SERVER"), null, AlertClass.Type.ALERT_INFO);
		alert.StartTimeout(inTimeoutSeconds, inTimeoutCallback);
		_waitingAlert = alert;
	}

	public static void HideWaitingForServerAlert()
	{
		if (_waitingAlert != null)
		{
			_waitingAlert.Close();
		}
		_waitingAlert = null;
	}

	private static AlertClass MakeAlert(string inMessage, string inTitle, AlertClass.Type inType)
	{
		HideWaitingForServerAlert();

		AlertClass alert = Object.Instantiate(BlankPrefab.Make<AlertClass>(), GameController.Obj.screenNavigator.transform);
		alert.name = "Alert";
		alert.Show(inMessage, inTitle, inType);
		return alert;
	}
}
