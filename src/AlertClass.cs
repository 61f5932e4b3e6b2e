using System.Collections;
using lib.locale;
using lib.utils;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// One alert on screen: a title, a message and its answer buttons. Answering closes it and calls
/// that button's callback.
/// </summary>
public class AlertClass : MonoBehaviour
{
	public enum Type
	{
		ALERT_INFO,
		ALERT_WARNING,
		ALERT_STOP,
		ALERT_ERROR,
		ALERT_SUCCESS
	}

	[SerializeField] private Text _title;
	[SerializeField] private Text _message;

	/// <summary>Shows the texts; with no title the alert type's own title is used.</summary>
	public void Show(string inMessage, string inTitle, Type inType)
	{
		_title.text = inTitle ?? TypeTitle(inType);
		_message.text = inMessage;
		transform.SetAsLastSibling();
	}

	/// <summary>Adds a button (a Button with a Text child) that closes the alert, then calls inCallback.</summary>
	public void AddButton(string inName, string inLabel, UnityAction inCallback)
	{
		GameObject buttonObject = new GameObject(inName);
		buttonObject.transform.SetParent(transform, false);

		GameObject labelObject = new GameObject("Label");
		labelObject.transform.SetParent(buttonObject.transform, false);
		labelObject.AddComponent<Text>().text = inLabel;

		buttonObject.AddComponent<Button>().onClick.AddListener(() =>
		{
			Close();
			if (inCallback != null)
			{
				inCallback();
			}
		});
	}

	/// <summary>Closes the alert after inSeconds of game time and then calls inCallback.</summary>
	public void StartTimeout(float inSeconds, BasicCallback inCallback)
	{
		StartCoroutine(Timeout(inSeconds, inCallback));
	}

	public void Close()
	{
		Destroy(gameObject);
	}

	private IEnumerator Timeout(float inSeconds, BasicCallback inCallback)
	{
		yield return new WaitForSeconds(inSeconds);

		Close();
		inCallback();
	}

	private static string TypeTitle(Type inType)
	{
		switch (inType)
		{
			case Type.ALERT_WARNING:
				return Loc.T("Warning", "IDS_ALERT_WARNING");
			case Type.ALERT_STOP:
				return Loc.T("Stop", "IDS_ALERT_STOP");
			case Type.ALERT_ERROR:
				return Loc.T("Error", "IDS_ALERT_ERROR");
			case Type.ALERT_SUCCESS:
				return Loc.T("Success", "IDS_ALERT_SUCCESS");
			default:
				return Loc.T("Info", "IDS_ALERT_INFO");
		}
	}
}
