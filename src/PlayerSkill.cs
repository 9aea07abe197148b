/*
 * Runs the player's timed skill. Entering lifts the player by Hight, shows the whirlwind effect
 * and sound, and starts a SkillTimer countdown whose completion returns to Idle. Each frame it
 * advances its timers, moves with A/D or the fight panel's last key, and repels enemies inside a
 * sphere. A self-restarting fart timer runs only when PlayerWeak has set PlayerRole's fart flag,
 * and ending the skill clears that flag.
 */
using UnityEngine;
using DG.Tweening;
public class PlayerSkill : RoleState
{
    [InspectorShow("技能期间移动速度")]
    public float MoveSpeed = 3;
    [InspectorShow("技能持续时间")]
    public float SkillTimer = 4;
    [InspectorShow("每次判定的伤害")]
    public int HitNum = 1;
    [InspectorShow("技能期间判定范围")]
    public float HitVoteDis = 0.6f;
    [InspectorShow("技能期间人物高度")]
    public float Hight = 0.6f;
    [InspectorShow("技能特效高度")]
    public float EffHight = 0.6f;
    [InspectorShow("技能每多少秒进行一次伤害判定")]
    public float HitVoteCD;
    private GameObject SkillEff;
    private Timer m_SkillTimer;
    private AudioSource SkillAs;
    private Timer m_FartRandTimer;
    public override void OnEnter()
    {
        // A new timer is made on each entry, so the full SkillTimer seconds apply every time.
        m_SkillTimer = new Timer(SkillTimer);
        TimerUtil.OnComplete(m_SkillTimer, OnSkillEnd);
        m_SkillTimer.Start();
        transform.position += new Vector3(0, Hight, 0);
        if (SkillEff == null)
        {
            SkillEff = transform.Find("P_WhirlwindLeg").gameObject;
        }
            SkillEff.SetActive(true);
        SkillEff.transform.position = transform.position + new Vector3(0, EffHight, 0);
        SoundManager.instance.PlaySoundAsPath("Sound/hero/skillKick");
        // The looping AudioSource is added once and reused on later entries.
        if (SkillAs == null)
        {
            SkillAs = this.gameObject.AddComponent<AudioSource>();
            SkillAs.loop = true;
            SkillAs.playOnAwake = false;
            SkillAs.clip = Resources.Load<AudioClip>("Sound/hero/kickWindSnd");
        }
        if (SoundManager.instance.IsCanPlayEffSound())
        {
            SkillAs.Play();
        }

        // Each firing picks a new interval between 0.1 and 0.5 seconds and restarts itself.
        // Random.Range(1, 5) on ints yields 1 to 4, so fart01 to fart04 can play. The effect
        // spawns 0.6 units behind the facing direction.
        m_FartRandTimer = new Timer(Random.Range(0.1f, 0.5f), true);
        TimerUtil.OnComplete(m_FartRandTimer,()=> {
            m_FartRandTimer.SetTimer(Random.Range(0.1f, 0.5f));
            m_FartRandTimer.Start();
            int fartIndex = Random.Range(1, 5);
            SoundManager.instance.PlaySoundAsPath("Sound/hero/fart0" + fartIndex);
            Transform fart = Singleton<CreatObjManager>.Instance.CreatEff("Prefabs/Effects/NewfartEff");
            float dir = Role.GetDir();
            fart.position = transform.position + new Vector3(-0.6f*dir, 0, -0.68f);
            fart.rotation = Quaternion.Euler(0,dir == 1 ? 0 : 180, 0);
            fart.localScale = Vector3.one;
        });
        // The timer is created on every entry but started only after a Weak state has set the
        // flag.
        if(PlayerRole.Instance.GetIsFartSkill())
        {
            m_FartRandTimer.Start();
        }
    }

    /// <summary>
    /// Changing to Idle runs OnExit, which stops the skill timer and audio and lowers the player.
    /// </summary>
    private void OnSkillEnd()
    {
        m_FartRandTimer.Stop();
        Role.ChangeState(E_AniState.Idle);
        SkillEff.SetActive(false);
        PlayerRole.Instance.SetFartSkill(false);
    }
    public override void OnExit()
    {
        m_SkillTimer.Stop();
        // Restores height by setting y to 0, not by subtracting Hight.
        transform.position = new Vector3(transform.position.x, 0, transform.position.z);
        SkillAs.Stop();
    }
    /// <summary>
    /// SkillEff is set only once OnEnter has run, so the timer and audio are stopped only after
    /// that; the player is moved to the origin in every case.
    /// </summary>
    public void ResetState()
    {
        if (SkillEff != null)
        {
            SkillEff.SetActive(false);
            m_SkillTimer.Stop();
            SkillAs.Stop();
        }
        transform.position = new Vector3(0, 0, 0);
    }
    public override void OnUpdate()
    {
        m_FartRandTimer.Update();
        m_SkillTimer.Update();
        PlayAni(E_AniState.Skill);
        // Both checks run, so with both keys held, facing ends at 1 (right).
        if (Input.GetKey(KeyCode.A)|| UIManager.Instance.GetFightPanel().m_LastKey == KeyCode.A)
        {
            Role.SetRoleDir(-1);
            transform.Translate(Vector3.left * Time.deltaTime * MoveSpeed);
        }
        if (Input.GetKey(KeyCode.D) || UIManager.Instance.GetFightPanel().m_LastKey == KeyCode.D)
        {
            Role.SetRoleDir(1);
            transform.Translate(Vector3.right * Time.deltaTime * MoveSpeed);
        }
        // The sphere centre is 0.5 above the player, and OnDrawGizmos draws the same sphere.
        Collider[] colliders = Physics.OverlapSphere(transform.position + new Vector3(0, 0.5f, 0), HitVoteDis);
        for (int i = 0; i < colliders.Length; i++)
        {
            EnemyRoleN enemy = colliders[i].GetComponent<EnemyRoleN>();
            // Colliders without EnemyRoleN are skipped. Each enemy is repelled once until it
            // leaves the Repel state.
            if (enemy != null && enemy.GetCurState() != E_AniState.Repel)
            {
                enemy.ChangeState(E_AniState.Repel);
                PlayerRole.Instance.ShowAtkEff(1);
            }
        }
        // Keeps the loop in step with the effect-sound setting if that setting changes mid-skill.
        if (SoundManager.instance.IsCanPlayEffSound() && !SkillAs.isPlaying)
        {
            SkillAs.Play();
        }
        if (!SoundManager.instance.IsCanPlayEffSound() && SkillAs.isPlaying)
        {
            SkillAs.Stop();
        }

    }
    public void StopSkillAudio()
    {
    }
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position + new Vector3(0, 0.5f, 0), HitVoteDis);
    }
}
