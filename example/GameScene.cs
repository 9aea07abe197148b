/*
 * Builds in code the object tree a round needs, then hands it to Engine.Load. This covers digit
 * sprites, effect and enemy templates registered as assets by path, a GameManager with spawn
 * settings, three cameras, the hero with its state components wired into PlayerRoleStateManager,
 * and the UI under UIRoot. Build and BuildCtr share BuildObjects; BuildCtr also adds a second hero
 * driven by PlayerCtrManager and registers the CtrEnemy template before loading. At creates any
 * missing path segment, so repeated calls with one path reach the same object, and Add, Counter
 * and Button put components on it. The digit array must be filled before effects and UI use it,
 * which BuildObjects' order ensures.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds in code what the game's scene and prefab files hold, with Inspector values
/// that make a playable round, then loads it as the engine loads a scene.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Set in BuildUI; Commands resolves every UI path against it.
    /// </summary>
    public static Transform UIRoot;
    /// <summary>
    /// Ten sprites whose index equals the digit in their name, shared by every counter and number
    /// effect.
    /// </summary>
    private static Sprite[] s_Digits;

    /// <summary>The game's scene.</summary>
    public static void Build()
    {
        BuildObjects();
        // Load comes last, after every object and registered asset exists.
        Engine.Load();
    }

    /// <summary>The game's scene with the older hero controller: a PlayerCtrManager role and an EnemyRole prefab.</summary>
    public static void BuildCtr()
    {
        BuildObjects();
        // Starts at the same x (83.5) as the other hero and the cameras, so the "Hero" object from
        // BuildObjects is present too.
        GameObject hero = Role("CtrHero", new Vector3(83.5f, 0, 0), "Idle", "Dash", "DefReady", "Def", "Weak", "AtkHeavy", "AtkFast", "Die");
        // A fast attack's clip ends before the counter's move arrives (about 0.4 s).
        hero.GetComponent<Animator>().AddClip(Clip("AtkFast", 0.3f));
        // Per EnemyRole, a strike is that enemy's collider meeting this trigger.
        hero.AddComponent<SphereCollider>().isTrigger = true;
        Role role = hero.AddComponent<Role>();
        role.m_Dash = Sounds("dash");
        role.m_DefDone = Sounds("defDone");
        role.m_OnHit = Sounds("onHit");
        role.m_Die = Sounds("die");
        role.m_Atk = Sounds("atk");
        PlayerCtrManager ctr = hero.AddComponent<PlayerCtrManager>();
        ctr.m_Role = role;
        // These copy the values BuildHero gives its state components, except DashSpeed, which is
        // 12 there and 10 here.
        ctr.DashSpeed = 10;
        ctr.DashDis = 3;
        ctr.DashDisAsTarget = 0.05f;
        ctr.DefReady_DetermineTime = 0.6f;
        ctr.Weak_DetermineTime = 1.5f;
        ctr.DefToAtk_Time = 0.5f;
        ctr.AtkDis = 1.2f;
        ctr.AtkAsTarget = 0.05f;
        ctr.AtkSpeed = 8;
        // The template at the origin has only Def and Die clips, which EnemyRole plays; Commands'
        // "put" loads it by the path below.
        GameObject enemy = Role("CtrEnemy", Vector3.zero, "Def", "Die");
        enemy.AddComponent<SphereCollider>().radius = 0.3f;
        enemy.AddComponent<EnemyRole>();
        Engine.RegisterAsset("Prefabs/Enemy/CtrEnemy", enemy);
        Engine.Load();
    }

    private static void BuildObjects()
    {
        // Everything below is created after Engine.Reset.
        Engine.Reset();
        // Filled before BuildEffects, because the Score and EnemyLostHp templates take this array.
        s_Digits = new Sprite[10];
        for (int i = 0; i < 10; i++) s_Digits[i] = new Sprite(i.ToString());
        BuildEffects();
        // The speed becomes EnemyRun.m_MoveSpeed, so Ninja2 (2.2) closes in faster than Ninja1
        // (1.5).
        EnemyRoleN ninja1 = Enemy("Ninja1", 1.5f);
        EnemyRoleN ninja2 = Enemy("Ninja2", 2.2f);

        GameObject manager = new GameObject("GameManager");
        GameManager game = manager.AddComponent<GameManager>();
        game.enemy = new List<EnemyRoleN> { ninja1, ninja2 };
        game.m_EnemyCreatTime = new[] { 1.5f, 3f };
        game.m_MaxEnemyCount = 1000;
        game.m_EnemyCreatSocre = new List<int> { 0, 20, 60 };
        game.m_EnemyCreatLimit = new List<int> { 2, 3, 4 };
        game.m_EnemyCreatRandom = new List<float> { 1f, 0.3f };
        game.TimeScale = new List<float> { 0.3f };
        game.TimeTime = new List<float> { 0.6f };
        game.m_CreatPos = new[] { 4f, 6f };
        manager.AddComponent<ScoreManager>();
        manager.AddComponent<SoundManager>();

        // Both cameras sit at x = 83.5, the hero's start. Antialiasing's Awake routes the main
        // camera into a RenderTexture of its pixel size, which TextureRenderer on ScreenCamera
        // copies to the screen.
        GameObject mainCamera = new GameObject("Main Camera");
        // The MainCamera tag is the one Unity's Camera.main looks up.
        mainCamera.tag = "MainCamera";
        mainCamera.transform.position = new Vector3(83.5f, 2.2f, -6.9f);
        mainCamera.AddComponent<Camera>();
        Animator(mainCamera, "cameraIn", "cameraOut", "gameOver", "NULL");
        mainCamera.AddComponent<CamerManager>();
        mainCamera.AddComponent<Antialiasing>();
        GameObject uiCamera = new GameObject("UICamera");
        uiCamera.tag = "UICamera";
        uiCamera.transform.position = new Vector3(83.5f, 2.2f, -6.9f);
        uiCamera.AddComponent<Camera>();
        new GameObject("ScreenCamera").AddComponent<Camera>().gameObject.AddComponent<TextureRenderer>();

        BuildHero();
        BuildUI();
    }

    private static void BuildHero()
    {
        GameObject hero = Role("Hero", new Vector3(83.5f, 0, 0), "Idle", "Run", "Dash", "DefReady", "Def", "Weak", "AtkHeavy", "AtkFast", "Die", "Skill");
        // Event times are normalized to the 1.5 s clip, so FallSound fires at 0.15 s, TouchSound
        // at 0.6 s and Ani_GameStart at 1.35 s.
        hero.GetComponent<Animator>().AddClip(Clip("Open", 1.5f, 0.1f, "FallSound", 0.4f, "TouchSound", 0.9f, "Ani_GameStart"));
        PlayerRole role = hero.AddComponent<PlayerRole>();
        role.Hp = 3;
        // Each state component is tuned and then assigned to its field here; the manager reaches
        // states only through these fields.
        PlayerRoleStateManager states = hero.AddComponent<PlayerRoleStateManager>();
        RoleSound sound = hero.AddComponent<RoleSound>();
        sound.m_DashClip = Sounds("heroDash");
        sound.m_AtkHeavyClip = Sounds("heroAtkHeavy");
        sound.m_AtkFastClip = Sounds("heroAtkFast");
        sound.m_DieClip = Sounds("heroDie");
        PlayerRun run = hero.AddComponent<PlayerRun>();
        run.m_MoveSpeed = 3;
        states.RunState = run;
        PlayerDash dash = hero.AddComponent<PlayerDash>();
        dash.DashSpeed = 12;
        dash.DashDis = 3;
        dash.DashDisAsTarget = 0.05f;
        states.DashState = dash;
        states.IdleState = hero.AddComponent<PlayerIdle>();
        PlayerDefReady defReady = hero.AddComponent<PlayerDefReady>();
        defReady.DefReady_DetermineTime = 0.6f;
        states.DefReadyState = defReady;
        PlayerDef def = hero.AddComponent<PlayerDef>();
        def.DefToAtk_Time = 0.5f;
        states.DefState = def;
        PlayerWeak weak = hero.AddComponent<PlayerWeak>();
        weak.Weak_DetermineTime = 1.5f;
        states.WeakState = weak;
        PlayerHeavyAtk heavy = hero.AddComponent<PlayerHeavyAtk>();
        heavy.AtkDis = 1.2f;
        heavy.AtkSpeed = 8;
        heavy.AtkEffShowTime = 0.1f;
        heavy.AtkAsTarget = 0.05f;
        states.HeavyAtkState = heavy;
        PlayerFastAtk fast = hero.AddComponent<PlayerFastAtk>();
        fast.m_AtkDis = 1.5f;
        fast.m_AtkSpeed = 10;
        fast.m_AtkToTarget = 0.05f;
        fast.m_DefDis = 0.8f;
        fast.m_DefSpeed = 10;
        fast.m_DefToTarget = 0.05f;
        fast.m_ShowTime = 0.1f;
        states.FastAtkState = fast;
        states.DieState = hero.AddComponent<PlayerDie>();
        PlayerSkill skill = hero.AddComponent<PlayerSkill>();
        skill.HitVoteDis = 1.2f;
        states.SkillState = skill;
        states.OpenState = hero.AddComponent<PlayerOpen>();
        // The whirlwind node is created inactive; the two weapon nodes are children of the hero
        // carrying WeaponRoot.
        At(hero.transform, "P_WhirlwindLeg").SetActive(false);
        Add<WeaponRoot>(hero.transform, "Weapon_L");
        Add<WeaponRoot>(hero.transform, "Weapon_R");
    }

    private static void BuildUI()
    {
        GameObject root = new GameObject("UIRoot");
        // UIRoot is published before the panels are built, and every later path hangs under it.
        UIRoot = root.transform;
        UIManager ui = root.AddComponent<UIManager>();
        ui.AngerGetNum = new[] { 5, 10, 15, 20 };
        Animation(At(UIRoot, "BlackMask"), "blackMask");

        Transform main = At(UIRoot, "MainPanel").transform;
        // Main, Fight and Ad each get a CanvasGroup, because Commands.Panel decides which screen
        // is up from its alpha.
        main.gameObject.AddComponent<CanvasGroup>();
        // Each record row gets a digit counter and a "New" marker that starts hidden.
        foreach (string record in new[] { "BestScore", "BestKill", "AddKill", "Kilotonkill", "BestCombo" })
        {
            Counter<UIAllScore>(main, record + "/Score");
            At(main, record + "/New").SetActive(false);
        }
        Button<Button>(main, "MusicBg", "music1");
        Button<Button>(main, "MusicEff", "effmusic1");
        Button<Button>(main, "StartBtn", "start");
        Button<Button>(main, "GameTipsBtn", "tips");
        Button<Button>(main, "GameTips", "tipsPage");
        // The Continue button also gets an Animator; whether it is active is what Panel reports as
        // Pause.
        Button<Button>(main, "Btns/Continue", "continue").gameObject.AddComponent<Animator>();
        Button<Button>(main, "Btns/RestStart", "restart");
        Button<Button>(main, "Btns/Home", "home");
        // The LocalScore node created here is the one whose activity Panel reports as End.
        Animation(At(main, "LocalScore/Kiloton"), "kiloton");
        Counter<UIAllScore>(main, "LocalScore/Score");
        Counter<UIAllScore>(main, "LocalScore/Kill/Score");
        Add<Image>(main, "NewBestScore/Image");
        Counter<UIAllScore>(main, "NewBestScore/Score");
        Add<Image>(main, "NewBestSkill/Image");
        Counter<UIAllScore>(main, "NewBestSkill/Score");
        MainPanel mainPanel = main.gameObject.AddComponent<MainPanel>();
        mainPanel.m_HeroAni = Animation(At(main, "HeroAni"), "mainHeroUIAni_idle", "mainHeroUIAni_open");

        Transform fight = At(UIRoot, "FightPanel").transform;
        fight.gameObject.AddComponent<CanvasGroup>();
        Button<Button>(fight, "Top/Pause", "pause");
        ui.m_UIScore = Counter<UIAllScore>(fight, "Top/AllScore/Score");
        Counter<UIAllScore>(fight, "Top/KillNum/Score");
        Add<Image>(fight, "AngerBar/Bar");
        GameObject maxPower = At(fight, "AngerBar/MaxPower");
        maxPower.AddComponent<Image>();
        Animation(maxPower, "maxPower");
        maxPower.SetActive(false);
        // Left, Right and Def use MyButton with lowercased sprite names; the Skill button's sprite
        // is "dash1".
        foreach (string button in new[] { "Left", "Right", "Def" }) Button<MyButton>(fight, "Down/" + button, button.ToLower());
        Button<MyButton>(fight, "Down/Skill", "dash1");
        Add<Image>(fight, "Down/Logo").sprite = new Sprite("GameLogo_Small1");
        Counter<DefHitNum>(fight, "DefHitNum/Score");
        // The counter is built first, then its parent is hidden, so it starts off screen.
        At(fight, "DefHitNum").SetActive(false);
        // Both power images start fully transparent (alpha 0).
        Add<Image>(fight, "PowerBg").color = new Color(0, 0, 0, 0);
        Add<Image>(fight, "PowerBg/Power").color = new Color(1, 1, 1, 0);
        // The Text is created before AddScore looks it up with Find.
        Add<Text>(fight, "AddScoreBG/Text");
        // AddScore is wired to the sibling Add image, the parent Text and the Animation on
        // AddScoreBG.
        AddScore addScore = Counter<AddScore>(fight, "AddScoreBG/Text/AddScore");
        addScore.add = Add<Image>(fight, "AddScoreBG/Add");
        addScore.text = fight.Find("AddScoreBG/Text").GetComponent<Text>();
        addScore.m_Ani = Animation(At(fight, "AddScoreBG"), "addScore");
        // Three hearts, Hp0 to Hp2, each with an "hpCut" animation, matching the hero's Hp of 3.
        ui.Hp = new Animation[3];
        for (int i = 0; i < 3; i++) ui.Hp[i] = Animation(At(fight, "Hp/Hp" + i), "hpCut");
        fight.gameObject.AddComponent<FightPanel>();

        Transform ad = At(UIRoot, "AdPanel").transform;
        ad.gameObject.AddComponent<CanvasGroup>();
        Button<Button>(ad, "Btns/ADBtn", "adBtn");
        Button<Button>(ad, "Btns/ADBtn/Text", "adText");
        Add<Image>(ad, "Btns/SliderBG/Slider");
        Add<Image>(ad, "Btns/SliderBG/Num");
        Button<Button>(ad, "AdPlayTips", "adPlayTips");
        ad.gameObject.AddComponent<AdPanel>();

        Add<UIScoreManager>(UIRoot, "ScoreRoot");
    }

    private static void BuildEffects()
    {
        GameObject score = new GameObject("Score");
        score.AddComponent<UIScore>().m_Sprite = s_Digits;
        // The 1 s clip calls StartWhite at 0.05 s, EndWhite at 0.3 s and End at 1 s.
        Animator(score).AddClip(Clip("numAdd", 1, 0.05f, "StartWhite", 0.3f, "EndWhite", 1f, "End"));
        Engine.RegisterAsset("Prefabs/Effects/Score", score);

        GameObject jump = new GameObject("CommonJump");
        // The component sits on a child named Jump, and its sprite field points to a
        // SpriteRenderer on that same child.
        CommonJump commonJump = Add<CommonJump>(jump.transform, "Jump");
        commonJump.sprite = commonJump.gameObject.AddComponent<SpriteRenderer>();
        commonJump.Alpha = 1;
        Engine.RegisterAsset("Prefabs/Effects/CommonJump", jump);

        foreach (string name in new[] { "hitEff_lv1", "hitEff_lv2", "hitEff_lv3", "hitEff_lv4", "creatEff" })
        {
            GameObject eff = new GameObject(name);
            // Each of these five templates is a 0.5 s particle system with
            // ParticleAutoDestruction; EnemyRoleN.ShowCreatEff fetches "creatEff" through
            // CreatObjManager.
            eff.AddComponent<ParticleSystem>().duration = 0.5f;
            eff.AddComponent<ParticleAutoDestruction>();
            Engine.RegisterAsset("Prefabs/Effects/" + name, eff);
        }

        GameObject fart = new GameObject("NewfartEff");
        fart.AddComponent<Farteff>();
        Engine.RegisterAsset("Prefabs/Effects/NewfartEff", fart);

        GameObject lostHp = new GameObject("EnemyLostHp");
        // The component sits on the child Number. EnemyDie finds it with GetComponentInChildren
        // and places the root 2 units above the dead enemy.
        GameObject number = At(lostHp.transform, "Number");
        Add<SpriteRenderer>(number.transform, "Add");
        Animation(number, "lostHp");
        EnemyLostHp enemyLostHp = number.AddComponent<EnemyLostHp>();
        enemyLostHp.NumBer = s_Digits;
        enemyLostHp.Alpha = 1;
        Engine.RegisterAsset("Prefabs/Effects/EnemyLostHp", lostHp);
    }

    private static EnemyRoleN Enemy(string name, float speed)
    {
        GameObject go = Role(name, Vector3.zero, "Idle", "Run", "Walk", "Def", "Repel");
        Animator animator = go.GetComponent<Animator>();
        // On this 1 s clip, EnemyHeavyAtk's default m_HitTime of 0.5 lands the blow at 0.5 s;
        // FartDie and Die are shorter at 0.8 s.
        animator.AddClip(Clip("AtkHeavy", 1));
        animator.AddClip(Clip("FartDie", 0.8f));
        animator.AddClip(Clip("Die", 0.8f));
        // EnemyDie disables this collider as the enemy dies.
        go.AddComponent<SphereCollider>().radius = 0.3f;
        EnemyRoleN enemy = go.AddComponent<EnemyRoleN>();
        RoleSound sound = go.AddComponent<RoleSound>();
        sound.m_RunClip = Sounds("enemyRun");
        sound.m_AtkHitClip = Sounds("enemyAtkHit");
        sound.m_DieClip = Sounds("enemyDie");
        enemy.IdleState = go.AddComponent<EnemyIdle>();
        EnemyRun run = go.AddComponent<EnemyRun>();
        // EnemyRun gets its own AudioSource on the enemy object.
        run.As = go.AddComponent<AudioSource>();
        run.m_MoveSpeed = speed;
        enemy.RunState = run;
        enemy.WalkState = go.AddComponent<EnemyWalk>();
        enemy.HeavyAtkState = go.AddComponent<EnemyHeavyAtk>();
        enemy.DefState = go.AddComponent<EnemyDef>();
        enemy.RepelState = go.AddComponent<EnemyRepel>();
        enemy.FartDieState = go.AddComponent<EnemyFartDie>();
        enemy.DieState = go.AddComponent<EnemyDie>();
        // CreatObjManager.CreatEnemy loads by "Prefabs/Enemy/" plus the name, so it must match the
        // string passed here.
        Engine.RegisterAsset("Prefabs/Enemy/" + name, go);
        return enemy;
    }

    /// <summary>A role object facing right, turned as GameManager turns its enemies, with an Animator of 1 s clips.</summary>
    private static GameObject Role(string name, Vector3 position, params string[] clips)
    {
        var go = new GameObject(name);
        go.transform.position = position;
        // Rotated 90° about y to face right, as the summary says.
        go.transform.localRotation = Quaternion.Euler(0, 90, 0);
        Animator(go, clips);
        return go;
    }

    private static Animator Animator(GameObject go, params string[] clips)
    {
        Animator animator = go.AddComponent<Animator>();
        foreach (string clip in clips) animator.AddClip(Clip(clip, 1));
        return animator;
    }

    private static Animation Animation(GameObject go, params string[] clips)
    {
        Animation animation = go.AddComponent<Animation>();
        // Legacy Animation clips are 0.5 s long and added under their own name, so they can be
        // played by name.
        foreach (string clip in clips) animation.AddClip(Clip(clip, 0.5f), clip);
        return animation;
    }

    /// <summary>A clip with events given as pairs of normalized time and method name.</summary>
    private static AnimationClip Clip(string name, float length, params object[] events)
    {
        var clip = new AnimationClip { name = name, length = length };
        // Events are read in pairs (time, name). Times must be float values such as 0.4f, because
        // a boxed int would fail the cast.
        for (int i = 0; i < events.Length; i += 2) clip.AddEvent((float)events[i], (string)events[i + 1]);
        return clip;
    }

    private static List<AudioClip> Sounds(string name)
    {
        // One 0.5 s clip named after the argument.
        return new List<AudioClip> { new AudioClip(name, 0.5f) };
    }

    /// <summary>The object at path under root, made with every missing part of the path.</summary>
    private static GameObject At(Transform root, string path)
    {
        // Walks the split path from root: "a/b/c" with only "a" present creates b under a and c
        // under b, then returns c. Later calls find and reuse the same nodes.
        Transform current = root;
        foreach (string part in path.Split('/'))
        {
            Transform next = current.Find(part);
            if (next == null)
            {
                next = new GameObject(part).transform;
                next.SetParent(current);
            }
            current = next;
        }
        return current.gameObject;
    }

    private static T Add<T>(Transform root, string path) where T : Component
    {
        return At(root, path).AddComponent<T>();
    }

    /// <summary>A digit counter with the ten digit sprites.</summary>
    private static T Counter<T>(Transform root, string path) where T : UIAllScore
    {
        T counter = Add<T>(root, path);
        counter.m_Sprite = s_Digits;
        return counter;
    }

    private static T Button<T>(Transform root, string path, string sprite) where T : Button
    {
        // At returns the same node for the same path, so the Image and the Button component end up
        // on one object.
        Add<Image>(root, path).sprite = new Sprite(sprite);
        return At(root, path).AddComponent<T>();
    }
}
