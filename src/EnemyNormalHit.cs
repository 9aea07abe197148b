/*
 * Component with empty Start and Update, so it adds no behavior.
 */
using UnityEngine;

public class EnemyNormalHit:MonoBehaviour
{
    private void Start()
    {
        
    }

    private void Update()
    {
        
    }
}
