/*
 * Provides a frame-driven countdown: its owner calls Update every frame, and while the timer is
 * started and not paused, the elapsed time grows by scaled or unscaled delta. On reaching the
 * completion time it fires the complete callback, then either restarts (loop) or stops and fires
 * the stop callback. The TimerUtil extension methods add callbacks and return the same timer, so
 * calls chain as new Timer(t).OnComplete(f). Handlers are combined with +=, so adding the same one
 * twice runs it twice.
 */
using System;
using UnityEngine;

public static class TimerUtil
{
    public static Timer OnComplete(this Timer tr,Action action = null)
    {
        // Handlers accumulate across calls; the default null action leaves the existing handlers
        // unchanged.
        tr._onTimerComplete(action);
        return tr;
    }

    public static Timer OnStart(this Timer tr, Action action)
    {
        tr._onTimerStart(action);
        return tr;
    }

    public static Timer OnStop(this Timer tr, Action action)
    {
        tr._onTimerStop(action);
        return tr;
    }
}

public class Timer
{
    #region 计时事件

    private Action m_OnComplete;
    private Action m_OnStart;
    private Action m_OnStop;
    #endregion

    #region 当前计时器参数
    /// <summary>
    /// 完成时间
    /// </summary>
    private float m_CompleteTime;
    /// <summary>
    /// 当前计时时间
    /// </summary>
    private float m_Timer;
    /// <summary>
    /// 是否循环
    /// </summary>
    private bool m_Loop;
    #endregion

    private bool m_Start;

    private bool m_IsPause;

    private bool m_IsRealTime;
    /// <summary>
    /// 构造函数 
    /// </summary>
    /// <param name="completeTime">完成时间</param>
    /// <param name="loop">是否循环</param>
    public Timer(float completeTime, bool loop = false)
    {
        this.m_CompleteTime = completeTime;
        this.m_Loop = loop;
    }

    /// <summary>
    /// 设置计时器
    /// </summary>
    /// <param name="completeTime"></param>
    public void SetTimer(float completeTime)
    {
        this.m_CompleteTime = completeTime;
    }

    public void SetUseRealTime()
    {
        m_IsRealTime = true;
    }

    /// <summary>
    /// 计时开始
    /// </summary>
    public void Start()
    {
        // Start fires OnStart; ResetStart restarts the count without firing it.
        m_Timer = 0;
        m_Start = true;
        if (m_OnStart != null)
            m_OnStart();
    }

    public void Pause()
    {
        m_IsPause = true;
    }

    public bool IsPause()
    {
        // Reports paused only while the timer is also started.
        return m_Start && m_IsPause;
    }

    public void Continue()
    {
        m_IsPause = false;
    }

    /// <summary>
    /// 重置设置内容
    /// </summary>
    public void ResetSetting()
    {
        // Stops and clears the timer without firing OnStop.
        m_IsPause = m_Start = false;
        m_Timer = 0;
    }

    /// <summary>
    /// 重置开始计时
    /// </summary>
    public void ResetStart()
    {
        // The pause flag is left unchanged, so a paused timer stays paused after ResetStart.
        m_Timer = 0;
        m_Start = true;
    }

    /// <summary>
    /// 计时停止
    /// </summary>
    public void Stop()
    {
        m_Start = false;
        if (m_OnStop != null)
            m_OnStop();
    }

    /// <summary>
    /// 循环计算
    /// </summary>
    public void Update()
    {
        // While paused, no time accumulates even if the timer is started.
        if (m_IsPause)
            return;
        if (m_Start)
        {
            if (m_IsRealTime == true)
            {
                m_Timer += Time.unscaledDeltaTime;
            }
            else
            {
                m_Timer += Time.deltaTime;
            }
            // The comparison uses >=, so a 0.5 second timer at 60 fps fires on about the thirtieth
            // frame. Any overshoot is discarded, because a looping timer restarts from 0 rather
            // than from the remainder.
            if (m_Timer >= m_CompleteTime)
            {
                if (m_OnComplete != null)
                {
                    // The callback runs before the loop or stop decision; a non-looping timer that
                    // restarts itself inside this callback is stopped again immediately
                    // afterwards.
                    m_OnComplete();
                }
                if (m_Loop == true)
                {
                    ResetStart();
                }
                else
                {
                    // A non-looping finish fires OnComplete and then OnStop.
                    this.Stop();
                }
            }
        }
    }


    public void _onTimerComplete(Action action)
    {
        m_OnComplete += action;
    }

    public void _onTimerStart(Action action)
    {
        m_OnStart += action;
    }

    public void _onTimerStop(Action action)
    {
        m_OnStop += action;
    }

    public bool IsStart()
    {
        return m_Start;
    }

    public float GetCurNor()
    {
        return MathfUtil.Normalized(m_Timer, m_CompleteTime);
    }

    public float GetCurTime()
    {
        return m_Timer;
    }
}
