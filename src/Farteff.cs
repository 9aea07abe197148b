/*
 * Acts as a timed area effect: while active, each frame it switches every EnemyRoleN within radius
 * that is not in Die to FartDie. It deactivates itself three seconds after being enabled.
 */
using UnityEngine;

public class Farteff : MonoBehaviour
{
    public float radius = 1f;
    Timer m_Timer;

    private void Awake()
    {
        m_Timer = new Timer(3f);
        m_Timer.OnComplete(() => { this.gameObject.SetActive(false); });
    }

    private void OnEnable()
    {
        // Show reactivates the object, so every showing restarts the three-second lifetime.
        m_Timer.Start();
    }

    // Update is called once per frame
    public void Update()
    {
        m_Timer.Update();
        Collider[] cols = Physics.OverlapSphere(transform.position, radius);

        for (int i = 0; i < cols.Length; i++)
        {
            EnemyRoleN roleN = cols[i].GetComponent<EnemyRoleN>();
            if (roleN != null && roleN.GetCurState() != E_AniState.Die)
            {
                roleN.ChangeState(E_AniState.FartDie);
            }

        }
    }
    public void Show()
    {
        this.gameObject.SetActive(true);
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, radius);
    }
}
