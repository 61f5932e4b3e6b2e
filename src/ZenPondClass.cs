/*
 * Runs the pond scene: Initialise makes this instance the static singleton, builds the bubble
 * manager, sets the smallest pond size and centres the camera, and must come before
 * CurrentWorldRadius or Obj is read. Each FrameUpdate notifies OnFrameUpdateEvent subscribers,
 * updates the fish, applies fling inertia to the camera through MoveCamera and feeds the camera's
 * movement to the bubbles. Fish and decorations are created by coroutines spread over frames. A
 * static map keeps one decoration per unique group; placing a new one only deactivates the holder
 * for preview, and confirming, cancelling or removing then settles the map.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class ZenPondClass : MonoBehaviour
{
    public static ZenPondDecorationPopulationCompleteEvent DecorationPopulationCompleteHandler;

    [SerializeField]
    private GameObject _fishHolder;
    [SerializeField]
    private ParticleSystem _bubbleParticles;
    [SerializeField]
    private PondBoundaryClass _pondBoundary;
    [SerializeField]
    private WaterCausticClass _causticSprite;
    [SerializeField]
    private WaterCausticClass _colourGradient;

    public static OnFrameUpdateEventHandler OnFrameUpdateEvent;

    /// <summary>
    /// Pond radius per size index, in 600-unit steps from 640; PondSizeIndex picks one.
    /// </summary>
    public static int[] WORLD_RADII = new int[] { 640, 1240, 1840, 2440, 3040, 3640, 4240, 4840 }; //unity units
    /// <summary>
    /// Starts as 640², matching index 0; the PondSizeIndex setter keeps it in step with the radius.
    /// </summary>
    public static int CurrentWorldRadiusSquared = 409600;

    private static ZenPondClass _obj;

    private const float FRICTION = 1400;
    
    private bool _hasInit = false;
    private ZenPondDecorationManagerClass _zenPondDecorationManager;
    private ZenPondTouchHandlerClass _touchHandler;
    private BubblesManagerClass _bubblesManager;
    private List<ZenPondFishClass> _fishList = new List<ZenPondFishClass>();
    private Vector2 _velocity;
    private Vector2 _deceleration;
    /// <summary>
    /// -1 means unset, so the first assignment of 0 in Initialise still passes the change check and
    /// resets the boundary; the getter reports 0 meanwhile.
    /// </summary>
    private int _pondSizeIndex = -1;
    private Tween _pondExpandingTween;
    private float _currentOrthographicSize;
    private float _defaultOrthographicSize;
    private float _cameraScaleMinPercentage = 0.8f;
    /// <summary>
    /// Compared with the camera's orthographic size in MoveCamera to shrink the allowed radius when
    /// zoomed out; nothing here changes it.
    /// </summary>
    private float _cameraScaleValue = ZenPondTouchHandlerClass.CameraMinimumScaleValue;
    /// <summary>
    /// Camera position from the last FrameUpdate, used for the bubbles' velocity and restored when
    /// the pond is shown in Add mode.
    /// </summary>
    private Vector3 _previousCameraPosition = Vector3.zero;
    /// <summary>
    /// Static, so it outlives any one instance; PopulateDecorationsWithDelay rebuilds it and the
    /// placement methods update it.
    /// </summary>
    private static readonly Dictionary<string, ZenPondDecorationClass> _uniqueInGroupDecorations = new Dictionary<string, ZenPondDecorationClass>();
    public delegate void OnFrameUpdateEventHandler(float inDeltaTime);
    public delegate void ZenPondDecorationPopulationCompleteEvent();

    public static int CurrentWorldRadius
    {
        get
        {
            return WORLD_RADII[_obj.PondSizeIndex];
        }
    }

    public void Initialise()
    {
        // A second call keeps the existing managers and camera state.
        if(!_hasInit)
        {
            _obj = this;
            _hasInit = true;
            _zenPondDecorationManager = GetComponent<ZenPondDecorationManagerClass>();
            _bubblesManager = new BubblesManagerClass();
            _bubblesManager.Initialise(_bubbleParticles, false);
            _pondBoundary.Initialise();
            PondSizeIndex = 0;

            Vector3 cameraPos = Camera.main.transform.position;
            cameraPos.x = 0;
            cameraPos.y = 0;
            Camera.main.transform.position = cameraPos;
            _previousCameraPosition = cameraPos;
            // The zoom at setup becomes the default that SetActive restores when the pond is
            // removed.
            _defaultOrthographicSize = Camera.main.orthographicSize;
            _currentOrthographicSize = _defaultOrthographicSize;

            _touchHandler = GetComponent<ZenPondTouchHandlerClass>();
            _touchHandler.Initialise();
        }
    }

    /// <summary>
    /// Zeroing x and y makes the next Add put the camera back at the pond centre, keeping its z.
    /// </summary>
    public void ResetPond()
    {
        _previousCameraPosition.x = 0;
        _previousCameraPosition.y = 0;
    }  
    
    public void RefreshPondFishes(List<GeneticsClass> inFishData)
    {
        StartCoroutine(PopulateFishesWithDelay(inFishData));
    }

    /// <summary>
    /// Fish objects are reused by index, one set up per frame. The list grows in order, so Count ==
    /// i means slot i has no fish yet. Example: with 5 fish and 3 entries, slots 0–2 are reused
    /// over three frames, then slots 4 and 3 are destroyed; with 7 entries, 5 are reused and 2
    /// made.
    /// </summary>
    private IEnumerator PopulateFishesWithDelay(List<GeneticsClass> inFishData)
    {
        int currentFishListCount = inFishData.Count;
        for (int i = 0; i < currentFishListCount; ++i)
        {
            ZenPondFishClass fish = null;
            if (_fishList.Count == i)
            {
                fish = PrefabInstantiator.Obj.MakeKoi().AddComponent<ZenPondFishClass>();
                fish.transform.SetParent(_fishHolder.transform);
                _fishList.Add(fish); 
            }
            else
            {
                fish = _fishList[i];
            }

            fish.Initialise(inFishData[i], 0, 0, 0);
            fish.z = i*0.3f; //sorting z offset
            yield return null; //to avoid less fish swim overlapping main fish
        }

        if(_fishList.Count > currentFishListCount)
        {
            // Removing from the end keeps RemoveAt from shifting the indices still to visit.
            for(int i = _fishList.Count-1; i >= currentFishListCount; --i)
            {
                _fishList[i].DestroySelf();
                _fishList.RemoveAt(i);
            }
        }
    }

    public static event Action<bool> OnZenPondAddedOrRemoved;
    /// <summary>
    /// Activating turns multi-touch on; only Add mode restores the saved zoom and position and
    /// raises the event with true. Removing saves the zoom, resets it to the default and raises it
    /// with false; every deactivation turns multi-touch off, clears decoration particles and hides
    /// each fish.
    /// </summary>
    public void SetActive(bool inActive, ScreenPanelBaseClass.Mode inMode)
    {
        gameObject.SetActive(inActive);
        if(inActive)
        {
            Input.multiTouchEnabled = true;
            
            if(inMode == ScreenPanelBaseClass.Mode.Add)
            {
                Camera.main.orthographicSize = _currentOrthographicSize;
                Camera.main.transform.position = _previousCameraPosition;
                if (OnZenPondAddedOrRemoved != null)
                    OnZenPondAddedOrRemoved.Invoke(true);
            }
        }
        else
        {
            if (inMode == ScreenPanelBaseClass.Mode.Remove)
            {
                _currentOrthographicSize = Camera.main.orthographicSize;
                Camera.main.orthographicSize = _defaultOrthographicSize;
                if (OnZenPondAddedOrRemoved != null)
                    OnZenPondAddedOrRemoved.Invoke(false);
            }
            Input.multiTouchEnabled = false;
            ZenPondDecorationClass.ClearAllParticles();
            for (var i = _fishList.Count - 1; i >= 0; --i)
            {
                _fishList[i].SetInvisible();
            }
        }
    }

    public void SetTouchHandlerActiveTo(bool inActive)
    {
        if (_touchHandler != null)
        {
            if (inActive)
                _touchHandler.Activate();
            else
                _touchHandler.Deactivate();
        }
    }

	public void FrameUpdate(float inElapsedSeconds, int inTicks)
	{
        // Does nothing while the object or component is inactive.
        if (isActiveAndEnabled)
        {
            if (OnFrameUpdateEvent != null)
                OnFrameUpdateEvent(inElapsedSeconds);

            for (var i = _fishList.Count-1; i >= 0; --i)
            {
                _fishList[i].RemoteFrameUpdate(inElapsedSeconds, inTicks);
            }

            // The camera moves by velocity × time. From 50 up, speed drops by FRICTION per second
            // along the direction set in SetVelocity; below 50 it loses 10% a frame and stops
            // under 10. Example: 800 reaches 50 after about 0.54 s, then about 16 frames take it
            // under 10.
            if (_velocity != Vector2.zero)
            {
                Vector3 movement = Vector3.zero;
                movement.x += _velocity.x * inElapsedSeconds;
                movement.y += _velocity.y * inElapsedSeconds;

                MoveCamera(movement);

                if (_velocity.magnitude < 50)
                {
                    _velocity *= 0.9f;

                    if (_velocity.magnitude < 10)
                    {
                        StopVelocity();
                    }
                }
                else
                {
                    _velocity -= _deceleration * inElapsedSeconds;
                }
            }
            Vector3 cameraPos = Camera.main.transform.position;
            // The bubbles get the camera's displacement since the last frame, not divided by the
            // elapsed time.
            float velocityX = cameraPos.x - _previousCameraPosition.x;
            float velocityY = cameraPos.y - _previousCameraPosition.y;
            _bubblesManager.FrameUpdate(cameraPos.x, cameraPos.y, velocityX, velocityY,0,0);
            _previousCameraPosition = cameraPos;

            _causticSprite.FrameUpdate(inElapsedSeconds, inTicks);
            _colourGradient.FrameUpdate(inElapsedSeconds, inTicks);
        }
    }

    /// <summary>
    /// Moves the camera opposite to inPosition, then clamps its x-y offset from this object to
    /// CurrentWorldRadius × (_cameraScaleValue / orthographicSize), the ratio kept in 0.8–1. At
    /// index 0 (640) with a size 25% above _cameraScaleValue the ratio is 0.8 and the radius 512;
    /// at a smaller size it stays 640.
    /// </summary>
    public void MoveCamera(Vector3 inPosition)
    {
        Camera mainCamera = Camera.main;
        inPosition.z = mainCamera.transform.position.z;
        mainCamera.transform.Translate(-inPosition.x, -inPosition.y, 0);

        // This is the pond object's position; copying the camera's z into it keeps the clamp in
        // the x-y plane.
        Vector3 originalCameraPos = transform.position;
        //no change to z-pos          

        originalCameraPos.z = mainCamera.transform.position.z;
        float currentPercentageInRange = _cameraScaleValue/mainCamera.orthographicSize;
        currentPercentageInRange = Mathf.Clamp(currentPercentageInRange, _cameraScaleMinPercentage, 1);
        float currentClampedRadius = CurrentWorldRadius * currentPercentageInRange;

        Vector3 offsetFromOriginalCameraPos = mainCamera.transform.position - originalCameraPos;
        mainCamera.transform.position = originalCameraPos + Vector3.ClampMagnitude(offsetFromOriginalCameraPos, currentClampedRadius);
    }

    public void SetVelocity(Vector2 inVelocity)
    {
        // Speed is capped at 800; deceleration is FRICTION along the starting direction, and zero
        // for a zero input since normalized gives zero.
        _velocity = inVelocity;
        _velocity = Vector2.ClampMagnitude(_velocity, 800);
        _deceleration = _velocity.normalized * FRICTION;
    }

    public void StopVelocity()
    {
        _velocity = Vector2.zero;
        _deceleration = Vector2.zero;
    }

    public ZenPondDecorationDataClass SelectedDecorationData
    {
        get
        {
            if (_touchHandler == null || _touchHandler.CurrentDecoration == null)
            {
                return null;
            }
            return _touchHandler.CurrentDecoration.Data;
        }
    }

    public int PondSizeIndex
    {
        // Reads the unset -1 as 0.
        get { return _pondSizeIndex < 0 ? 0 : _pondSizeIndex; }
        set
        {
            if (_pondSizeIndex != value)
            {
                // Out-of-range values are reported and then clamped, so 9 becomes 7 and -2 becomes
                // 0.
                if (value < 0 || value >= WORLD_RADII.Length)
                {
                    GameClass.HandleError("Out of bounds. Setting PondSizeIndex to out of range value: " + value);
                }
                _pondSizeIndex = Mathf.Clamp(value, 0, WORLD_RADII.Length - 1);

                // Reads the new index through CurrentWorldRadius, so it must follow the assignment
                // above.
                CurrentWorldRadiusSquared = CurrentWorldRadius * CurrentWorldRadius;

                _pondBoundary.RunTimeReset(PondSizeIndex, new int[] { WorldMoveLimit + 10, 1068 });
            }
        }
    }
    public void AddFishToPond(FishAnimationClass inFish)
    {
        inFish.SetNewParent(_fishHolder.transform);
    }

    public void PopulateDecorations(List<ZenPondDecorationDataClass> inDataList)
    {
        _zenPondDecorationManager.ClearAllDecorations();
        StartCoroutine(PopulateDecorationsWithDelay(inDataList));
    }

    /// <summary>
    /// Rebuilds the unique-group map while making every decoration, yielding to the end of the
    /// frame after each 10. The first decoration in a group is recorded; a later one in the same
    /// group is reported but still made. The completion handler runs once all are made.
    /// </summary>
    private IEnumerator PopulateDecorationsWithDelay(List<ZenPondDecorationDataClass> inDataList)
    {
        _uniqueInGroupDecorations.Clear();

        int currentCount = 0;
        WaitForEndOfFrame wait = new WaitForEndOfFrame();

        foreach (ZenPondDecorationDataClass data in inDataList)
        {
            ZenPondDecorationClass decoration = _zenPondDecorationManager.MakeDecoration(data, false);

            {
                string uniqueGroup = ZenPondDecorationManagerClass.GetUniqueGroup(data.tid);
                if (!string.IsNullOrEmpty(uniqueGroup))
                {
                    ZenPondDecorationClass existing;
                    if (_uniqueInGroupDecorations.TryGetValue(uniqueGroup, out existing))
                    {
                        GameClass.HandleError("ZenPond contained decorations tid " + data.tid + " and " + existing.Data.tid +
                            " which are both in the same unique group " + uniqueGroup);
                    }
                    else
                    {
                        _uniqueInGroupDecorations.Add(uniqueGroup, decoration);
                    }
                }
            }

            ++currentCount;
            if (currentCount == 10)
            {
                currentCount = 0;
                yield return wait;
            }
        }

        if (DecorationPopulationCompleteHandler != null)
        {
            DecorationPopulationCompleteHandler();
        }
    }

    /// <summary>
    /// Returns the tid of the group's holder when it holds other data (compared with !=); null when
    /// the tid has no group, the group is free or the data is the holder's own.
    /// </summary>
    public int? GetConflictingUniqueGroupDecoration(ZenPondDecorationDataClass inDecorationData)
    {
        int? conflictId = null;

        string uniqueGroup = ZenPondDecorationManagerClass.GetUniqueGroup(inDecorationData.tid);
        ZenPondDecorationClass existing;
        if (!string.IsNullOrEmpty(uniqueGroup) && _uniqueInGroupDecorations.TryGetValue(uniqueGroup, out existing))
        {
            if (existing.Data != inDecorationData)
            {
                conflictId = existing.Data.tid;
            }
        }

        return conflictId;
    }

    public bool IsExpanding()
    {
        return !(_pondExpandingTween == null);
    }

    public int WorldMoveLimit
    {
        get {
            // While a tween is set the limit follows the boundary's scale, floored: radius 1240 at
            // scaleX 0.5 gives 620.
            return IsExpanding() ? Mathf.FloorToInt(CurrentWorldRadius*_pondBoundary.scaleX) : CurrentWorldRadius;
         }
    }

    public void PlaceNewDecoration(int inTid)
    {
        // A new decoration starts at the camera's x-y, at scale 1 and no rotation.
        ZenPondDecorationDataClass data = new ZenPondDecorationDataClass(inTid);
        Vector3 pos = Camera.main.transform.position;
        data.x = pos.x;
        data.y = pos.y;
        data.scale = 1;
        data.rotationInDegrees = 0;
        PlaceNewDecoration(data);
    }

    public void PlaceAnotherCurrentDecoration()
    {
        // Copies the selected decoration's data, so a decoration must be selected.
        PlaceNewDecoration(new ZenPondDecorationDataClass(_touchHandler.CurrentDecoration.Data));
    }

    private void PlaceNewDecoration(ZenPondDecorationDataClass inData)
    {
        ZenPondDecorationClass decoration = _zenPondDecorationManager.MakeDecoration(inData, true);

        string uniqueGroup = ZenPondDecorationManagerClass.GetUniqueGroup(inData.tid);
        ZenPondDecorationClass existingUnique;
        // The holder is only deactivated for preview; the map changes in ConfirmPlacement, and
        // CancelPreviewPlacement reactivates it.
        if (!string.IsNullOrEmpty(uniqueGroup) && _uniqueInGroupDecorations.TryGetValue(uniqueGroup, out existingUnique))
        {
            existingUnique.DeactivateForPreview();
        }

        _touchHandler.SelectDecorationAndActivateEditMode(decoration, transform.position);
    }

    // Confirm placement of a new decoration
    public void ConfirmPlacement(bool inIsPlacingNewDecoration)
    {
        if (inIsPlacingNewDecoration)
        {
            ZenPondDecorationClass newDecoration = _touchHandler.CurrentDecoration;

            string uniqueGroup = ZenPondDecorationManagerClass.GetUniqueGroup(newDecoration.Data.tid);
            if (!string.IsNullOrEmpty(uniqueGroup))
            {
                ZenPondDecorationClass existingDecoration;
                // A new decoration in an occupied group replaces the holder: its saved data is
                // removed if present, it is reactivated to undo the preview, removed, and the map
                // then points to the new one.
                if (_uniqueInGroupDecorations.TryGetValue(uniqueGroup, out existingDecoration))
                {
                    if (GameClass.Obj.GameData.ZenPondDecorationPlacements.Contains(existingDecoration.Data))
                    {
                        GameClass.Obj.GameData.RemoveDecoration(existingDecoration.Data);
                    }
                    existingDecoration.ReactivateAfterPreview();
                    _zenPondDecorationManager.RemoveDecoration(existingDecoration);

                    _uniqueInGroupDecorations[uniqueGroup] = newDecoration;
                }
                else
                {
                    _uniqueInGroupDecorations.Add(uniqueGroup, newDecoration);
                }
            }
        }
        // Editing stops in every case, including for a decoration that was not new.
        _touchHandler.StopEditing();
    }

    // Remove a new decoration or stop editing
    public void CancelPreviewPlacement()
    {
        ZenPondDecorationClass currentDecoration = _touchHandler.CurrentDecoration;
        string uniqueGroup = ZenPondDecorationManagerClass.GetUniqueGroup(currentDecoration.Data.tid);
        ZenPondDecorationClass existingUnique;
        if (!string.IsNullOrEmpty(uniqueGroup) && _uniqueInGroupDecorations.TryGetValue(uniqueGroup, out existingUnique))
        {
            // Undoes the preview deactivation before the current decoration is removed.
            existingUnique.ReactivateAfterPreview();
        }
        _zenPondDecorationManager.RemoveDecoration(currentDecoration);
        _touchHandler.StopEditing();
    }

    public void StopEditingAndDiscardChanges()
    {
        _touchHandler.StopEditAndDiscardChanges();
    }

    // Remove already placed decoration from pond
    public void RemoveConfirmedPlacedDecorationFromPond()
    {
        ZenPondDecorationClass currentDecoration = _touchHandler.CurrentDecoration;
        string uniqueGroup = ZenPondDecorationManagerClass.GetUniqueGroup(currentDecoration.Data.tid);
        if (!string.IsNullOrEmpty(uniqueGroup))
        {
            // The group entry is dropped whichever decoration holds it, freeing the group for the
            // next placement.
            _uniqueInGroupDecorations.Remove(uniqueGroup);
        }
        _zenPondDecorationManager.RemoveDecoration(currentDecoration);
        _touchHandler.StopEditing();
    }

    public static ZenPondClass Obj
    {
        // Null until Initialise has run.
        get { return _obj; }
    }
}
