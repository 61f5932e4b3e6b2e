/*
 * Keeps a field of twinkling stars around the dragon by rewriting a particle system's particles
 * each frame. Initialise takes the particle system and screen size and sets the recycle distance,
 * and ShowStars turns emission on and lets FrameUpdate run. The first shown frame allocates the
 * particle and twinkle arrays and places the live stars; later frames read the particles back,
 * respawn any star that drifted too far from the dragon, and step each star's fade or twinkle.
 * RuntimeReset stops emission, clears the particles and makes the next shown frame set up again.
 */
using UnityEngine;
using AssetBundles;

public class StarsManagerClass
{
    private ParticleSystem _starsParticleSystem;

    private ParticleSystem.Particle[] _particleArray;
    private Color _tempColor = new Color(1, 1, 1, 1);
    /// <summary>
    /// Per-particle timer at the same index as _particleArray: 0 is steady and opaque, 1 starts a
    /// fade in from transparent, 2 starts a twinkle that dims to transparent and back.
    /// </summary>
    private float[] _twinkleState;

    private const float STAR_MAX_SIZE = 5;
    private const float SCALE_MIN = 0.5f;
    private const float SCALE_MAX = 0.9f;
    private const float ALPHA_MIN = 0.7f;
    private const float ALPHA_MAX = 0.9f;
    /// <summary>
    /// Stars sit at z in [590, 591]; FrameUpdate subtracts this to get back the random sample in
    /// [0, 1].
    /// </summary>
    private const float STAR_Z_OFFSET = 590;  
    private const float NO_SPAWN_ZONE_THRESHOLD = 0.8f;

    private float _maxDistanceFromDragonX;
    private float _maxDistanceFromDragonY;
    private float _screenWidth;
    private float _screenHeight;
    private float _sightDistanceX;
    private float _sightDistanceY;
    private bool _initialisedStarPositionsOnFirstFrame;
    private bool _showStars;

    public void Initialise(GameObject inStarsHolder,
        float inScreenWidth,
        float inScreenHeight)
    {
        _starsParticleSystem = inStarsHolder.GetComponent<ParticleSystem>();
        _screenWidth = inScreenWidth;
        _screenHeight = inScreenHeight;
        ParticleSystemRenderer renderer = _starsParticleSystem.GetComponent<ParticleSystemRenderer>();
        renderer.material.mainTexture = AssetBundleManager
            .LoadAsset<Texture>("zkassets", "BubbleParticle");
        // A star within a full screen size of the dragon on both axes is in sight.
        _sightDistanceX = _screenWidth;
        _sightDistanceY = _screenHeight;

        _maxDistanceFromDragonX = _screenWidth*NO_SPAWN_ZONE_THRESHOLD;
        _maxDistanceFromDragonY = _screenHeight*NO_SPAWN_ZONE_THRESHOLD;
    }
    
    /// <summary>
    /// Clearing _initialisedStarPositionsOnFirstFrame makes the next shown frame reallocate and
    /// reseed the arrays.
    /// </summary>
    public void RuntimeReset()
    {
        ParticleSystem.EmissionModule em = _starsParticleSystem.emission;
        em.enabled = false;
        _starsParticleSystem.Clear(true);
        _initialisedStarPositionsOnFirstFrame = false;
        _showStars = false;
    }

    public void ShowStars()
    {
        if(!_starsParticleSystem.emission.enabled)
        {
            ParticleSystem.EmissionModule em = _starsParticleSystem.emission;
            em.enabled = true;
        }
        _showStars = true;
    }

    /// <summary>
    /// Size, depth, alpha and twinkle speed all come from one sample, so they vary together: sample
    /// 0.5 gives z 590.5 and size 5 × Lerp(0.5, 0.9, 0.5) = 3.5.
    /// </summary>
    private void ResetStar(int inStarIndex, bool isNewStar, float inDragonPosX, float inDragonPosY)
    {
        float sample = Random.value;
        // Offsets in [-0.8, 0.8] scaled by the screen size land inside the recycle bounds, so a
        // fresh star is not respawned on the next frame unless the dragon moves.
        float offsetX = Random.Range(-NO_SPAWN_ZONE_THRESHOLD, NO_SPAWN_ZONE_THRESHOLD);
        float offsetY = Random.Range(-NO_SPAWN_ZONE_THRESHOLD, NO_SPAWN_ZONE_THRESHOLD);
        _particleArray[inStarIndex].position = (new Vector3(offsetX * _screenWidth + inDragonPosX,
                        offsetY * _screenHeight + inDragonPosY,
                        sample + STAR_Z_OFFSET));

        _particleArray[inStarIndex].startSize = STAR_MAX_SIZE * Mathf.Lerp(SCALE_MIN, SCALE_MAX, sample);

        _particleArray[inStarIndex].startColor = (Color32)new Color(255, 255, 255, Mathf.Lerp(ALPHA_MIN, ALPHA_MAX, sample));
        // A new star starts opaque and steady; a recycled one starts transparent with state 1 so
        // it fades in where it appears.
        if(isNewStar)
        {
            _twinkleState[inStarIndex] = 0;
            _tempColor.a = 1;
        }
        else
        {
            _twinkleState[inStarIndex] = 1;
            _tempColor.a = 0;
        }
        _particleArray[inStarIndex].startColor = (Color32)_tempColor;
    }

