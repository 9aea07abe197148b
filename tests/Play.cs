using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game as the example joins it: its scene, the engine's frames, the typed commands.</summary>
public static class Play
{
    public const float Frame = 1f / 60f;

    /// <summary>A new game with its own saved settings file, optionally holding saved lines key=value.</summary>
    public static void Start(bool ctr = false, params string[] saved)
    {
        string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        File.WriteAllLines(prefs, saved);
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        UnityEngine.Random.InitState(7);
        if (ctr) GameScene.BuildCtr();
        else GameScene.Build();
        Engine.Step(Frame);
    }

    /// <summary>StartBtn, then frames until the hero has opened and stands idle.</summary>
    public static void Round()
    {
        Do("click MainPanel/StartBtn");
        Until(() => PlayerRole.Instance.gameObject.activeSelf && PlayerRole.Instance.GetCurState() == E_AniState.Idle);
    }

    /// <summary>Runs the commands and returns the last answer; no script may have thrown meanwhile.</summary>
    public static string Do(params string[] commands)
    {
        string answer = null;
        foreach (string command in commands) answer = Commands.Run(command);
        Assert.Null(Engine.LastError);
        return answer;
    }

    public static void Until(Func<bool> done, float seconds = 20)
    {
        for (float t = 0; !done(); t += Frame)
        {
            Assert.True(t < seconds, "timed out");
            Engine.Step(Frame);
        }
        Assert.Null(Engine.LastError);
    }

    /// <summary>An enemy GameManager spawns, moved to dx from the hero.</summary>
    public static EnemyRoleN Spawn(float dx)
    {
        int before = Engine.Objects<EnemyRoleN>().Count;
        GameManager.Instance.CreatEnemy();
        EnemyRoleN enemy = Engine.Objects<EnemyRoleN>()[before];
        enemy.transform.position = PlayerRole.Instance.transform.position + new Vector3(dx, 0, 0);
        return enemy;
    }

    /// <summary>A new round, an enemy at dx from the hero, and the hero guarding as its strike begins.</summary>
    public static EnemyRoleN GuardAgainstStrike(float dx)
    {
        Start();
        Round();
        EnemyRoleN enemy = Spawn(dx);
        Until(() => enemy.GetCurState() == E_AniState.AtkHeavy);
        Do("down Space");
        return enemy;
    }

    public static string Panel()
    {
        string status = Commands.Status();
        return status.Substring(1, status.IndexOf(']') - 1);
    }
}
