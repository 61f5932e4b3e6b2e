/*
 * Shows a message as text that fades in while rising to a rest height, holds for four seconds,
 * then fades out while rising further, and finally hides itself. Display starts this at once, or
 * queues the message when one is already showing; the queue is static and shared by every
 * TextRiser. When an animation completes, Update dequeues the next message and starts it. Each
 * frame the phase, alpha and anchor position are worked out only from the seconds elapsed since
 * the start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using lib.utils;
using static lib.utils.Common;

public class TextRiser : MonoBehaviour {

	enum STATE
	{
		In = 0,
		Rest,
		Out,
		Complete
	}

	const float REST_Y = 0.737f;
	const float REST_SECONDS = 4.0f;
	const float FADE_IN_RISE_Y = 0.092f;
	const float FADE_OUT_RISE_Y = 0.092f;
	const float FADE_IN_SECONDS = 2.0f;
	const float FADE_OUT_SECONDS = 2.0f;

	static Queue<string> RiserQueue = null;

	Text _textField;
	RectTransform _rectTransform;
	float _anchorHeight;
	float _startTime;
	STATE _state;

	void Awake()
	{
		_textField = gameObject.GetComponent<Text>();
		_rectTransform = gameObject.GetComponent<RectTransform>();
		// The anchor span is kept so anchorY can move the box without resizing it.
		_anchorHeight = _rectTransform.anchorMax.y - _rectTransform.anchorMin.y;
	}

	// Use this for initialization
	void Start () {
		gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () {
		if(!gameObject.activeSelf)
		{
			return;
		}

		float time = Time.time;
		float lapse = time - _startTime;

		if(lapse < FADE_IN_SECONDS)
		{
			if(_state != STATE.In)
			{
				_state = STATE.In;
			}
			float progress = lapse / FADE_IN_SECONDS;
			// Sine easing starts fast and slows near rest; at one second, progress 0.5 becomes
			// about 0.707, leaving the text about 0.027 below REST_Y.
			progress = Mathf.Sin(progress * Mathf.PI * 0.5f);
			alpha = progress;
			anchorY = REST_Y - ((1.0f - progress) * FADE_IN_RISE_Y);
		}
		else if(lapse < FADE_IN_SECONDS + REST_SECONDS)
		{
			// The rest values are set only on entry, since nothing changes during the hold.
			if(_state != STATE.Rest)
			{
				_state = STATE.Rest;
				alpha = 1.0f;
				anchorY = REST_Y;
			}
		}
		else if(lapse < FADE_IN_SECONDS + REST_SECONDS + FADE_OUT_SECONDS)
		{
			if(_state != STATE.Out)
			{
				_state = STATE.Out;
			}
			float progress = (lapse - FADE_IN_SECONDS - REST_SECONDS) / FADE_OUT_SECONDS;
			// One minus cosine starts slowly and speeds up, so the fade-out and rise accelerate
			// towards the end.
			progress = 1.0f - Mathf.Cos(progress * Mathf.PI * 0.5f);
			alpha = 1.0f - progress;
			anchorY = REST_Y + (progress * FADE_OUT_RISE_Y);
		}
		else
		{
			if(_state != STATE.Complete)
			{
				_state = STATE.Complete;
				alpha = 0.0f;
				// Deactivating before dequeuing makes Initialise start the next message instead of
				// queuing it again.
				gameObject.SetActive(false);
				if( RiserQueue == null)
				{
					RiserQueue = new Queue<string>();
				}
				if( RiserQueue.Count > 0 )
				{
					string message = RiserQueue.Dequeue();
					Initialise(message);
				}
			}
		}
	}

	float anchorY
	{
		get { return _rectTransform.anchorMax.y; }
		set {
			Vector2 max = _rectTransform.anchorMax;
			Vector2 min = _rectTransform.anchorMin;
			max.y = value;
			// The lower anchor follows the upper one, keeping the height at _anchorHeight.
			min.y = value - _anchorHeight;
			_rectTransform.anchorMax = max;
			_rectTransform.anchorMin = min;
		}
	}

	float alpha
	{
		get { return _textField.color.a; }
		set { Color col = _textField.color; col.a = Mathf.Clamp01(value); _textField.color = col; }
	}



	void Initialise(string inMessage)
	{
		if( gameObject.activeSelf )
		{
			if( RiserQueue == null)
			{
				RiserQueue = new Queue<string>();
			}
			RiserQueue.Enqueue(inMessage);
		}
		else
		{
			_startTime = Time.time;
			_state = STATE.In;
			_textField.text = inMessage;
			anchorY = REST_Y - FADE_IN_RISE_Y;
			alpha = 0.0f;
			gameObject.SetActive(true);
			AudioClass.Play("Zen_UI_Text");
		}
	}

	public void Display(string inMessage)
	{
		Initialise(inMessage);
	}

	public void DestroyAll()
	{
		// The queue is cleared as well, so no further message appears after this one is hidden.
		_state = STATE.Complete;
		alpha = 0.0f;
		gameObject.SetActive(false);
		if( RiserQueue != null )
		{
			RiserQueue.Clear();
		}
	}
}
