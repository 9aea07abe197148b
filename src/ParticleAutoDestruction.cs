/*
 * Destroys its own object through CreatObjManager.DestroyEff once every child ParticleSystem found
 * at Start reports stopped. With no particle systems, the first Update destroys it.
 */
using UnityEngine;

public class ParticleAutoDestruction : MonoBehaviour
{
    ParticleSystem[] particleSystems;
    void Start() {
        particleSystems = GetComponentsInChildren<ParticleSystem>();
    }

    void Update() {
   
        bool allStopped = true;
        foreach(var particle in particleSystems)
        {
            if (!particle.isStopped)
            {
                allStopped = false;
            }
         
        }
        if (allStopped)
        {
            Singleton<CreatObjManager>.Instance.DestroyEff(this.transform);
        }
    }

}