    public void FrameUpdate(float inDragonPositionX, float inDragonPositionY, float inElapsedSeconds)
    {
        if(_showStars)
        {
            if(!_initialisedStarPositionsOnFirstFrame)
            {
                _initialisedStarPositionsOnFirstFrame = true;
                _particleArray = new ParticleSystem.Particle[_starsParticleSystem.main.maxParticles];
                _twinkleState = new float[_starsParticleSystem.main.maxParticles];
                // GetParticles returns the number of live particles, so only those are seeded
                // opaque here.
                int numParticles = _starsParticleSystem.GetParticles(_particleArray);
                for(int i = 0; i < numParticles; ++i)
                {
                    ResetStar(i, true, inDragonPositionX, inDragonPositionY);
                }
                _starsParticleSystem.SetParticles(_particleArray, _particleArray.Length);

                // A second pass marks every slot as recycled, so particles born later fade in. It
                // runs after SetParticles, and the next frame reads the live particles back, so
                // for those only the twinkle states carry over.
                for(int i = 0; i < _starsParticleSystem.main.maxParticles; i++) //fade in new birthed particles
                {
                    ResetStar(i, false, inDragonPositionX, inDragonPositionY);
                }
            }
            else
            {
                // Read back each frame, so the particles emitted since the last one are kept.
                _starsParticleSystem.GetParticles(_particleArray);
                Vector3 pos;
                float distanceToDragonX;
                float distanceToDragonY;
                float z;
                float resultingAlpha;
                for(int i = 0; i < _starsParticleSystem.main.maxParticles; i++) //loop over ALL particles
                {
                    pos = _particleArray[i].position;
                    distanceToDragonX = Mathf.Abs(pos.x-inDragonPositionX);
                    distanceToDragonY = Mathf.Abs(pos.y-inDragonPositionY);
                    // A star more than 0.8 of a screen from the dragon on either axis is respawned
                    // near it, starting transparent.
                    if(distanceToDragonX > _maxDistanceFromDragonX || distanceToDragonY > _maxDistanceFromDragonY) //if particle is outside sight
                    {
                        ResetStar(i, false, inDragonPositionX, inDragonPositionY);
                    }
                    else if(distanceToDragonX <= _sightDistanceX  
                        && distanceToDragonY <= _sightDistanceY)  //if particle is in sight
                    {
                        z = _particleArray[i].position.z - STAR_Z_OFFSET;
                        if(_twinkleState[i] > 0)
                        {
                            // The timer falls at (0.5 + z) × 0.5 per second, 0.25 for z = 0 and
                            // 0.75 for z = 1; a z = 0.5 star takes 2 s to fade in from 1 and 4 s
                            // to twinkle from 2.
                            _twinkleState[i] -= inElapsedSeconds*(0.5f+z)*0.5f;
                            if(_twinkleState[i] < 0)
                            {
                                _twinkleState[i] = 0;
                                resultingAlpha = 1;
                            }
                            else
                            {
                                // Alpha is |state - 1|: state 2 gives 1, state 1 gives 0 and state
                                // 0 gives 1 again, so a twinkle dips and returns while a fade in
                                // only rises.
                                resultingAlpha = Mathf.Abs(_twinkleState[i]-1);
                            }
                            
                            _tempColor.a = resultingAlpha;
                            _particleArray[i].startColor = (Color32)_tempColor;
                        }
                        else if(Random.value > 0.95f+(z*0.05f))
                        {
                            _twinkleState[i] = 2;
                        }
                    }
                    else if(_twinkleState[i] > 0)
                    {
                        _twinkleState[i] = 0;
                        _tempColor.a = 1;
                        _particleArray[i].startColor = (Color32)_tempColor;
                    }
                }

                _starsParticleSystem.SetParticles(_particleArray, _particleArray.Length);
            }
        }
    }
}
