using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Makes enemies and effects from their prefabs. An effect handed back with DestroyEff is deactivated and
/// reused by the next CreatEff of the same path.
/// </summary>
public class CreatObjManager : Singleton<CreatObjManager>
{
    private Dictionary<string, List<Transform>> m_EffPool = new Dictionary<string, List<Transform>>();
    private List<EnemyRoleN> m_Enemys = new List<EnemyRoleN>();

    /// <summary>
    /// A new enemy from the prefab Prefabs/Enemy/name.
    /// </summary>
    public EnemyRoleN CreatEnemy(string name)
    {
        EnemyRoleN enemy = Object.Instantiate(Resources.Load<EnemyRoleN>("Prefabs/Enemy/" + name));
        m_Enemys.Add(enemy);
        return enemy;
    }

    /// <summary>
    /// An active copy of the prefab at path, reusing an inactive one made before.
    /// </summary>
    public Transform CreatEff(string path)
    {
        List<Transform> pool;
        if (!m_EffPool.TryGetValue(path, out pool))
        {
            pool = new List<Transform>();
            m_EffPool.Add(path, pool);
        }
        // Effects destroyed with their scene are dropped.
        pool.RemoveAll(eff => eff == null);
        Transform free = pool.Find(eff => !eff.gameObject.activeSelf);
        if (free == null)
        {
            free = Object.Instantiate(Resources.Load<GameObject>(path)).transform;
            pool.Add(free);
        }
        free.gameObject.SetActive(true);
        return free;
    }

    public void DestroyEff(Transform eff)
    {
        eff.gameObject.SetActive(false);
    }

    public void DestroyAllEnemy()
    {
        for (int i = 0; i < m_Enemys.Count; i++)
        {
            Object.Destroy(m_Enemys[i].gameObject);
        }
        m_Enemys.Clear();
    }
}
