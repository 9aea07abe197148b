/*
 * Turns one typed line into a verb and an argument, drives the game through Engine, and answers
 * with a line of text. The inputs it can send are key presses, pointer events on UI objects found
 * under GameScene.UIRoot, timed waits and spawning a counter-style enemy. Most verbs end by
 * stepping one frame, so the reply already shows the input's effect. Bad arguments surface as
 * FormatException or ArgumentException from float.Parse, Enum.Parse or Find, which Program prints
 * as "? message". GameScene has to be built first, since UIRoot and the singletons are read on
 * every reply.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The typed commands: each runs frames or reads the screen and answers with a line.
/// </summary>
public static class Commands
{
    /// <summary>
    /// One frame at 60 fps, about 0.0167 s; every frame the commands advance uses this length.
    /// </summary>
    private const float Frame = 1f / 60f;

    public static string Run(string line)
    {
        // A count of 2 keeps everything after the first space as one argument, so "look
        // MainPanel/Btns/Continue" yields the verb "look" and the whole path.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        // A blank line only reports the state; no frame passes.
        if (words.Length == 0) return Status();
        string arg = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "wait":
                // Seconds become whole frames, rounded to nearest: "wait 0.5" gives 0.5 / 0.01667
                // = 30 frames, "wait 0.01" gives 0.6, rounded to 1. A wait under half a frame runs
                // no frame and just reports. InvariantCulture makes "0.5" parse whatever the
                // machine's locale.
                int frames = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / Frame);
                for (int i = 0; i < frames; i++) Engine.Step(Frame);
                return Status();
            // down and up change the held state on their own, so a key can stay held across later
            // wait commands.
            case "down":
                Engine.Press(Key(arg));
                return Step();
            case "up":
                Engine.Release(Key(arg));
                return Step();
            // tap holds the key for one frame and releases it, and Step runs a second frame, so a
            // tap costs two frames.
            case "tap":
                Engine.Press(Key(arg));
                Engine.Step(Frame);
                Engine.Release(Key(arg));
                return Step();
            case "click":
                Engine.Click(Find<Selectable>(arg));
                return Step();
            // press and release split a click, so a pointer can stay down on a button across
            // waits.
            case "press":
                Engine.PointerDown(Find<Selectable>(arg));
                return Step();
            case "release":
                Engine.PointerUp(Find<Selectable>(arg));
                return Step();
            case "look":
                return Look(arg);
            case "put":
                // Loads the template BuildCtr registers under this path and places a copy at x =
                // argument, y = z = 0.
                EnemyRole enemy = UnityEngine.Object.Instantiate(Resources.Load<EnemyRole>("Prefabs/Enemy/CtrEnemy"));
                enemy.transform.position = new Vector3(float.Parse(arg, CultureInfo.InvariantCulture), 0, 0);
                return Step();
        }
        // An unknown verb is answered, not thrown, so the loop keeps reading.
        return "? unknown command: " + line;
    }

    private static string Step()
    {
        Engine.Step(Frame);
        return Status();
    }

    /// <summary>
    /// Case-insensitive, so "space" and "Space" both work; an unknown name throws
    /// ArgumentException.
    /// </summary>
    private static KeyCode Key(string name)
    {
        return (KeyCode)Enum.Parse(typeof(KeyCode), name, true);
    }

    private static T Find<T>(string path)
    {
        // Paths are '/'-separated and relative to UIRoot. A missing object throws, so Program
        // prints "? nothing at path".
        Transform target = GameScene.UIRoot.Find(path);
        if (target == null) throw new ArgumentException("nothing at " + path);
        return target.GetComponent<T>();
    }

    /// <summary>Panel, hero, HP, score, kills, rage, time scale, then each enemy's name, state and x.</summary>
    public static string Status()
    {
        // The reply starts with the panel name in brackets, then hero fields, then one " | "
        // segment per enemy or role.
        var text = new StringBuilder("[" + Panel() + "]");
        PlayerRole hero = PlayerRole.Instance;
        // "(hidden)" is added only when the hero's own GameObject is inactive.
        text.Append(" hero " + hero.GetCurState() + (hero.gameObject.activeSelf ? "" : "(hidden)") + " x=" + F(hero.transform.position.x));
        text.Append(" hp=" + hero.GetCurHp() + " score=" + ScoreManager.Instance.GetCurShowScore() + " kills=" + ScoreManager.Instance.GetKillEnemy());
        text.Append(" rage=" + UIManager.Instance.GetAngerKill() + " time=" + F(Time.timeScale));
        foreach (EnemyRoleN enemy in Engine.Objects<EnemyRoleN>())
        {
            text.Append(" | " + enemy.name + " " + enemy.GetCurState() + " x=" + F(enemy.transform.position.x));
        }
        foreach (Role role in Engine.Objects<Role>())
        {
            text.Append(" | role " + role.GetCurAniState() + " x=" + F(role.transform.position.x) + " hp=" + role.m_RoleValue.Hp);
        }
        foreach (EnemyRole enemy in Engine.Objects<EnemyRole>())
        {
            // EnemyRole exposes no state, so it is read from Animator layer 0. Die and Def are
            // named, and any other state reads as Idle.
            AnimatorStateInfo state = enemy.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0);
            text.Append(" | " + enemy.name + (state.IsName("Die") ? " Die" : state.IsName("Def") ? " Def" : " Idle") + " x=" + F(enemy.transform.position.x));
        }
        return text.ToString();
    }

    /// <summary>
    /// Order matters: Ad is tested before Fight, and both before Main. A panel counts as shown only
    /// at CanvasGroup alpha exactly 1, so if every panel is partly faded the result is "none".
    /// Inside Main, an active LocalScore means End, and otherwise an active Continue button means
    /// Pause.
    /// </summary>
    private static string Panel()
    {
        Transform main = GameScene.UIRoot.Find("MainPanel");
        if (GameScene.UIRoot.Find("AdPanel").GetComponent<CanvasGroup>().alpha == 1) return "Ad";
        if (GameScene.UIRoot.Find("FightPanel").GetComponent<CanvasGroup>().alpha == 1) return "Fight";
        if (main.GetComponent<CanvasGroup>().alpha != 1) return "none";
        if (main.Find("LocalScore").gameObject.activeSelf) return "End";
        if (main.Find("Btns/Continue").gameObject.activeSelf) return "Pause";
        return "Main";
    }

    /// <summary>What the screen shows at path: active, sprite, alpha, fill, position, the number its digits spell, its animation.</summary>
    public static string Look(string path)
    {
        // Unlike Find, a missing path gives an answer instead of an exception.
        Transform target = GameScene.UIRoot.Find(path);
        if (target == null) return path + ": nothing there";
        // activeInHierarchy reports hidden when the object or any ancestor is inactive.
        var text = new StringBuilder(path + ": " + (target.gameObject.activeInHierarchy ? "shown" : "hidden"));
        Image image = target.GetComponent<Image>();
        CanvasGroup group = target.GetComponent<CanvasGroup>();
        if (image != null && image.sprite != null) text.Append(" sprite=" + image.sprite.name);
        // Alpha comes from a CanvasGroup when one exists, else from the Image colour; with
        // neither, no alpha is printed.
        if (group != null) text.Append(" alpha=" + F(group.alpha));
        else if (image != null) text.Append(" alpha=" + F(image.color.a));
        if (image != null) text.Append(" fill=" + F(image.fillAmount));
        text.Append(" pos=" + ((RectTransform)target).anchoredPosition);
        // Joins the sprite names of active children whose Image sprite is named by one digit, in
        // child order. The counters' sprites are named "0" to "9", so children showing 4 then 2
        // read number=42.
        string digits = "";
        for (int i = 0; i < target.childCount; i++)
        {
            GameObject child = target.GetChild(i).gameObject;
            Image digit = child.GetComponent<Image>();
            if (child.activeSelf && digit != null && digit.sprite != null && digit.sprite.name.Length == 1 && char.IsDigit(digit.sprite.name[0])) digits += digit.sprite.name;
        }
        if (digits != "") text.Append(" number=" + digits);
        Animation animation = target.GetComponent<Animation>();
        if (animation != null) text.Append(" anim=" + animation.Describe());
        return text.ToString();
    }

    private static string F(float value)
    {
        // Gives at most two decimals, drops trailing zeros and always uses '.': 83.5 gives "83.5",
        // 1 gives "1", 0.333 gives "0.33".
        return value.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
