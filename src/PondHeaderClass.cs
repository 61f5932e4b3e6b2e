using lib.utils;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The main pond's header; it shows the hint for the prey the fish is collecting a gem with.
/// </summary>
public class PondHeaderClass : MonoBehaviour
{
	private const float POP_SCALE = 1.2f;
	private const float POP_SECONDS = 0.3f;

	[SerializeField] private Text _preyHintText;

	private Tween _popTween;

	/// <summary>
	/// Shows "current/target" for the prey (a found gem reads target/target); inAnimate pops it.
	/// </summary>
	public void UpdatePreyHint(int inPreyType, int inCurrent, int inTarget, bool inFound, bool inAnimate)
	{
		_preyHintText.text = inCurrent + "/" + inTarget;
		if (inAnimate)
		{
			if (_popTween == null)
			{
				_popTween = new Tween(_preyHintText.gameObject.AddComponent<EasyMonoBehaviour>(), POP_SECONDS, Common.Transitions.EASE_OUT);
			}
			_popTween.Target.scaleXY = inFound ? POP_SCALE * POP_SCALE : POP_SCALE;
			_popTween.scaleTo(1f);
			_popTween.Activate();
		}
	}
}
