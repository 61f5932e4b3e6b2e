using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A popup over the current screen: Show brings it up, the close button or StartHide fades it out,
/// and OnFadeOutComplete hides it.
/// </summary>
public class PopupBaseClass : ScreenPanelBaseClass
{
	private const float FADE_OUT_SECONDS = 0.25f;

	[SerializeField] protected Text _title;
	[SerializeField] private Button _closeButton;

	protected override void Initialise()
	{
		base.Initialise();

		_closeButton.onClick.AddListener( CloseButtonHandler );
	}

	public virtual void Show()
	{
		transform.SetAsLastSibling();
		SetActive( true, Mode.Add );
	}

	public virtual void StartHide()
	{
		StartCoroutine( FadeOut() );
	}

	protected virtual void CloseButtonHandler()
	{
		StartHide();
	}

	protected virtual void OnFadeOutComplete( Mode inMode )
	{
		SetActive( false, inMode );
	}

	private IEnumerator FadeOut()
	{
		yield return new WaitForSeconds( FADE_OUT_SECONDS );
		OnFadeOutComplete( Mode.Remove );
	}
}
