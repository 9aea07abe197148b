/*
 * Plays a random sound for a character's animation state. Awake maps each Inspector-assigned clip
 * list to its E_AniState, PlaySound looks the state up and passes one clip chosen at random to
 * SoundManager, and GetRunClip hands out the first run clip directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleSound:MonoBehaviour
{
    [InspectorShow("普通移动音频")]
    public List<AudioClip> m_RunClip;
    [InspectorShow("冲刺音频")]
    public List<AudioClip> m_DashClip;
    [InspectorShow("普通攻击音频")]
    public List<AudioClip> m_AtkHeavyClip;
    [InspectorShow("快速攻击音频")]
    public List<AudioClip> m_AtkFastClip;
    [InspectorShow("武器攻击音频")]
    public List<AudioClip> m_AtkHitClip;
    [InspectorShow("架招成功音频")]
    public List<AudioClip> m_DefClip;
    [InspectorShow("受击音频")]
    public List<AudioClip> m_HitClip;
    [InspectorShow("喘气音频")]
    public List<AudioClip> m_WeakClip;
    [InspectorShow("击飞/落地音频")]
    public List<AudioClip> m_FlyHitClip;
    [InspectorShow("死亡音频")]
    public List<AudioClip> m_DieClip;

    /// <summary>
    /// Maps animation states to clip lists. Only lists assigned in the Inspector are added, and
    /// PlaySound ignores any other state and any empty list.
    /// </summary>
    private Dictionary<E_AniState, List<AudioClip>> m_Clip;

    private void Awake()
    {
        // The map is built in Awake, so PlaySound called before Awake would find m_Clip null.
        m_Clip=new Dictionary<E_AniState, List<AudioClip>>();
        // An empty list passes these null checks, and PlaySound skips it.
        if (m_RunClip!=null)
        {
            // Each list goes under its own key, so Add never meets a duplicate key here.
            m_Clip.Add(E_AniState.Run, m_RunClip);
        }
        if (m_DashClip != null)
        {
            m_Clip.Add(E_AniState.Dash, m_DashClip);
        }
        if (m_AtkHeavyClip != null)
        {
            m_Clip.Add(E_AniState.AtkHeavy, m_AtkHeavyClip);
        }
        if (m_AtkFastClip != null)
        {
            m_Clip.Add(E_AniState.AtkFast, m_AtkFastClip);
        }
        if (m_AtkHitClip != null)
        {
            m_Clip.Add(E_AniState.AtkHit, m_AtkHitClip);
        }
        if (m_DefClip != null)
        {
            m_Clip.Add(E_AniState.Def, m_DefClip);
        }
        if (m_HitClip != null)
        {
            m_Clip.Add(E_AniState.Hit, m_HitClip);
        }
        if (m_WeakClip != null)
        {
            m_Clip.Add(E_AniState.Weak, m_WeakClip);
        }
        if (m_FlyHitClip != null)
        {
            // The fly-hit list is stored under E_AniState.HitFly, whose name differs from the
            // field's.
            m_Clip.Add(E_AniState.HitFly, m_FlyHitClip);
        }
        if (m_DieClip != null)
        {
            m_Clip.Add(E_AniState.Die, m_DieClip);
        }
    }

    public void PlaySound(E_AniState state)
    {
        if (m_Clip.ContainsKey(state) && m_Clip[state].Count > 0)
        {
            // The int overload of Random.Range excludes its maximum, so with 3 clips num is 0, 1
            // or 2.
            int num= UnityEngine.Random.Range(0, m_Clip[state].Count);
            SoundManager.instance.PlaySoundAsPath(m_Clip[state][num]);
        }
    }

    public AudioClip GetRunClip()
    {
        // This bypasses the dictionary and throws when m_RunClip is empty or unassigned.
        return m_RunClip[0];
    }
}
