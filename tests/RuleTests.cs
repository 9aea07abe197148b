/*
 * These tests check the pieces the jobs rest on: math helpers, Timer, MoveModel, DoubleKey,
 * scoring, enemy limits, hero gates, effect pooling and saved settings. Frames steps the engine by
 * 0.1 s and calls an optional callback after each step, so objects updated by hand advance once
 * per step. Tests that need no scene call Engine.Reset instead of Play.Start.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the jobs rest on.</summary>
public class RuleTests
{
    private static void Frames(float seconds, System.Action each = null)
    {
        // The 0.001 margin absorbs float drift. For 0.5 s, t reaches about 0.5 after five steps,
        // and without the margin a sum just under 0.5 would allow a sixth step.
        for (float t = 0; t < seconds - 0.001f; t += 0.1f)
        {
            Engine.Step(0.1f);
            if (each != null) each();
        }
    }

    [Fact]
    public void MathfUtilCalls()
    {
        // The asserted values fit (value-min)/(max-min) clamped to 0..1, for example
        // (3-2)/(6-2)=0.25. NormalizedToValue inverts it: 2+0.5*(6-2)=4.
        Assert.Equal(0.5f, MathfUtil.Normalized(3, 6));
        Assert.Equal(1f, MathfUtil.Normalized(9, 6, 0));
        Assert.Equal(0f, MathfUtil.Normalized(-1, 6, 0));
        Assert.Equal(0.25f, MathfUtil.Normalized(3, 6, 2));
        Assert.Equal(4f, MathfUtil.NormalizedToValue(0.5f, 6, 2));
        Assert.Equal(1f, MathfUtil.GetJiaoBottomLen(60, 1), 4);

        Vector3 point;
        // The result is 1 for crossing segments, with point (1,1). It is -1 for the second pair,
        // whose lines meet at x=3.2, outside the first segment. It is 0 when the first segment has
        // equal ends.
        Assert.Equal(1, MathfUtil.GetIntersection(new Vector3(0, 0), new Vector3(2, 2), new Vector3(0, 2), new Vector3(2, 0), out point));
        Assert.Equal(new[] { 1f, 1f }, new[] { point.x, point.y });
        float[] at;
        Assert.Equal(-1, MathfUtil.GetIntersection(new Vector3(0, 0), new Vector3(1, 1), new Vector3(0, 4), new Vector3(4, 3), out at));
        Assert.Equal(0, MathfUtil.GetIntersection(new Vector3(1, 1), new Vector3(1, 1), new Vector3(0, 0), new Vector3(2, 0), out at));

        Assert.False(MathfUtil.ListisContain(new List<int> { 23, 45 }, new List<int> { 27 }));
        Assert.True(MathfUtil.ListisContain(new List<int> { 23, 45 }, new List<int> { 35 }));
        Assert.True(MathfUtil.ListisContain(new List<int> { 23 }, new List<int> { 23, 45 }));
        Assert.Equal(1, MathfUtil.Get(new[] { 0f, 1f }));

        // The random helpers keep their elements: RandomNoRepeat(4, 5) yields 0 to 4 once each,
        // and ListRandom hands back the same list instance.
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, MathfUtil.RandomNoRepeat(4, 5).OrderBy(i => i));
        var items = new List<int> { 1, 2, 3, 4 };
        Assert.Equal(items, MathfUtil.RandomSortList(items).OrderBy(i => i));
        Assert.Same(items, MathfUtil.ListRandom(items));
        Assert.Equal(new[] { 1, 2, 3, 4 }, items.OrderBy(i => i));
    }

    [Fact]
    public void TimerLoopsPausesKeepsElapsedOnSetTimerAndCanRunOnRealTime()
    {
        Engine.Reset();
        int loops = 0;
        Timer loop = new Timer(1, true).OnComplete(() => loops++);
        loop.Start();
        // Twenty-five steps across a 1 s looping timer complete it twice, and it stays started.
        Frames(2.5f, loop.Update);
        Assert.Equal(2, loops);
        Assert.True(loop.IsStart());

        Timer once = new Timer(1);
        once.Start();
        Frames(0.5f, once.Update);
        // While paused, elapsed time stays at 0.5. SetTimer keeps that elapsed time, so one 0.1
        // step passes 0.55 and ends the timer.
        once.Pause();
        Frames(1, once.Update);
        Assert.Equal(0.5f, once.GetCurTime(), 3);
        Assert.True(once.IsPause());
        once.Continue();
        once.SetTimer(0.55f);
        Frames(0.1f, once.Update);
        Assert.False(once.IsStart());

        // At time scale 0 only the real-time timer advances.
        Time.timeScale = 0;
        Timer scaled = new Timer(1), real = new Timer(1);
        real.SetUseRealTime();
        scaled.Start();
        real.Start();
        Frames(0.5f, () => { scaled.Update(); real.Update(); });
        Assert.Equal(0f, scaled.GetCurNor());
        Assert.Equal(0.5f, real.GetCurNor(), 3);
    }

    [Fact]
    public void MoveModelEasesToTheTargetAndCompletesOnce()
    {
        Engine.Reset();
        Transform mover = new GameObject("Mover").transform;
        int done = 0;
        MoveModel move = new MoveModel(mover, 2, Vector3.right, 5, 0.05f).OnComplete(() => done++);
        // The mover starts at x=5 and must settle near 2. Midway through, the normalized progress
        // lies strictly between the ends, and completion fires once.
        mover.position = new Vector3(5, 0, 0);
        move.Start();
        Frames(0.2f, move.Update);
        Assert.InRange(move.GetCurNor(), 0.1f, 0.9f);
        Frames(3, move.Update);
        Assert.Equal(1, done);
        Assert.InRange(mover.position.x, 1.95f, 2.05f);

        MoveModel stopped = new MoveModel(mover, 2, Vector3.left, 5, 0.05f).OnComplete(() => done++);
        stopped.Start();
        // A model stopped right after Start never completes.
        stopped.Stop();
        Frames(3, stopped.Update);
        Assert.Equal(1, done);
    }

    [Fact]
    public void DoubleKeyTellsADoubleTapFromTwoPresses()
    {
        Engine.Reset();
        var key = new DoubleKey(KeyCode.A);
        System.Action frame = () => { key.UpDate(); Engine.Step(0.02f); };
        // A press, release and press 0.04 s apart count as a double. A press after five 0.02 s
        // frames of release does not.
        Engine.Press(KeyCode.A);
        frame();
        Assert.True(key.GetKeyDown());
        Assert.False(key.GetKeyDouble());
        Engine.Release(KeyCode.A);
        frame();
        Engine.Press(KeyCode.A);
        key.UpDate();
        Assert.True(key.GetKeyDouble());

        Engine.Release(KeyCode.A);
        for (int i = 0; i < 5; i++) frame();
        Engine.Press(KeyCode.A);
        key.UpDate();
        Assert.False(key.GetKeyDouble());
    }

    [Fact]
    public void ScoreGrowsWithTheComboAndResetKeepsTheBestCombo()
    {
        Play.Start();
        ScoreManager score = ScoreManager.Instance;
        // Each AddScore after a parry hit scores higher: 1, 6, 16, 26, for a shown total of 49.
        // The flag form at level 4 gives 126.
        int[] expected = { 1, 6, 16, 26 };
        for (int level = 0; level < 4; level++)
        {
            score.AddScore();
            Assert.Equal(expected[level], score.GetCurKillEnemyScore());
            score.DefAddHit();
        }
        Assert.Equal(1 + 6 + 16 + 26, score.GetCurShowScore());
        Assert.True(GameScene.UIRoot.Find("FightPanel/DefHitNum").gameObject.activeSelf);
        score.AddScore(true);
        Assert.Equal(126, score.GetCurKillEnemyScore());

        // ResetValue clears the parry hits and the kill score but keeps the best combo level of 4.
        // ResetAll clears that level and the shown score too.
        score.ResetValue();
        Assert.Equal(0, score.GetCurDefHit());
        Assert.Equal(0, score.GetCurKillEnemyScore());
        Assert.Equal(4, score.GetCurMaxDefLevel());
        Assert.False(GameScene.UIRoot.Find("FightPanel/DefHitNum").gameObject.activeSelf);
        score.ResetAll();
        Assert.Equal(0, score.GetCurMaxDefLevel());
        Assert.Equal(0, score.GetCurShowScore());
    }

    [Fact]
    public void StageLevelRaisesTheLiveEnemyLimit()
    {
        Play.Start();
        Play.Round();
        // At stage 0, three requests add two enemies. After RemoveEnemy(1) another request
        // succeeds, and after AddScore(true) two of three more requests add one.
        for (int i = 0; i < 3; i++) GameManager.Instance.CreatEnemy();
        Assert.Equal(2, Engine.Objects<EnemyRoleN>().Count);
        GameManager.Instance.RemoveEnemy(1);
        GameManager.Instance.CreatEnemy();
        Assert.Equal(3, Engine.Objects<EnemyRoleN>().Count);

        ScoreManager.Instance.AddScore(true);
        for (int i = 0; i < 3; i++) GameManager.Instance.CreatEnemy();
        Assert.Equal(5, Engine.Objects<EnemyRoleN>().Count);
    }

    [Fact]
    public void HeroStateGatesAndHpCap()
    {
        Play.Start();
        Play.Round();
        PlayerRole hero = PlayerRole.Instance;
        // Space does not break a dash, and no hit is possible during it. Holding A then pressing
        // and releasing D leaves a leftward run.
        Play.Do("tap Q", "tap Space");
        Assert.Equal(E_AniState.Dash, hero.GetCurState());
        Assert.False(hero.IsCanHit());
        Play.Do("wait 1", "down A", "down D", "up D");
        Assert.Equal(E_AniState.Run, hero.GetCurState());
        Assert.Equal(-1, hero.GetDir());
        Play.Do("up A", "down Space");
        Assert.True(hero.IsCanHit());
        UIManager.Instance.SetAngerKill(100);
        // With Space held, neither F at full rage nor Q leaves DefReady. After 0.7 s a new Space
        // tap finds the hero Weak.
        Play.Do("tap F", "tap Q");
        Assert.Equal(E_AniState.DefReady, hero.GetCurState());
        Play.Do("wait 0.7", "tap Space");
        Assert.Equal(E_AniState.Weak, hero.GetCurState());

        // AddHp stops at 3.
        hero.Hp = 2;
        hero.AddHp();
        hero.AddHp();
        Assert.Equal(3, hero.Hp);
    }

    [Fact]
    public void AGuardFacingAwayFromTheStrikerIsNoParry()
    {
        // The enemy stands to the left here. The guard gives no parry: the hero drops to 2 hp and
        // the strike carries on.
        EnemyRoleN enemy = Play.GuardAgainstStrike(-0.9f);
        Play.Until(() => PlayerRole.Instance.Hp < 3 || PlayerRole.Instance.GetCurState() == E_AniState.Def, 2);
        Assert.Equal(2, PlayerRole.Instance.Hp);
        Assert.Equal(E_AniState.AtkHeavy, enemy.GetCurState());
    }

    [Fact]
    public void EffectsReturnToThePoolAndAreReused()
    {
        Play.Start();
        CreatObjManager pool = Singleton<CreatObjManager>.Instance;
        // A pooled effect that is still active is not handed out again. Once it has shown and
        // hidden itself, the same transform is returned.
        Transform first = pool.CreatEff("Prefabs/Effects/CommonJump");
        Transform second = pool.CreatEff("Prefabs/Effects/CommonJump");
        Assert.NotSame(first, second);
        first.GetComponentInChildren<CommonJump>().Show(CommonJump.JumpType.Weak);
        Play.Do("wait 2.1");
        Assert.False(first.gameObject.activeSelf);
        Assert.Same(first, pool.CreatEff("Prefabs/Effects/CommonJump"));

        // A skill kill makes a hit effect and a score number; a weak hero makes a fart cloud.
        Play.Round();
        GameManager.Instance.m_MaxEnemyCount = 1;
        UIManager.Instance.SetAngerKill(100);
        Play.Spawn(0.8f);
        // Five seconds after the skill kill, holding Space for 0.7 s makes the hero weak, and the
        // single fart cloud appears.
        Play.Do("tap F", "wait 5", "down Space", "wait 0.7");
        Assert.Single(Engine.Objects<Farteff>());
        Play.Do("wait 3");
        // Three seconds later Engine.Objects lists none of these effects, and the next EnemyLostHp
        // request makes one (Clone).
        Assert.Empty(Engine.Objects<ParticleAutoDestruction>());
        Assert.Empty(Engine.Objects<EnemyLostHp>());
        Assert.Empty(Engine.Objects<Farteff>());
        Transform lostHp = pool.CreatEff("Prefabs/Effects/EnemyLostHp");
        Assert.Contains("(Clone)", lostHp.name);
        Assert.Single(Engine.Objects<EnemyLostHp>());

        GameManager.Instance.m_MaxEnemyCount = 2;
        // Only one enemy is listed after this request, and DestroyAllEnemy removes it.
        GameManager.Instance.CreatEnemy();
        Assert.Single(Engine.Objects<EnemyRoleN>());
        pool.DestroyAllEnemy();
        Assert.Empty(Engine.Objects<EnemyRoleN>());
    }

    [Fact]
    public void SavedSettingsDefaultToSoundOnAndNoRecords()
    {
        Play.Start();
        SaveManager save = Singleton<SaveManager>.Instance;
        // A settings file with no lines reads as both sounds on and a best score of 0. Saving the
        // effect setting leaves the music setting as it was.
        Assert.True(save.LoadMusicBg());
        Assert.True(save.LoadMusicEff());
        Assert.Equal(0, save.LoadBestScore());
        save.SaveMusicEff(false);
        Assert.False(save.LoadMusicEff());
        Assert.True(save.LoadMusicBg());
    }
}
