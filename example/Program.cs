using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Does the host's part: registers the title and a level built from the game's scripts, then runs
// frames on the keys typed on standard input. A line holds key names held together and, optionally,
// a number of frames (default 1); a line with only a number waits that many frames.
static class Program
{
    static void Main()
    {
        Engine.Register("0", () => new GameObject("title").AddComponent<startgame>());
        Engine.Register("1", Level);
        Engine.Load("0");
        string line;
        while (!Engine.QuitCalled && (line = Console.ReadLine()) != null)
        {
            int frames = 1;
            List<KeyCode> keys = new List<KeyCode>();
            foreach (string word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                if (int.TryParse(word, out int n)) frames = n;
                else if (Enum.TryParse(word, true, out KeyCode key)) keys.Add(key);
                else Console.WriteLine("unknown key: " + word);
            }
            Engine.Hold(keys.ToArray());
            for (int i = 0; i < frames && !Engine.QuitCalled; i++) Engine.Frame();
            Engine.Release(keys.ToArray());
            GameObject hero = GameObject.FindWithTag("Player");
            Console.WriteLine("scene " + SceneManager.GetActiveScene().name + (hero == null ? "" :
                " | hero " + hero.transform.position + " | health " + hero.GetComponent<HealthSystem>().currentHealth));
        }
    }

    static GameObject Make(string name, float x, float y, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.position = new Vector3(x, y, 0f);
        return go;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = false)
    {
        BoxCollider2D box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    static void Level()
    {
        GameObject ground = Make("Ground", 20f, 0f);
        ground.layer = LayerMask.NameToLayer("Ground");
        Box(ground, 100f, 1f);

        GameObject hero = Make("hero", 0f, 1f, "Player");
        hero.AddComponent<Rigidbody2D>();
        Box(hero, 1f, 1f);
        hero.AddComponent<Animator>();
        mhero control = hero.AddComponent<mhero>();
        control.groundLayer = 1 << LayerMask.NameToLayer("Ground");
        control.hspeed = 5f;
        control.faceright = true;
        HealthSystem health = hero.AddComponent<HealthSystem>();
        health.myhero = control;
        health.platforms = new DisappearingPlatform[0];
        control.h = health;

        Image bar = new GameObject("hpbar").AddComponent<Image>();
        bar.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 300f);
        health.UImanager = new GameObject("UI").AddComponent<UImanager>();
        health.UImanager.hpmask = bar;

        GameObject shot = Engine.Prefab("Projectile");
        shot.AddComponent<Rigidbody2D>().gravityScale = 0f;
        Box(shot, 0.3f, 0.3f);
        shot.AddComponent<Projectile>();
        RangedAttack ranged = hero.AddComponent<RangedAttack>();
        ranged.projectilePrefab = shot;
        ranged.firePoint = hero.transform;

        Box(Make("checkpoint", 4f, 1f), 1f, 2f, true).gameObject.AddComponent<CheckpointTrigger>().checkpointID = "start";

        GameObject minion = Engine.Prefab("minion");
        minion.tag = "Enemy";
        minion.layer = LayerMask.NameToLayer("enemy");
        minion.AddComponent<Rigidbody2D>();
        Box(minion, 1f, 1f);
        minion.AddComponent<Animator>();
        minion.AddComponent<xiaoguai>().target = hero.transform;

        GameObject wall = Engine.Prefab("wall");
        wall.tag = "Wall";
        Box(wall, 1f, 3f);
        wall.AddComponent<WallController>();

        GameObject bossObject = Make("boss", 20f, 8f);
        Boss boss = bossObject.AddComponent<Boss>();
        boss.minionPrefabs = new[] { minion };
        boss.spawnPoints = new[] { Make("spawn0", 14f, 1f).transform, Make("spawn1", 26f, 1f).transform };
        boss.wallPrefab = wall;
        boss.wallSpawnPoints = new[] { Make("wall0", 8f, 2f).transform, Make("wall1", 32f, 2f).transform };
        bossObject.AddComponent<BossMovement>();

        GameObject view = Make("camera", 0f, 3f, "MainCamera");
        view.AddComponent<Camera>();
        view.AddComponent<CameraFollow>().target = hero.transform;

        Box(Make("end", 45f, 1f), 1f, 2f, true).gameObject.AddComponent<end>();
    }
}
