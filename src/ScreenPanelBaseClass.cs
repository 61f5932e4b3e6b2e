using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A screen (or popup) the navigator shows: initialised once on first show, with a header text
/// from _headerTitle and a back button.
/// </summary>
public class ScreenPanelBaseClass : MonoBehaviour
{
	/// <summary>Add: the panel is coming into view; Remove: it is leaving; BOTH: not said.</summary>
	public enum Mode
	{
		Add,
		Remove,
		BOTH
	}

	[SerializeField] protected Text _headerProperties;
	[SerializeField] protected Button _backButton;
	[SerializeField] protected Image _currencyBox;

	protected string _headerTitle = string.Empty;
	protected bool _hasInit;

	/// <summary>Shows or hides the panel; the first show runs Initialise.</summary>
	public virtual void SetActive(bool inActive, Mode inMode = Mode.BOTH)
	{
		gameObject.SetActive(inActive);

		if (inActive && !_hasInit)
		{
			Initialise();
		}
	}

	protected virtual void Initialise()
	{
		_hasInit = true;

		_headerProperties.text = _headerTitle;
		_backButton.onClick.AddListener(BackButtonTriggeredHandler);
	}

	/// <summary>Gives the navigator this panel's transition callbacks; the plain panel has none.</summary>
	public virtual void StartTransition(ScreenNavigator.Direction inDirection, Mode inMode, ref ScreenNavigator.OnTransitionUpdate outUpdateCallback, ref ScreenNavigator.OnTransitionComplete outCompleteCallback)
	{
		outUpdateCallback = null;
		outCompleteCallback = null;
	}

	public virtual void BackButtonTriggeredHandler()
	{
		GameController.Obj.screenNavigator.Back();
	}
}
