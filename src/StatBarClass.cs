/*
 * Draws a stat as two bars on a ten-point scale: CapBar shows the maximum, ValueBar the value,
 * each shortened by moving its right edge left one unit width per missing point. The unit is
 * measured from CapBar's width on the first Maximum set, so set Maximum before Value.
 */
using UnityEngine;
using UnityEngine.UI;
using static lib.utils.Common;

public class StatBarClass : MonoBehaviour {

	const int MAXVALUE = 10;

	[SerializeField]
	protected RectTransform CapBar;
	[SerializeField] 
	protected RectTransform ValueBar;

	Image _valueImage;
	float _capWidthPerInt;
	float _valueWidthPerInt;

	public int Maximum
	{
		get { return MAXVALUE + Mathf.RoundToInt(CapBar.offsetMax.x / _capWidthPerInt); }
		set {
			if(_capWidthPerInt == 0)
			{
				_capWidthPerInt = CapBar.rect.width / MAXVALUE;
			}
			if(_valueWidthPerInt == 0)
			{
				_valueWidthPerInt = _capWidthPerInt;
			}

			// With a 200-wide cap, a unit is 20; Maximum = 7 moves the edge 60 left, and the
			// getter returns 10 + round(-60 / 20) = 7.
			CapBar.offsetMax = (MAXVALUE - value) * _capWidthPerInt * Vector2.left;
		}
	}

	public float Value
	{
		get { return Mathf.Round(Maximum + ValueBar.offsetMax.x / _valueWidthPerInt); }
		set {
			ValueBar.offsetMax = (MAXVALUE - value - (MAXVALUE - Maximum)) * _capWidthPerInt * Vector2.left; 
			if(_valueImage == null)
			{
				_valueImage = ValueBar.GetComponent<Image>();
			}
			if(value == 0 && _valueImage.color != Color.clear)
			{
				_valueImage.color = Color.clear;
			}
			else if(value != 0 && _valueImage.color == Color.clear)
			{
				_valueImage.color = Color.white;
			}
		}
	}
}
