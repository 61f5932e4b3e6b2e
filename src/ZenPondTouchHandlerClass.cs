using System;
using System.Collections;
using SimpleJSON;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The pond's touches and edit mode: the decoration being placed or edited, its events, ending or
/// discarding the edit, and sending the placements to the server once the edits are done.
/// </summary>
public class ZenPondTouchHandlerClass : MonoBehaviour
{
	/// <summary>
	/// The camera's orthographic size at full zoom; zoomed out further, the camera may pan less far.
	/// </summary>
	public static float CameraMinimumScaleValue
	{
		get { return 568f; }
	}

	public static event Action OnDecorationSelectedEvent;
	public static event Action OnCancelEditEvent;

	private static bool _hasUnsavedEdits;
	private static ZenPondDecorationClass _currentDecoration;

	private ZenPondDecorationDataClass _dataBeforeEdit;

	private Vector3 _pressPosition;
	private Vector3 _lastPosition;
	private bool _dragging;
	private bool _movingDecoration;
	private Vector2 _dragVelocity;

	/// <summary>
	/// There is one pond at a time: listeners left by an earlier pond's screen are dropped.
	/// </summary>
	public void Initialise()
	{
		OnDecorationSelectedEvent = null;
		OnCancelEditEvent = null;
		_currentDecoration = null;
		_hasUnsavedEdits = false;
		ScreenZenPondClass.RemovedPlacedDecorationEditEvent = MarkUnsavedEdits;
	}

	/// <summary>
	/// Touches reach the pond only while the handler is active.
	/// </summary>
	public void Activate()
	{
		enabled = true;
	}

	public void Deactivate()
	{
		enabled = false;
	}

	/// <summary>
	/// One touch, as Unity gives it (mouse button 0). A press and release that moved less than the
	/// drag threshold is a tap: in the player's own pond, while nothing is edited, it selects the
	/// topmost decoration under it. A drag that starts on the decoration being edited (in the
	/// player's own pond) moves it and drops it on release; any other drag pans the camera, which
	/// keeps the drag's speed when let go.
	/// </summary>
	private void Update()
	{
		Vector3 position = Input.mousePosition;
		if( Input.GetMouseButtonDown( 0 ) )
		{
			_pressPosition = position;
			_lastPosition = position;
			_dragging = false;
			ZenPondClass.Obj.StopVelocity();
		}
		else if( Input.GetMouseButton( 0 ) )
		{
			if( !_dragging && ( position - _pressPosition ).magnitude >= EventSystem.current.pixelDragThreshold )
			{
				_dragging = true;
				_movingDecoration = ScreenZenPondClass.IsInUserPond && IsEditing && IsUnder( _currentDecoration, _pressPosition );
			}
			if( _dragging )
			{
				Vector3 delta = Camera.main.ScreenToWorldPoint( position ) - Camera.main.ScreenToWorldPoint( _lastPosition );
				_lastPosition = position;
				_dragVelocity = new Vector2( delta.x, delta.y ) / Time.deltaTime;
				if( _movingDecoration )
				{
					_currentDecoration.x += delta.x;
					_currentDecoration.y += delta.y;
				}
				else
				{
					ZenPondClass.Obj.MoveCamera( delta );
				}
			}
		}
		else if( Input.GetMouseButtonUp( 0 ) )
		{
			if( _dragging && _movingDecoration )
			{
				_currentDecoration.TriggerDropEffect();
			}
			else if( _dragging )
			{
				ZenPondClass.Obj.SetVelocity( _dragVelocity );
			}
			else if( ScreenZenPondClass.IsInUserPond && !IsEditing )
			{
				ZenPondDecorationClass topmost = null;
				foreach( ZenPondDecorationClass decoration in GetComponentsInChildren<ZenPondDecorationClass>() )
				{
					if( IsUnder( decoration, position ) && ( topmost == null || decoration.HighestZ < topmost.HighestZ ) )
						topmost = decoration;
				}
				if( topmost != null )
					SelectDecorationAndActivateEditMode( topmost, transform.position );
			}
		}
	}

	/// <summary>
	/// Whether the screen point is within the decoration's radius.
	/// </summary>
	private static bool IsUnder( ZenPondDecorationClass inDecoration, Vector3 inScreenPosition )
	{
		Vector3 offset = Camera.main.ScreenToWorldPoint( inScreenPosition ) - inDecoration.transform.position;
		return new Vector2( offset.x, offset.y ).magnitude <= inDecoration.Radius;
	}

	public void SelectDecorationAndActivateEditMode( ZenPondDecorationClass inDecoration, Vector3 inPondPosition )
	{
		MarkUnsavedEditsIfPlaced();

		_currentDecoration = inDecoration;
		_dataBeforeEdit = new ZenPondDecorationDataClass( inDecoration.Data );
		inDecoration.TriggerPickUpEffect();

		if( OnDecorationSelectedEvent != null )
			OnDecorationSelectedEvent();
	}

	public void StopEditing()
	{
		MarkUnsavedEditsIfPlaced();
		EndEdit();
	}

	/// <summary>
	/// Puts the decoration back where it was when it was selected.
	/// </summary>
	public void StopEditAndDiscardChanges()
	{
		_currentDecoration.x = _dataBeforeEdit.x;
		_currentDecoration.y = _dataBeforeEdit.y;
		_currentDecoration.SetZByIndex = _dataBeforeEdit.z;
		_currentDecoration.scaleXY = _dataBeforeEdit.scale;
		_currentDecoration.rotationDegrees = _dataBeforeEdit.rotationInDegrees;
		EndEdit();
	}

	private void EndEdit()
	{
		_currentDecoration = null;
		_dataBeforeEdit = null;

		if( OnCancelEditEvent != null )
			OnCancelEditEvent();
	}

	private void MarkUnsavedEditsIfPlaced()
	{
		if( _currentDecoration != null && GameClass.Obj.GameData.ZenPondDecorationPlacements.Contains( _currentDecoration.Data ) )
			MarkUnsavedEdits();
	}

	private static void MarkUnsavedEdits()
	{
		_hasUnsavedEdits = true;
	}

	/// <summary>
	/// After inDelay seconds, sends the player's placements to the server if they changed since
	/// the last answered save.
	/// </summary>
	public static void TrySaveDecorationEditsToServer( int inDelay )
	{
		if( _hasUnsavedEdits )
			CoroutineUtility.StartCoroutineImmediate( SaveAfterDelay( inDelay ) );
	}

	private static IEnumerator SaveAfterDelay( int inDelay )
	{
		yield return new WaitForSeconds( inDelay );

		JSONArray placements = new JSONArray();
		foreach( ZenPondDecorationDataClass data in GameClass.Obj.GameData.ZenPondDecorationPlacements )
		{
			JSONClass node = new JSONClass();
			node["tid"].AsInt = data.tid;
			node["x"].AsFloat = data.x;
			node["y"].AsFloat = data.y;
			node["z"].AsInt = data.z;
			node["scale"].AsFloat = data.scale;
			node["rotation"].AsFloat = data.rotationInDegrees;
			placements.Add( node );
		}

		GameServerClass.Obj.SaveZenPondDecorations( placements, delegate( JSONNode inAnswer ) { _hasUnsavedEdits = false; } );
	}

	public ZenPondDecorationClass CurrentDecoration
	{
		get { return _currentDecoration; }
	}

	public static bool IsEditing
	{
		get { return _currentDecoration != null; }
	}
}
