using UnityEngine;

/// <summary>
/// Hands this effect back to CreatObjManager once every particle system under it has stopped.
/// </summary>
public class ParticleAutoDestruction : MonoBehaviour
{
    ParticleSystem[] particleSystems;
    void Start() {
        particleSystems = GetComponentsInChildren<ParticleSystem>();
    }

    void Update() {
   
        // With no particle systems under the object, this stays true and the effect is removed on
        // the first Update.
        bool isdes = true;
        foreach(var state in particleSystems)
        {
            if (!state.isStopped)
            {
                isdes = false;
            }
         
        }
        if (isdes)
        {
            Singleton<CreatObjManager>.Instance.DestroyEff(this.transform);
        }
    }

}
