using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds scenes the way the editor would: objects, components and their fields.
static class Play
{
    // A fresh engine without saved prefs, with the given scenes registered and the first one loaded.
    public static void Scenes(params (string name, Action build)[] scenes)
    {
        Engine.Reset();
        Engine.FrameTime = 1f / 60f;
        File.Delete(Engine.PrefsPath);
        foreach ((string name, Action build) in scenes) Engine.Register(name, build);
        Engine.Load(scenes[0].name);
    }

    public static void Scene(Action build) => Scenes(("test", build));

    public static void Press(KeyCode key, int frames = 1)
    {
        Engine.Hold(key);
        Engine.Frames(frames);
        Engine.Release(key);
    }

    public static void Seconds(float seconds) => Engine.Frames((int)Math.Ceiling(seconds / Engine.FrameTime));

    public static GameObject Object(string name, float x, float y, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.position = new Vector3(x, y, 0f);
        return go;
    }

    public static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    public static Rigidbody2D Body(GameObject go, float gravityScale = 1f)
    {
        Rigidbody2D rb = go.AddComponent<Rigidbody2D>();
        rb.gravityScale = gravityScale;
        return rb;
    }

    public static GameObject Ground(float x, float y, float width, float height = 1f)
    {
        GameObject ground = Object("Ground", x, y);
        ground.layer = LayerMask.NameToLayer("Ground");
        Box(ground, width, height);
        return ground;
    }

    // The hero as the level holds it: Player tag, body, box, animator, mhero and HealthSystem.
    public static mhero Hero(float x, float y, Image bar = null)
    {
        GameObject go = Object("hero", x, y, "Player");
        Body(go);
        Box(go, 1f, 1f);
        go.AddComponent<Animator>();
        mhero hero = go.AddComponent<mhero>();
        hero.groundLayer = 1 << LayerMask.NameToLayer("Ground");
        hero.faceright = true;
        HealthSystem health = go.AddComponent<HealthSystem>();
        health.myhero = hero;
        hero.h = health;
        if (bar != null)
        {
            health.UImanager = go.AddComponent<UImanager>();
            health.UImanager.hpmask = bar;
        }
        return hero;
    }

    // A boss with bosshps, and a second boss with its own: the first bar reads myhero's
    // (BossController, on the "boss"), the second mboss's (bossbehave, on the "boss1"). Both
    // components are left disabled.
    public static bosshps BossHealth(string tag, float x, float y, Image bar)
    {
        GameObject go = Object(tag, x, y, tag);
        go.layer = LayerMask.NameToLayer(tag);
        Box(go, 2f, 2f);
        GameObject other = Object("other boss", 50f, 50f);
        bosshps hps = go.AddComponent<bosshps>(), otherHps = other.AddComponent<bosshps>();
        hps.myhero = otherHps.myhero = (tag == "boss" ? go : other).AddComponent<BossController>();
        hps.myhero.enabled = false;
        hps.mboss = otherHps.mboss = (tag == "boss" ? other : go).AddComponent<bossbehave>();
        hps.mboss.enabled = false;
        hps.UImanager = new GameObject("bossbar").AddComponent<bossuimanager>();
        hps.UImanager.hpmask = bar;
        return hps;
    }

    // A minion as the summoner's prefab holds it, chasing target.
    public static xiaoguai Minion(float x, Transform target)
    {
        GameObject go = Object("minion", x, 1f, "Enemy");
        go.layer = LayerMask.NameToLayer("enemy");
        Body(go);
        Box(go, 0.6f, 0.6f);
        go.AddComponent<Animator>();
        xiaoguai minion = go.AddComponent<xiaoguai>();
        minion.target = target;
        return minion;
    }

    public static Image Bar(float width)
    {
        Image bar = new GameObject("bar").AddComponent<Image>();
        bar.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
        return bar;
    }

    public static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", got " + actual);

    public static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);

    public static T Get<T>(object target, string field) =>
        (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);

    // What the scripts log while run runs.
    public static string Log(Action run)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try { run(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }
}
