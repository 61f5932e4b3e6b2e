/*
 * Shows the credits in a UI Text and scrolls it upward at a constant linear speed each time the
 * screen is activated. Initialise fills in the text, builds the tween once and records the text's
 * starting y. SetActive(true) moves the target back to that y and restarts the tween, so it
 * depends on Initialise having run first.
 */
using UnityEngine;
using UnityEngine.UI;
using lib.locale;
using lib.utils;

public class ScreenCreditsClass : ScreenPanelBaseClass
{
	/// <summary>
	/// The same speed goes to the Tween constructor and to every RunTimeReset, so the first scroll
	/// and each later one move at the same rate.
	/// </summary>
	private const float SCROLL_SPEED = 50.0f;

	/// <summary>
	/// The opening run of blank lines places the first heading well below the top edge of the text
	/// block.
	/// </summary>
	private const string CREDITS_STRING = "\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n\n<color='#ffffffff'>Founders</color>\n" +
		"Alex Morgan\n" +
		"Jordan Morgan\n\n" +
		"<color='#ffffffff'>Programming</color>\n" +
		"Alex Morgan\n" +
		"Riley Chen\n" +
		"Casey Park\n" +
		"Drew Walsh\n" +
		"Taylor Quinn\n" +
		"Cameron Hale\n\n" +
		"<color='#ffffffff'>Art</color>\n" +
		"Jordan Morgan\n" +
		"Avery Stone\n\n" +
		"<color='#ffffffff'>Music and Sound Design</color>\n" +
		"Example Audio\n" +
		"Demo Beats\n\n" +
		"<color='#ffffffff'>Design</color>\n" +
		"Alex Morgan\n" +
		"Jordan Morgan\n" +
		"Riley Chen\n\n" +
		"<color='#ffffffff'>UX</color>\n" +
		"Jordan Morgan\n" +
		"Skyler Reed\n\n" +
		"<color='#ffffffff'>Support</color>\n" +
		"Jordan Morgan\n" +
		"Avery Stone\n" +
		"Skyler Reed\n" +
		"Harper Vale\n\n" +
		"<color='#ffffffff'>Legal</color>\n" +
		"Example Legal Partners\n\n" +
		"<color='#ffffffff'>Marketing</color>\n" +
		"Jordan Morgan\n" +
		"Harper Vale\n\n" +
		"<color='#ffffffff'>Interns</color>\n" +
		"Parker Lane (Dragon master)\n" +
		"Rowan Fisher\n\n" +
		"<color='#ffffffff'>Special Thanks</color>\n" +
		"Blake Adams, Dana Brooks, Eden Carter, Finley Dunn, Gray Evans, " +
		"Hayden Ford, Indy Grant, Jesse Hart, Kai Irwin, Logan James, " +
		"Micah Kent, Noel Lowe, Oakley Marsh, Peyton Nash, Quinn Oliver, Reese Price, " +
		"Sage Ramsey, Toby Sutton\n\n" +
		"<color='#ffffffff'>Servers</color>\n" +
		"Powered by Google App Engine and Datastore\n\n" +
		"<color='#ffffffff'><size=15>Copyright ©2017 ZalviVo Games Pte Ltd.\n All Rights Reserved.</size></color>\n\n" +
		"<color='#ffffffff'><size=15>No koi were harmed during the development of this game.</size></color>";

	[SerializeField]
	private Text _creditsScrollText;

	private Tween _textTween;
	/// <summary>
	/// This is the target y read right after the tween is built, and it is used to rewind the
	/// scroll on every activation.
	/// </summary>
	private float _initY;

	public override void SetActive(bool inActive, Mode inMode)
	{
		base.SetActive(inActive, inMode);

		if (inActive)
		{
			// Resetting the target first makes each visit start the credits from the beginning
			// rather than from where the last visit stopped.
			_textTween.Target.y = _initY;

			// Need to restart tween because coroutine halts at disable
			_textTween.RunTimeReset(_creditsScrollText.gameObject.GetComponent<EasyMonoBehaviour>(), SCROLL_SPEED, Common.Transitions.LINEAR);

			_textTween.moveY(2300.0f);
			_textTween.Activate();
		}
	}
	
	protected override void Initialise()
	{
		_headerTitle = Loc.T("Credits", "IDS_CREDITS_HEADER");

		base.Initialise();

		_creditsScrollText.text = CREDITS_STRING;

		// The helper component is added only here; SetActive fetches this same component with
		// GetComponent instead of adding another.
		_textTween = new Tween(_creditsScrollText.gameObject.AddComponent<EasyMonoBehaviour>(), SCROLL_SPEED, Common.Transitions.LINEAR, true);
		_initY = _textTween.Target.y;
	}
}
