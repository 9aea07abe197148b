/*
 * These end-to-end tests run the built game scene through Play's helpers. Each test starts a fresh
 * game with its own settings file, then steps engine frames of 1/60 s. It drives the game with
 * typed commands such as click, down, up, tap, press, release, wait, put and look. Assertions
 * check panel names, hero and enemy states, positions, scores and saved records. Play.Do fails the
 * test if any script raised an error, and Play.Until fails it when its time limit runs out. Tests
 * share static singletons such as PlayerRole.Instance, and the assembly disables parallel test
 * runs.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job, played through the scene and the typed commands.</summary>
public class JobTests
{
    [Fact]
    public void MainMenuShowsRecordsOpensTipsAndKeepsSoundToggles()
    {
        // Each key=value line seeds one record for the main panel, for example
        // HandMaster_BestScore=120, which must show as number=120 under BestScore.
        Play.Start(false, "HandMaster_BestScore=120", "HandMaster_BestKill=7", "HandMaster_AddKill=31", "HandMaster_KilotonNum=2", "HandMaster_DefHitNum=4");
        Assert.Equal("Main", Play.Panel());
        // With every pooled source busy, a new source plays the effect, asked by path or by clip.
        AudioClip shout = Resources.Load<AudioClip>("Sound/hero/shout1"), hit = new AudioClip("hit", 1);
        // Eleven requests for one path must leave eleven sources playing that clip at once, and
        // the later request by clip must still find a source without cutting one of them off.
        for (int i = 0; i < 11; i++) SoundManager.instance.PlaySoundAsPath("Sound/hero/shout1");
        SoundManager.instance.PlaySoundAsPath(hit);
        AudioSource[] sources = SoundManager.instance.GetComponentsInChildren<AudioSource>();
        Assert.Equal(11, sources.Count(s => s.isPlaying && s.clip == shout));
        Assert.Contains(sources, s => s.isPlaying && s.clip == hit);
        Assert.Contains("number=120", Play.Do("look MainPanel/BestScore/Score"));
        Assert.Contains("number=7", Play.Do("look MainPanel/BestKill/Score"));
        Assert.Contains("number=31", Play.Do("look MainPanel/AddKill/Score"));
        Assert.Contains("number=2", Play.Do("look MainPanel/Kilotonkill/Score"));
        Assert.Contains("number=4", Play.Do("look MainPanel/BestCombo/Score"));

        Play.Do("click MainPanel/GameTipsBtn");
        Assert.Contains("shown", Play.Do("look MainPanel/GameTips"));
        Play.Do("click MainPanel/GameTips");
        Assert.Contains("hidden", Play.Do("look MainPanel/GameTips"));

        // Each toggle is clicked once from its default on state. The background toggle then shows
        // close1 and IsCanPlayEffSound reports effects off.
        Play.Do("click MainPanel/MusicBg", "click MainPanel/MusicEff");
        Assert.Contains("sprite=close1", Play.Do("look MainPanel/MusicBg"));
        Assert.False(SoundManager.instance.IsCanPlayEffSound());

        // The next start reads the same settings file.
        GameScene.Build();
        // Build is called without Play.Start, so PLAYERPREFS_FILE still names the file written
        // above. The single frame lets the rebuilt scene load before the looks.
        Engine.Step(Play.Frame);
        Assert.Contains("sprite=close1", Play.Do("look MainPanel/MusicBg"));
        Assert.Contains("sprite=closeeffmusic1", Play.Do("look MainPanel/MusicEff"));
        Assert.False(SoundManager.instance.IsCanPlayEffSound());
    }

    [Fact]
    public void StartShowsTheFightAfterTheDelayAndTheOpenStartsSpawning()
    {
        Play.Start();
        // The switch from Main to Fight happens between 0.6 s and 0.8 s after the click.
        Play.Do("click MainPanel/StartBtn", "wait 0.6");
        Assert.Equal("Main", Play.Panel());
        Play.Do("wait 0.2");
        Assert.Equal("Fight", Play.Panel());
        // No enemy exists while the hero opens. Within six seconds one appears, and by then the
        // hero is Idle.
        Assert.Equal(E_AniState.Open, PlayerRole.Instance.GetCurState());
        Assert.Empty(Engine.Objects<EnemyRoleN>());
        Play.Until(() => Engine.Objects<EnemyRoleN>().Count > 0, 6);
        Assert.Equal(E_AniState.Idle, PlayerRole.Instance.GetCurState());
    }

    [Fact]
    public void KeysAndScreenButtonsRunDashAndGuard()
    {
        Play.Start();
        Play.Round();
        Transform hero = PlayerRole.Instance.transform;
        // After Round the hero stands near x=83.5, the point the spawn test measures from. Holding
        // A for 0.5 s moves it 1.5 units, to about 82.
        Play.Do("down A", "wait 0.5");
        Assert.Equal(E_AniState.Run, PlayerRole.Instance.GetCurState());
        Assert.InRange(hero.position.x, 81.9f, 82.1f);
        Play.Do("up A");
        Assert.Equal(E_AniState.Idle, PlayerRole.Instance.GetCurState());

        // Tapping E carries the hero 3 units right in a second, from 82 to 85, and faces it +1.
        // The screen Left button then walks it back 1.5 units in 0.5 s, the same pace as A.
        Play.Do("tap E", "wait 1");
        Assert.InRange(hero.position.x, 84.9f, 85.1f);
        Assert.Equal(1, PlayerRole.Instance.GetDir());

        Play.Do("press FightPanel/Down/Left", "wait 0.5", "release FightPanel/Down/Left");
        Assert.InRange(hero.position.x, 83.4f, 83.6f);
        Assert.Equal(-1, PlayerRole.Instance.GetDir());
        // Below full rage the skill button dashes.
        Play.Do("press FightPanel/Down/Skill", "release FightPanel/Down/Skill", "wait 1");
        // The dash covers 3 units along the facing set by Left, from 83.5 to 80.5.
        Assert.InRange(hero.position.x, 80.4f, 80.6f);

        // Holding Def shows the power bar at alpha 1 in DefReady, and releasing it hides the bar
        // again in Idle.
        Play.Do("press FightPanel/Down/Def", "wait 0.2");
        Assert.Equal(E_AniState.DefReady, PlayerRole.Instance.GetCurState());
        Assert.Contains("alpha=1", Play.Do("look FightPanel/PowerBg/Power"));
        Play.Do("release FightPanel/Down/Def", "wait 0.3");
        Assert.Equal(E_AniState.Idle, PlayerRole.Instance.GetCurState());
        Assert.Contains("alpha=0", Play.Do("look FightPanel/PowerBg/Power"));
    }

    [Fact]
    public void ParryAndHeavyCounterKillForScoreComboAndRage()
    {
        // GuardAgainstStrike places an enemy 0.9 to the right and holds Space from the start of
        // its heavy strike.
        EnemyRoleN enemy = Play.GuardAgainstStrike(0.9f);
        Play.Until(() => PlayerRole.Instance.GetCurState() == E_AniState.Def);
        Assert.Equal(E_AniState.Def, enemy.GetCurState());
        // While the parry lasts, time runs at 0.3 and the hero keeps all 3 hp.
        Assert.Equal(0.3f, Time.timeScale);
        Assert.Equal(3, PlayerRole.Instance.Hp);
        Play.Until(() => enemy.GetCurState() == E_AniState.Die);
        Assert.Equal(E_AniState.AtkHeavy, PlayerRole.Instance.GetCurState());
        // After Space is released and a second passes, the heavy counter has scored 1 kill, 1
        // point, 1 parry hit and 10 rage. Normal time is back and the enemy is deactivated.
        Play.Do("up Space", "wait 1");
        Assert.Equal(1, ScoreManager.Instance.GetKillEnemy());
        Assert.Equal(1, ScoreManager.Instance.GetCurShowScore());
        Assert.Equal(1, ScoreManager.Instance.GetCurDefHit());
        Assert.Equal(10, UIManager.Instance.GetAngerKill());
        Assert.Equal(1f, Time.timeScale);
        Assert.False(enemy.gameObject.activeSelf);
        Assert.Contains("number=1", Play.Do("look FightPanel/Top/KillNum/Score"));
    }

    [Fact]
    public void FastCounterKillsAndAnExpiredGuardLeavesTheHeroWeak()
    {
        EnemyRoleN enemy = Play.GuardAgainstStrike(0.9f);
        Play.Until(() => PlayerRole.Instance.GetCurState() == E_AniState.Def);
        // A tap of A during Def gives the fast counter instead. It kills within 0.1 s and earns 20
        // rage, against the heavy counter's 10.
        Play.Do("tap A");
        Assert.Equal(E_AniState.AtkFast, PlayerRole.Instance.GetCurState());
        Play.Do("wait 0.1");
        Assert.Equal(E_AniState.Die, enemy.GetCurState());
        // With Space still held, the hero returns to DefReady. Left there, the guard runs out
        // within a second into Weak, which shows an active fart effect.
        Play.Until(() => PlayerRole.Instance.GetCurState() == E_AniState.DefReady);
        Assert.Equal(1, ScoreManager.Instance.GetKillEnemy());
        Assert.Equal(20, UIManager.Instance.GetAngerKill());

        Play.Until(() => PlayerRole.Instance.GetCurState() == E_AniState.Weak, 1);
        Assert.Contains(Engine.Objects<Farteff>(), f => f.gameObject.activeSelf);
    }

    [Fact]
    public void EnemiesSpawnWithinTheLimitChaseAndStrike()
    {
        Play.Start();
        Play.Round();
        for (int count = 1; count <= 2; count++)
        {
            Play.Until(() => Engine.Objects<EnemyRoleN>().Count == count);
            // The newest enemy is taken at index count-1, as Play.Spawn does. Each one appears 4
            // to 6 units from x=83.5, already running.
            EnemyRoleN enemy = Engine.Objects<EnemyRoleN>()[count - 1];
            Assert.InRange(Mathf.Abs(enemy.transform.position.x - 83.5f), 4f, 6f);
            Assert.Equal(E_AniState.Run, enemy.GetCurState());
        }
        // Stage 0 allows two live enemies.
        Play.Until(() => Engine.Objects<EnemyRoleN>().Count > 2 || PlayerRole.Instance.Hp < 3, 10);
        // Waiting up to ten seconds for a third enemy or a hit on the hero leaves two enemies. One
        // of them is mid heavy strike within a unit of the hero, and the hp icon plays hpCut.
        Assert.Equal(2, Engine.Objects<EnemyRoleN>().Count);
        EnemyRoleN striker = Engine.Objects<EnemyRoleN>().First(e => e.GetCurState() == E_AniState.AtkHeavy);
        Assert.InRange(Vector3.Distance(striker.transform.position, PlayerRole.Instance.transform.position), 0f, 1f);
        Assert.Contains("anim=hpCut", Play.Do("look FightPanel/Hp/Hp2"));
    }

    [Fact]
    public void SkillAtFullRageRepelsAndKillsEnemiesInReachOnce()
    {
        Play.Start();
        Play.Round();
        UIManager.Instance.SetAngerKill(99);
        Play.Do("tap F");
        // At 99 rage F changes nothing; the skill needs 100.
        Assert.Equal(E_AniState.Idle, PlayerRole.Instance.GetCurState());

        UIManager.Instance.SetAngerKill(100);
        // A die clip list left empty on the prefabs is skipped, and so is a collider in reach
        // without EnemyRoleN, such as the ground.
        foreach (EnemyRoleN prefab in GameManager.Instance.enemy) prefab.GetComponent<RoleSound>().m_DieClip = new List<AudioClip>();
        new GameObject("Ground").AddComponent<SphereCollider>().transform.position = PlayerRole.Instance.transform.position;
        // The enemies start at about 82.7 and 84.3, so the later position check proves each one
        // was pushed outward.
        EnemyRoleN left = Play.Spawn(-0.8f), right = Play.Spawn(0.8f);
        // The on-screen skill button casts it as F does.
        Play.Do("press FightPanel/Down/Skill", "release FightPanel/Down/Skill");
        Assert.Equal(E_AniState.Skill, PlayerRole.Instance.GetCurState());
        Play.Until(() => left.GetCurState() == E_AniState.Die && right.GetCurState() == E_AniState.Die, 3);
        Assert.True(left.transform.position.x < 82.7f && right.transform.position.x > 84.3f);
        Assert.Equal(2, ScoreManager.Instance.GetKillEnemy());
        Play.Until(() => PlayerRole.Instance.GetCurState() == E_AniState.Idle, 5);
        // The kill count still reads 2 after the skill ends, so each enemy was counted once, and
        // the rage has been spent back to 0.
        Play.Do("wait 0.6");
        Assert.Equal(0, UIManager.Instance.GetAngerKill());
        Assert.Equal(2, ScoreManager.Instance.GetKillEnemy());
    }

    [Fact]
    public void PauseContinueRestartAndHomeSaveTheRecords()
    {
        Play.Start(false, "HandMaster_BestKill=5");
        Play.Round();
        Play.Do("click FightPanel/Top/Pause");
        Assert.Equal("Pause", Play.Panel());
        // Pause sets time scale 0 and Continue restores 1.
        Assert.Equal(0f, Time.timeScale);
        Play.Do("click MainPanel/Btns/Continue");
        Assert.Equal("Fight", Play.Panel());
        Assert.Equal(1f, Time.timeScale);

        UIManager.Instance.SetAngerKill(100);
        Play.Spawn(0.8f);
        Play.Do("tap F", "wait 2", "click FightPanel/Top/Pause", "click MainPanel/Btns/RestStart");
        // RestStart empties the round and saves the records. The single skill kill beats the
        // default best score of 0 but not the seeded best kill of 5, so only BestScore shows New.
        Assert.Equal("Fight", Play.Panel());
        Assert.Equal(0, ScoreManager.Instance.GetKillEnemy());
        Assert.Empty(Engine.Objects<EnemyRoleN>());
        Play.Until(() => PlayerRole.Instance.GetCurState() == E_AniState.Idle && PlayerRole.Instance.gameObject.activeSelf);
        // The skill kill scores at combo level 1.
        Assert.Equal(5, PlayerPrefs.GetInt("HandMaster_BestScore"));
        Assert.Equal(5, PlayerPrefs.GetInt("HandMaster_BestKill"));
        Assert.Equal(1, PlayerPrefs.GetInt("HandMaster_AddKill"));
        Assert.True(GameScene.UIRoot.Find("MainPanel/BestScore/New").gameObject.activeSelf);
        Assert.False(GameScene.UIRoot.Find("MainPanel/BestKill/New").gameObject.activeSelf);

        // Home after the scoreless restarted round leaves AddKill at 1, so the earlier kill is not
        // added twice. It also hides the New markers.
        Play.Do("click FightPanel/Top/Pause", "click MainPanel/Btns/Home");
        Assert.Equal("Main", Play.Panel());
        Assert.Equal(1, PlayerPrefs.GetInt("HandMaster_AddKill"));
        Assert.False(GameScene.UIRoot.Find("MainPanel/BestScore/New").gameObject.activeSelf);
        Assert.False(GameScene.UIRoot.Find("MainPanel/AddKill/New").gameObject.activeSelf);
        Assert.Contains("number=5", Play.Do("look MainPanel/BestScore/Score"));
    }

    [Fact]
    public void DeathCountsDownToTheEndAndTheAdRevivesOnce()
    {
        Play.Start();
        Play.Round();
        PlayerRole.Instance.Hp = 1;
        Play.Spawn(0.9f);
        // With 1 hp and an enemy 0.9 away the hero dies on the Ad panel. The slider reads 0.5
        // after 3 s and End follows by 6.1 s.
        Play.Until(() => PlayerRole.Instance.IsDie());
        Assert.Equal("Ad", Play.Panel());
        Play.Do("wait 3");
        Assert.Contains("fill=0.5", Play.Do("look AdPanel/Btns/SliderBG/Slider"));
        Play.Do("wait 3.1");
        Assert.Equal("End", Play.Panel());

        Play.Start();
        Play.Round();
        PlayerRole.Instance.Hp = 1;
        Play.Spawn(0.9f);
        Play.Until(() => PlayerRole.Instance.IsDie());
        // In a second game, ADBtn shows the play tips, and clicking them revives the hero in
        // Fight: Idle, 3 hp and 100 rage.
        Play.Do("click AdPanel/Btns/ADBtn");
        Assert.Contains("shown", Play.Do("look AdPanel/AdPlayTips"));
        Play.Do("click AdPanel/AdPlayTips");
        Assert.Equal("Fight", Play.Panel());
        Assert.Equal(E_AniState.Idle, PlayerRole.Instance.GetCurState());
        Assert.Equal(3, PlayerRole.Instance.Hp);
        Assert.Equal(100, UIManager.Instance.GetAngerKill());

        PlayerRole.Instance.Hp = 1;
        // A death after the revive goes straight to End, so the ad revives once per game.
        Play.Until(() => PlayerRole.Instance.IsDie());
        Assert.Equal("End", Play.Panel());
    }

    [Fact]
    public void KillsReachingMaxKillStopTheGame()
    {
        Play.Start();
        Play.Round();
        // With MaxKill at 1, the first kill stops the game and opens the Ad panel.
        ScoreManager.Instance.MaxKill = 1;
        UIManager.Instance.SetAngerKill(100);
        Play.Spawn(0.8f);
        Play.Do("tap F");
        Play.Until(() => ScoreManager.Instance.GetKillEnemy() == 1);
        Assert.False(GameManager.Instance.IsGameStart());
        Assert.Equal("Ad", Play.Panel());
    }

    [Fact]
    public void SceneManagerLoadsARegisteredSceneOnJump()
    {
        Play.Start();
        Engine.RegisterScene("Level2", () => new GameObject("Level2Root").AddComponent<WeaponRoot>());
        MySceneManager loader = new GameObject("Loader").AddComponent<MySceneManager>();
        loader.LoadScene("Level2");
        // LoadScene alone shows no Level2 after 0.5 s. Jump plus one frame builds it without
        // errors, leaving no UIManager and exactly one MySceneManager.
        Play.Do("wait 0.5");
        Assert.DoesNotContain(Engine.Objects<WeaponRoot>(), w => w.name == "Level2Root");
        loader.Jump();
        Engine.Step(Play.Frame);
        Assert.Null(Engine.LastError);
        Assert.Single(Engine.Objects<WeaponRoot>(), w => w.name == "Level2Root");
        Assert.Empty(Engine.Objects<UIManager>());
        Assert.Single(Engine.Objects<MySceneManager>());
    }

    [Fact]
    public void OlderControllerParriesCountersAndLosesHp()
    {
        // BuildCtr's scene is played through Role and EnemyRole.
        Play.Start(true);
        Role role = Engine.Objects<Role>()[0];
        Play.Do("tap D", "wait 1");
        Assert.InRange(role.transform.position.x, 86.4f, 86.6f);
        // Holding Space through put 87 puts the role and the EnemyRole animator in Def. After
        // release the role counters with AtkHeavy, and the enemy is gone 1.2 s later with hp
        // untouched.
        Play.Do("down Space", "put 87", "wait 0.05");
        Assert.Equal(E_AniState.Def, role.GetCurAniState());
        EnemyRole parried = Engine.Objects<EnemyRole>()[0];
        Assert.True(parried.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Def"));
        Play.Do("up Space", "wait 0.6");
        Assert.Equal(E_AniState.AtkHeavy, role.GetCurAniState());
        Play.Do("wait 1.2");
        Assert.False(parried.gameObject.activeSelf);
        Assert.Equal(3, role.m_RoleValue.Hp);

        // The invariant culture keeps a dot as decimal separator. Each put half a unit right of
        // the unguarded role costs one hp, and the third ends on the Ad panel.
        string near = "put " + (role.transform.position.x + 0.5f).ToString(CultureInfo.InvariantCulture);
        Play.Do(near, "wait 0.1");
        Assert.Equal(2, role.m_RoleValue.Hp);
        Play.Do(near, "wait 0.1", near, "wait 0.1");
        Assert.True(role.IsDie());
        Assert.Equal("Ad", Play.Panel());
    }
}
