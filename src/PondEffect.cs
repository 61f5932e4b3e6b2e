/*
 * Loads a named particle-effect prefab from the pond-effect asset bundle, instantiates it and
 * attaches it to the main camera. TryMakePondEffect looks up "PondEffect_" plus the given name and
 * returns null when the bundle lacks that asset. Init then parents the effect under the camera,
 * and SetParticleEffectOnOff shows or hides it by activating its whole GameObject.
 */
using UnityEngine;
using AssetBundles;

public class PondEffect : MonoBehaviour 
{


    //--------------------------------------------------
    // Members
    //--------------------------------------------------
    public const string POND_EFFECT_AB_NAME = "zk2_server_pond_effect_prefabs";
    private const string PREFAB_PREFIX = "PondEffect_";



    //--------------------------------------------------
    #region Init
    //--------------------------------------------------
    public static PondEffect TryMakePondEffect(string inPondEffectName)
    {
        PondEffect pondEffect = null;
        string prefabName = PREFAB_PREFIX + inPondEffectName;
        if (AssetBundleManager.DoesAssetBundleContainAsset(POND_EFFECT_AB_NAME, prefabName))
        {
            GameObject prefab = AssetBundleManager.LoadAsset<GameObject>(POND_EFFECT_AB_NAME, prefabName, false);
            
            // If the prefab's root has no PondEffect component, the instance is still created but
            // null is returned.
            pondEffect = Instantiate<GameObject>(prefab).GetComponent<PondEffect>();
        }

        return pondEffect;
    }

    public void Init()
    {
        transform.SetParent(Camera.main.transform);
        // Centred on the camera and 400 units along its local z axis, so it moves with the camera.
        transform.localPosition = new Vector3(0, 0, 400);
    }
    #endregion



    //--------------------------------------------------
    #region Update
    //--------------------------------------------------
    public void SetParticleEffectOnOff(bool inTurnOn)
    {
        gameObject.SetActive(inTurnOn);
    }
    #endregion
}
