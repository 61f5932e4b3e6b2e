using System;
using System.Collections;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// The pond's edit mode: the decoration being placed or edited, its events, ending or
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
