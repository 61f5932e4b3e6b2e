using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A screen holding a list collection in a scroll view. Each time it is shown it refills the list
/// in the RefreshListItems coroutine, started a frame after activation.
/// </summary>
public class ScreenPanelListClass : ScreenPanelBaseClass
{
	/// <summary>Seconds between two list items appearing.</summary>
	protected const float CONSTANTDELAY = 0.05f;

	[SerializeField] protected ListCollectionBaseClass _listCollection;
	[SerializeField] private ScrollRect _listScrollRect;
	[SerializeField] protected float _initialDelay = 0.3f;

	protected int _nextAddListItemIndex;

	private Coroutine _listCoroutine;

	/// <summary>The screen's list; the start code sets one of the screen's own kind where needed.</summary>
	public ListCollectionBaseClass ListCollection
	{
		get { return _listCollection; }
		set { _listCollection = value; }
	}

	public override void SetActive(bool inActive, Mode inMode = Mode.BOTH)
	{
		base.SetActive(inActive, inMode);

		StopListCoroutine();
		if (inActive)
		{
			_listCoroutine = StartCoroutine(DelayedRefreshListItems());
		}
	}

	protected override void Initialise()
	{
		base.Initialise();

		_listScrollRect.content = _listCollection.GetComponent<RectTransform>();
	}

	protected virtual IEnumerator RefreshListItems(float inDelayTime)
	{
		yield break;
	}

	protected void StopListCoroutine()
	{
		if (_listCoroutine != null)
		{
			StopCoroutine(_listCoroutine);
			_listCoroutine = null;
		}
	}

	// One frame late, so that a subclass's SetActive has read its context before the refresh starts.
	private IEnumerator DelayedRefreshListItems()
	{
		yield return null;
		yield return RefreshListItems(_initialDelay);
	}
}
