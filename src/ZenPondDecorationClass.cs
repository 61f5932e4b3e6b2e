/*
 * Pond decoration that mirrors its saved data record into the transform and drives a short
 * placement animation with pooled particles and sound. Initialise must run first: it stores the
 * data record, and the overridden x, y, scale and rotation setters, ResetAnimation and Radius all
 * read or write it. Particle pools, the bounce/drop/rotate curves and the pond colour stack are
 * static, so every decoration instance shares them. Enabling and disabling a decoration that has a
 * PondColourChanger pushes and pops its colours on a shared stack, so the pond shows the most
 * recently enabled changer's colours.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Keeps the transform and the data record in step by writing through the data first and then
/// applying it to the base position, scale and rotation.
/// </summary>
public class ZenPondDecorationClass : EasyMonoBehaviour {
    /// <summary>
    /// Scale multiplier over 1.2 curve-seconds that overshoots to 1.05, dips to 0.975 and settles
    /// at 1; used for layers above 2.
    /// </summary>
    private static AnimationCurve _bounceForm = new AnimationCurve(new Keyframe[]
        {
            new Keyframe(0.0f, 1.0f, 0.0f, 0.0f),
            new Keyframe(0.3f, 1.05f, 0.0f, 0.0f),
            new Keyframe(0.6f, 0.975f, 0.0f, 0.0f),
            new Keyframe(0.9f, 1.025f, 0.0f, 0.0f),
            new Keyframe(1.2f, 1f, 0.0f, 0.0f)
        });

    /// <summary>
    /// Short scale pop to 1.05 that eases back to 1; used with the 0.2 second duration for layers 2
    /// and below.
    /// </summary>
    private static AnimationCurve _dropForm = new AnimationCurve(new Keyframe[]
        {
            new Keyframe(0.0f, 1.0f, 0.0f, 0.0f),
            new Keyframe(0.1f, 1.05f, 0.0f, 0.0f),
            new Keyframe(1.0f, 1f, 0.0f, 0.0f)
        });

    /// <summary>
    /// Rotation offset in degrees added to the stored rotation. Keys 1 and 2 are overwritten with
    /// random values on each drop, and the change affects every instance because the curve is
    /// static.
    /// </summary>
    private static AnimationCurve _rotateForm = new AnimationCurve(new Keyframe[]
        {
            new Keyframe(0.0f, 0f, 0f, 0f),
            new Keyframe(0.15f, -1f, 0f, 0f),
            new Keyframe(0.45f, 1f, 0f, 0f),
            new Keyframe(1.1f, 0f, 0f, 0f)
        });

    // ============= PARTICLES ==============
    [SerializeField] private GameObject _rippleParticlePrefab;
    [SerializeField] private GameObject _smokeParticlePrefab;
    /// <summary>
    /// Created lazily on the first drop and parented to the pond, so particles outlive the
    /// decoration that spawned them.
    /// </summary>
    private static PrefabPool<ParticleSystem> _rippleParticleList;
    private static PrefabPool<ParticleSystem> _smokeParticleList;


    //-------------- Z Space Constant --------------
    private const float Z_SPACING = 0.001f;


    //-------------- Inspector --------------
    [SerializeField] private SpriteRenderer _baseRenderer;
    [SerializeField] private SpriteRenderer _secondRenderer;
    [SerializeField] private SpriteRenderer _thirdRenderer;


    //-------------- Variables --------------
    private int _layerIndex = 2;
    private ZenPondDecorationDataClass _data;
    /// <summary>
    /// Half of the base sprite's larger side, in world units at scale 1, before the data scale is
    /// applied.
    /// </summary>
    private float _spriteRadius;
    private Coroutine _scaleCoroutine;

    private PondEffect _pondEffect;
    private PondColourChanger _pondColourChanger;
    /// <summary>
    /// Stack of enabled colour changers. The last entry's colours are the ones applied to the pond.
    /// </summary>
    private static System.Collections.Generic.List<PondColourChanger> _pondColourChangers;
    /// <summary>
    /// Pond colours captured once, by the first decoration that has a changer, and restored when
    /// the stack empties.
    /// </summary>
    private static Color[] _originalPondColours;


    //-------------- Unity Lifecycle --------------
    private void Awake()
    {
        _pondEffect = GetComponentInChildren<PondEffect>();
        if (_pondEffect != null)
        {
            _pondEffect.Init();
        }

        _pondColourChanger = GetComponentInChildren<PondColourChanger>();

        // Captured only once per run, because the array is static and later instances see it as
        // non-null.
        if(_pondColourChanger != null && _originalPondColours == null)
        {
            _originalPondColours = new Color[4];

            GameController.Obj.MyPondColourController.GetCurrentColours(_originalPondColours);
        }
    }

    private void OnEnable()
    {
        TryShowOrHidePondEffect(true);

        if (_pondColourChanger != null)
        {
            if(_pondColourChangers == null)
            {
                _pondColourChangers = new System.Collections.Generic.List<PondColourChanger>();
            }

            // Pushing onto the end makes this changer the active one until it is disabled or
            // another is enabled.
            _pondColourChangers.Add(_pondColourChanger);

            GameController.Obj.MyPondColourController.ColourSet(_pondColourChanger.PondColours, false);
        }
    }

    private void OnDisable()
    {
        ResetAnimation();
        TryShowOrHidePondEffect(false);

        if (_pondColourChanger != null)
        {
            // Removes this changer wherever it sits. The pond then falls back to the newest
            // remaining changer, or to the captured originals when none remain.
            _pondColourChangers.Remove(_pondColourChanger);

            int count = _pondColourChangers.Count;
            GameController.Obj.MyPondColourController.ColourSet(count > 0 ? _pondColourChangers[count - 1].PondColours : _originalPondColours, false);
        }
    }

    private void TryShowOrHidePondEffect(bool inShow)
    {
        if (_pondEffect != null)
        {
            _pondEffect.SetParticleEffectOnOff(inShow);
        }
    }

    /// <summary>
    /// Half-transparent white tint with particles off, marking the decoration as a preview;
    /// ReactivateAfterPreview restores full white and particles.
    /// </summary>
    public void DeactivateForPreview()
    {
        Color c = Color.white;
        c.a = 0.5f;

        if(_baseRenderer != null)
            _baseRenderer.color = c;

        if(_secondRenderer != null)
            _secondRenderer.color = c;

        if(_thirdRenderer != null)
            _thirdRenderer.color = c;

        if (_pondEffect != null)
        {
            _pondEffect.SetParticleEffectOnOff(false);
        }
    }

    public void ReactivateAfterPreview()
    {
        Color c = Color.white;

        if (_baseRenderer != null)
            _baseRenderer.color = c;

        if (_secondRenderer != null)
            _secondRenderer.color = c;

        if (_thirdRenderer != null)
            _thirdRenderer.color = c;

        if (_pondEffect != null)
        {
            _pondEffect.SetParticleEffectOnOff(true);
        }
    }

    public void Initialise(ZenPondDecorationDataClass inData, int inLayerIndex, Sprite[] inSpriteArray,
        Transform inSecondLayer, Transform inThirdLayer)
    {
        // Must be assigned before the x/y/scale/rotation assignments below, because those
        // overridden setters write into _data.
        _data = inData;
        _layerIndex = inLayerIndex;

        x = inData.x;
        y = inData.y;
        // Depth index becomes a small negative z, e.g. index 5 gives -0.005, so each higher index
        // sits 0.001 further along negative z.
        z = inData.z * -Z_SPACING;

        scaleXY = inData.scale;
        rotationDegrees = inData.rotationInDegrees;

        _baseRenderer.sprite = inSpriteArray[0];
        if (_secondRenderer != null)
        {
            _secondRenderer.sprite = inSpriteArray[1];
        }

        if (_thirdRenderer != null)
        {
            _thirdRenderer.sprite = inSpriteArray[2];
        }


        //  Work Out Radius
        float divider = 100.0f / (128 * DeviceDetailsClass.Obj.ContentScaleFactor);
        _spriteRadius = Mathf.Max(inSpriteArray[0].rect.width, inSpriteArray[0].rect.height) * 0.5f * divider;


        //  Set Visibility
        if (_secondRenderer != null)
            _secondRenderer.gameObject.SetActive(inSpriteArray[1] != null);
        // A missing sprite hides its layer, which NumberOfLayers and HighestZ then skip.
        if (_thirdRenderer != null)
            _thirdRenderer.gameObject.SetActive(inSpriteArray[2] != null);


        //  Set Layer Depths
        Vector3 localPos = Vector3.zero;
        if (_secondRenderer != null && inSpriteArray[1] != null && inSecondLayer != null)
        {
            localPos = _secondRenderer.transform.localPosition;
            // Places the child at the given layer's world depth by making its local z the offset
            // from the parent's z.
            localPos.z = inSecondLayer.transform.position.z - transform.parent.position.z;
            _secondRenderer.transform.localPosition = localPos;
        }

        if (_thirdRenderer != null && inSpriteArray[2] != null && inThirdLayer != null)
        {
            localPos = _thirdRenderer.transform.localPosition;
            // The third layer's offset is taken from the parent's z, as the second layer's is.
            localPos.z = inThirdLayer.transform.position.z - transform.parent.position.z;
            _thirdRenderer.transform.localPosition = localPos;
        }
    }

    public void TriggerPickUpEffect()
    {
        ResetAnimation();
        AudioClass.Play("Zen_SFX_Deco_PickUp");
    }

    private void ResetAnimation()
    {
        // Snaps scale and rotation back to the stored values, so an interrupted animation leaves
        // no partial bounce or tilt.
        scaleXY = _data.scale;
        rotationDegrees = _data.rotationInDegrees;

        if (_scaleCoroutine != null)
        {
            StopCoroutine(_scaleCoroutine);
        }
    }

    public void TriggerDropEffect()
    {
        // Both pools are created together, so checking the ripple pool alone is enough. The
        // predicate reports whether a system's GameObject is active.
        if (_rippleParticleList == null)
        {
            _rippleParticleList = new PrefabPool<ParticleSystem>(_rippleParticlePrefab, ZenPondClass.Obj.transform,
                delegate(ParticleSystem pSystem) { return pSystem.gameObject.activeSelf; });
            _smokeParticleList = new PrefabPool<ParticleSystem>(_smokeParticlePrefab, ZenPondClass.Obj.transform,
                delegate(ParticleSystem pSystem) { return pSystem.gameObject.activeSelf; });
        }

        ParticleSystem pSysPrefab = null;

        if (_layerIndex <= 2)
        {
            pSysPrefab = _smokeParticleList.Get();
            ParticleSystem.ShapeModule shapeModule = pSysPrefab.shape;
            ParticleSystem.MainModule mainModule = pSysPrefab.main;
            // For a radius of 100, the smoke shape radius is 110 and the system allows at most 100
            // particles.
            shapeModule.radius = Radius * 1.1f;
            mainModule.maxParticles = (int)Radius;
            AudioClass.Play("Zen_SFX_Deco_Place_Heavy");
        }
        else
        {
            pSysPrefab = _rippleParticleList.Get();
            // For a radius of 100, ripples start between 180 and 220 in size.
            float size = Radius * 2;
            ParticleSystem.MainModule mainModule = pSysPrefab.main;
            ParticleSystem.MinMaxCurve curve = mainModule.startSize;
            curve.constantMin = size * 0.9f;
            curve.constantMax = size * 1.1f;
            mainModule.startSize = curve;
            AudioClass.Play("Zen_SFX_Deco_Place_Light");
        }

        pSysPrefab.transform.position = transform.position;
        pSysPrefab.gameObject.SetActive(true);
        // The watcher deactivates the system once it finishes, which the pool predicate then reads
        // as inactive.
        CoroutineUtility.StartCoroutineImmediate(CheckWhenParticleSystemCompletes(pSysPrefab));

        Keyframe[] rotateKeys = _rotateForm.keys;
        // Random.Range(0, 2) gives 0 or 1, which becomes -1 or +1, so each key tilts 1 to 3
        // degrees in a random direction.
        rotateKeys[1].value = (Random.Range(0, 2) * 2 - 1) * UnityEngine.Random.Range(1f, 3f);
        rotateKeys[2].value = (Random.Range(0, 2) * 2 - 1) * UnityEngine.Random.Range(1f, 3f);
        _rotateForm.keys = rotateKeys;

        // Stops any running animation so that two coroutines never fight over scale and rotation.
        if (_scaleCoroutine != null)
        {
            StopCoroutine(_scaleCoroutine);
        }

        _scaleCoroutine = StartCoroutine(DecorationDropEffect());
    }

    private IEnumerator DecorationDropEffect()
    {
        float time = 0;
        float duration = 0.4f;
        AnimationCurve animCurve = _bounceForm;


        if (_layerIndex <= 2)
        {
            animCurve = _dropForm;
            duration = 0.2f;
        }

        while (time < duration)
        {
            time += Time.deltaTime;

            // Maps elapsed time onto the curve's full length. For the bounce (last key 1.2,
            // duration 0.4), time 0.2 evaluates at 0.6, giving a scale of 0.975 times the stored
            // scale.
            scaleX = _data.scale * animCurve.Evaluate(time * (1.0f / duration) * animCurve.keys[animCurve.length - 1].time);
            scaleY = _data.scale * animCurve.Evaluate(time * (1.0f / duration) * animCurve.keys[animCurve.length - 1].time);
            // Writes the transform directly rather than through rotationDegrees, so the stored
            // rotation is not changed by the wobble.
            gameObject.transform.localEulerAngles = Vector3.forward * (_data.rotationInDegrees + _rotateForm.Evaluate(time * (1.0f / duration) * _rotateForm.keys[_rotateForm.length - 1].time));

            yield return null;
        }
    }

    /// <summary>
    /// Polls once a second, so a finished system may stay active for up to a second before it is
    /// turned off.
    /// </summary>
    private IEnumerator CheckWhenParticleSystemCompletes(ParticleSystem inSystem)
    {
        while (inSystem.IsAlive())
        {
            yield return new WaitForSeconds(1.0f);
        }

        inSystem.gameObject.SetActive(false);
    }


    //-------------- Helper Getters --------------
    public int LayerIndex
    {
        get { return _layerIndex; }
    }

    public int NumberOfLayers
    {
        // Checks the third layer first, so an active third layer reports 3 even when the second is
        // hidden.
        get
        {
            if (_thirdRenderer != null && _thirdRenderer.gameObject.activeSelf)
                return 3;
            if (_secondRenderer != null && _secondRenderer.gameObject.activeSelf)
                return 2;
            return 1;
        }
    }

    public float HighestZ
    {
        // Returns the world z of the highest active layer, falling back to this object's own z.
        get
        {
            if (_thirdRenderer && _thirdRenderer.gameObject.activeSelf)
                return _thirdRenderer.transform.position.z;
            if (_secondRenderer != null && _secondRenderer.gameObject.activeSelf)
                return _secondRenderer.transform.position.z;
            return transform.position.z;
        }
    }

    public ZenPondDecorationDataClass Data
    {
        get { return _data; }
    }

    public override float x
    {
        set
        {
            _data.x = value;
            base.x = _data.x;
        }
    }

    public override float y
    {
        set
        {
            _data.y = value;
            base.y = _data.y;
        }
    }

    /// <summary>
    /// Sets the stored depth index and applies the same -0.001 spacing as Initialise.
    /// </summary>
    public int SetZByIndex
    {
        set
        {
            _data.z = value;
            z = _data.z * -Z_SPACING;
        }
    }

    public float SpriteRadiusRatio
    {
        // Scales the radius down by 100, e.g. 100 gives 1.0.
        get { return _spriteRadius * 0.01f; }
    }

    public float Radius
    {
        // Radius with the current stored scale; drop particles are sized from this.
        get { return _spriteRadius * _data.scale; }
    }

    public override float scaleXY
    {
        set
        {
            _data.scale = value;
            base.scaleXY = _data.scale;
        }
    }

    public override float rotationDegrees
    {
        set
        {
            _data.rotationInDegrees = value;
            base.rotationDegrees = _data.rotationInDegrees;
        }
    }

    public override float rotationRadians
    {
        set
        {
            _data.rotationInRadians = value;
            base.rotationRadians = _data.rotationInRadians;
        }
    }


    /// <summary>
    /// Turns off every pooled ripple and smoke system across all decorations; does nothing if no
    /// drop has happened yet.
    /// </summary>
    public static void ClearAllParticles()
    {
        if (_rippleParticleList != null)
        {
            foreach (ParticleSystem system in _rippleParticleList)
            {
                system.gameObject.SetActive(false);
            }

            foreach (ParticleSystem system in _smokeParticleList)
            {
                system.gameObject.SetActive(false);
            }
        }
    }
}
