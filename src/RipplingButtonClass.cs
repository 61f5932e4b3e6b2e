/*
 * A button that grows and fades an overlay image over itself on each click. Input is blocked for
 * the ripple time, then input is re-enabled and RippleEndEvent fires. Start builds the overlay and
 * its tween once. A static field tracks the button that is currently rippling, so a new click on
 * any such button cancels the previous ripple.
 */
using lib.utils;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RipplingButtonClass : Button
{
	public string RippleImageName;
	/// <summary>
	/// Shared by every instance. It is set when a ripple starts and cleared when that ripple
	/// completes.
	/// </summary>
	private static RipplingButtonClass CurrentRipplingButton = null;
	public Vector2 RippleImageOffset = Vector2.zero;
	public float RippleTime = 0.3f;
	public float RippleScale = 1.3f;
	private const Common.Transitions RIPPLE_TRANSITION_TYPE = Common.Transitions.EASE_OUT;
	[SerializeField] public UnityAction RippleEndEvent;
	private Tween _rippleTween;
	private RectTransform _rippleRect;
	private bool _isSquare;

	protected override void Start (){
		base.Start();
		// Skipped outside play mode, so no overlay or listeners are set up in the editor.
		if(Application.isPlaying)
		{
			onClick.AddListener(TriggerRipple);	
			if (GetComponent<GemCraftingButtonControllerClass>() == null && GetComponent<InfoPanelControllerClass>() == null)
			{
				//By Default all buttons have a handler EnableInput that disables clicks for a LONG duration
				//if button ripple turns off clicks for a SHORT duration, after Ripple completes it disables the LONG duration 
				onClick.RemoveListener(GameController.Obj.GenericButtonClickHandler);
				// Removing the handler first keeps it registered only once. Adding it after
				// TriggerRipple makes it run after the ripple listener.
				onClick.AddListener(GameController.Obj.GenericButtonClickHandler);
			}
			RectTransform rect = GetComponent<RectTransform> ();

			_rippleRect = PrefabInstantiator.Obj.MakeUiImage().GetComponent<RectTransform>();
			if(RippleImageName != null){
				_rippleRect.GetComponent<Image>().sprite = AssetBundles.AssetBundleManager.LoadSprite("zkassets",  RippleImageName);
			}
			_rippleRect.transform.SetParent (this.transform);
			Vector3 pos = _rippleRect.anchoredPosition3D;
			pos.z = 0;
			_rippleRect.anchoredPosition3D = pos;
			_rippleRect.anchorMax = Vector2.one;
			_rippleRect.anchorMin = Vector2.zero;
			_rippleRect.pivot = rect.pivot;
			
			Vector2 adjustEdges = Vector2.zero;
			// IsSquare must be set before Start for this to take effect. For a 200x100 button,
			// shrink is -50 and adjustEdges is (0,-50), so the bottom edge moves down 50 and the
			// top edge up 50, making the overlay 200x200.
			if(_isSquare){
				if(rect.sizeDelta.x>rect.sizeDelta.y){
					float shrinkDistanceToAdjust = (rect.sizeDelta.x-rect.sizeDelta.y)*-0.5f;
					adjustEdges = Vector2.up*shrinkDistanceToAdjust;
				}
				else{
					float shrinkDistanceToAdjust = (rect.sizeDelta.y-rect.sizeDelta.x)*-0.5f;
					adjustEdges = Vector2.right*shrinkDistanceToAdjust;
				}
			}
			
			_rippleRect.offsetMax = (adjustEdges*-1) + RippleImageOffset;
			_rippleRect.offsetMin = adjustEdges + RippleImageOffset;

			_rippleTween = new Tween(_rippleRect.gameObject.GetComponent<EasyMonoBehaviour>(), RippleTime, RIPPLE_TRANSITION_TYPE );
			// The overlay starts invisible until a click runs the tween.
			_rippleTween.Target.alpha = 0;

		}
	}

	public void TriggerRipple(){
		GameController.Obj.DisableInput(RippleTime);

		// Maks sure previous click is canceled if rippling too fast
		if (CurrentRipplingButton != null)
		{
			// This also cancels this button's own ripple when it is clicked again before the
			// ripple finishes.
			Tween currentTween = CurrentRipplingButton.GetTween;

			currentTween.Deactivate ();
			currentTween.Target.alpha = 0;
			currentTween = null;
		}
		
		_rippleTween.RunTimeReset(_rippleRect.gameObject.GetComponent<EasyMonoBehaviour>(),RippleTime, RIPPLE_TRANSITION_TYPE);
		_rippleTween.scaleTo(RippleScale);
		_rippleTween.fadeTo(0.0f);
		_rippleTween.OnComplete += new System.EventHandler(DestroyRippleObject);
		_rippleTween.Target.alpha = 1;
		_rippleTween.Target.scaleXY = 1;
		_rippleTween.Activate ();

		CurrentRipplingButton = this;
	}
	/// <summary>
	/// Clears the static tracker and re-enables input before firing RippleEndEvent. Nothing is
	/// destroyed here.
	/// </summary>
	private void DestroyRippleObject(object sender, System.EventArgs e){
		CurrentRipplingButton = null;
		GameController.Obj.EnableInput();
		if(RippleEndEvent != null){
			RippleEndEvent.Invoke();
		}
	}
	public void TriggerWithoutRippleEffect(){
		if(RippleEndEvent != null){
			RippleEndEvent.Invoke();
		}
	}
	public Tween GetTween{
		get { 
			return _rippleTween;
		}
	}
	public bool IsSquare{
		set{
			_isSquare = value;
		}
	}
}
