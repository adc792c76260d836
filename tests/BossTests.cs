using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests for the boss scripts. Each test builds a scene through Play.Scene or Play.Scenes, moves
/// time on with Play.Seconds, Engine.Frame or Play.Press, and then checks positions, tags, health,
/// bar widths and the active scene name. Prefabs come from Engine.Prefab, and their copies are
/// found by the "(Clone)" suffix on the name. Engine.Seed is called before the timed part of the
/// random-driven tests, so that their counts and spawn points are the same on every run.
/// </summary>
public class BossTests
{
    /// <summary>
    /// Any width above zero adds a Play.Box of that width and height 1 to the prefab. The default
    /// width of 0 leaves the prefab with no box.
    /// </summary>
    static GameObject Prefab(string name, string tag = "Untagged", float width = 0f)
    {
        GameObject prefab = Engine.Prefab(name);
        prefab.tag = tag;
        if (width > 0f) Play.Box(prefab, width, 1f, true);
        return prefab;
    }

    /// <summary>
    /// Copies are matched by tag first, so a clone whose tag differs from the one given here
    /// (default "Untagged") is missed. The prefab itself is left out because its name has no
    /// "(Clone)" suffix.
    /// </summary>
    static List<GameObject> Clones(string name, string tag = "Untagged") =>
        GameObject.FindGameObjectsWithTag(tag).Where(g => g.name == name + "(Clone)").ToList();

    [Fact]
    public void SummonerMakesTwoMinionsAndWallsSentByTheirPoint()
    {
        Play.Scene(() =>
        {
            Boss boss = Play.Object("boss", 0f, 10f).AddComponent<Boss>();
            boss.minionPrefabs = new[] { Prefab("minion", "Enemy") };
            boss.spawnPoints = new[] { Play.Object("s0", 0f, 0f).transform, Play.Object("s1", 10f, 0f).transform };
            boss.wallPrefab = Prefab("wall", "Wall");
            boss.wallPrefab.AddComponent<WallController>();
            boss.wallSpawnPoints = new[] { Play.Object("w0", 20f, 0f).transform, Play.Object("w1", 40f, 0f).transform };
        });
        // Seeding after the scene is built, and before any timed frame, fixes which minion and
        // wall spawn points the boss picks.
        Engine.Seed(7);
        HashSet<float> wallPoints = new HashSet<float>();
        // The first 0.1 s lets the boss begin. After that, each loop step reads the state 5 s
        // later, at 5.1 s, 10.1 s and so on up to 30.1 s.
        Play.Seconds(0.1f);
        for (int i = 0; i < 6; i++)
        {
            Play.Seconds(5f);
            WallController wall = GameObject.FindGameObjectsWithTag("Wall").Last().GetComponent<WallController>();
            // The two wall spawn points are at 20 and 40, so x = 30 tells them apart. A wall is
            // still taken to be from 20 if it has moved up to 10 units right, and to be from 40 if
            // it has moved up to 10 units left.
            float from = wall.transform.position.x < 30f ? 20f : 40f;
            wallPoints.Add(from);
            // A wall must move toward the other spawn point: right from 20 and left from 40.
            Assert.Equal(from == 20f ? Vector2.right : Vector2.left, wall.moveDirection);
            // At 10.1 s no Enemy-tagged object may exist yet.
            if (i == 1) Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        }
        // With seed 7, the walls must have used both wall points at least once over the six
        // checks.
        Assert.Equal(2, wallPoints.Count);
        GameObject[] minions = GameObject.FindGameObjectsWithTag("Enemy");
        // By 30.1 s there are four minions. The first two listed must stand exactly on the spawn
        // points at x 0 and 10, in either order.
        Assert.Equal(4, minions.Length);
        Assert.Equal(new[] { 0f, 10f }, minions.Take(2).Select(m => m.transform.position.x).OrderBy(x => x));
    }

    [Fact]
    public void SummonerLogsAnErrorWhenUnset()
    {
        // The boss has no prefabs and no spawn points set. Over 15.1 s it must log both
        // unset-field errors and not throw.
        Play.Scene(() => Play.Object("boss", 0f, 0f).AddComponent<Boss>());
        string log = Play.Log(() => Play.Seconds(15.1f));
        Assert.Contains("未设置墙的预制体或生成点！", log);
        Assert.Contains("未设置小怪预制体或生成点！", log);
    }

    [Fact]
    public void SummonerDropsThirteenHoldsFifteenSecondsAndReturns()
    {
        BossMovement boss = null;
        Play.Scene(() => boss = Play.Object("boss", 0f, 20f).AddComponent<BossMovement>());
        // One frame runs before StartFalling, so that the boss has had its first update at y 20.
        Engine.Frame();
        boss.StartFalling();
        Play.Seconds(7f);
        // The drop is 20 − 7 = 13 units. After 7 s the boss must be exactly at 7, not merely near
        // it.
        Assert.Equal(7f, boss.transform.position.y);
        Play.Seconds(14f);
        // At 21 s it is still held at 7.
        Assert.Equal(7f, boss.transform.position.y);
        Play.Seconds(1.5f);
        float rising = boss.transform.position.y;
        // By 22.5 s it has started back up.
        Assert.True(rising > 7f);
        boss.StartFalling();
        Play.Seconds(0.5f);
        // A second StartFalling call while the boss is rising must not turn it around: half a
        // second later it is higher still.
        Assert.True(boss.transform.position.y > rising);
        Play.Seconds(6f);
        // At 29 s the boss must be back exactly at its start height of 20.
        Assert.Equal(20f, boss.transform.position.y);
    }

    [Fact]
    public void DashingBossDashesTowardAFarPlayerOnly()
    {
        GameObject boss = null, player = null;
        Play.Scene(() =>
        {
            player = Play.Object("player", 10f, 0f, "Player");
            boss = Play.Object("boss", 0f, 0f);
            Play.Body(boss, 0f);
            boss.AddComponent<BossDash>();
            boss.AddComponent<BossBehavior>();
        });
        // The player starts 10 units away. By 3.1 s the boss is dashing at 10 units/s, and a
        // localScale.x of −1 is the facing expected for a dash toward +x.
        Play.Seconds(3.1f);
        Assert.Equal(10f, boss.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(-1f, boss.transform.localScale.x);
        Play.Seconds(0.3f);
        Assert.Equal(0f, boss.GetComponent<Rigidbody2D>().velocity.x);
        // After 0.3 s of dashing at 10 units/s, the boss has covered 10 × 0.3 = 3 units. It must
        // have stopped at x ≈ 3, within 0.2.
        Assert.Equal(3f, boss.transform.position.x, 0.2f);

        // The player at x 6 is now only 3 units from the boss at x 3. Over the next 3 s the boss
        // must not dash, so the dash needs a gap above 3.
        player.transform.position = new Vector3(6f, 0f, 0f);
        Play.Seconds(3f);
        Assert.Equal(0f, boss.GetComponent<Rigidbody2D>().velocity.x);
        Assert.Equal(3f, boss.transform.position.x, 0.2f);
    }

    [Fact]
    public void LaserBossFiresTeleportsBehindTheHeroAndDropsWarnedBalls()
    {
        mhero hero = null;
        BossController boss = null;
        Play.Scene(() =>
        {
            Play.Ground(50f, 0f, 100f);
            hero = Play.Hero(50f, 1f);
            // A large maximum keeps the hero alive through 40 s of attacks, so damage can be
            // summed at the end.
            hero.h.maxHealth = 10000;
            boss = Play.Object("boss", 60f, 1f).AddComponent<BossController>();
            boss.hero = hero.gameObject;
            boss.shootPoint = boss.transform;
            boss.ballshoot1 = Play.Object("b1", 40f, 10f).transform;
            boss.ballshoot2 = Play.Object("b2", 60f, 10f).transform;
            boss.laser1Prefab = Prefab("laser1", "Untagged", 10f);
            boss.laser1Prefab.AddComponent<Laser1>();
            boss.laserPrefab = Prefab("laser", "Untagged", 10f);
            boss.laserPrefab.AddComponent<Laser>().hs = hero.h;
            boss.ballPrefab = Prefab("ball", "ball");
            boss.TrianglePrefab = Prefab("triangle");
        });
        // Seed 3 fixes the boss's random attack choices for the 2400 frames below.
        Engine.Seed(3);
        HashSet<float> balls = new HashSet<float>();
        bool warned = false, teleported = false;
        int lasers = 0;
        for (int i = 0; i < 40 * 60; i++)
        {
            Engine.Frame();
            // Three triangle clones at once count as the warning. Every ball seen later in the
            // loop requires that warning to have happened.
            if (Clones("triangle").Count == 3) warned = true;
            foreach (GameObject ball in Clones("ball", "ball"))
            {
                Assert.True(warned);
                // Each ball clone must be at y 20 on every frame in which it is seen, and its x is
                // recorded.
                Assert.Equal(20f, ball.transform.position.y);
                balls.Add(ball.transform.position.x);
            }
            // Exact x 46 is the teleport spot: 4 units past the hero at 50, on the side away from
            // the boss's start at 60.
            teleported |= boss.transform.position.x == 46f;
            lasers = Mathf.Max(lasers, Clones("laser").Count);
        }
        // The balls must use exactly three x positions: the two shoot points at 40 and 60 and the
        // hero's x of 50.
        Assert.Equal(new HashSet<float> { 40f, 50f, 60f }, balls);
        Assert.True(teleported);
        Assert.True(lasers > 0);
        // Everything the hero lost must be a whole multiple of 24, and some loss must have
        // happened.
        Assert.Equal(0, (hero.h.maxHealth - hero.h.currentHealth) % 24);
        Assert.True(hero.h.currentHealth < hero.h.maxHealth);

        hero.transform.position = new Vector3(20f, 1f, 0f);
        boss.transform.position = new Vector3(60f, 1f, 0f);
        // With the hero moved 40 units away, the boss left at 60 must not teleport for 20 s.
        Play.Seconds(20f);
        Assert.Equal(60f, boss.transform.position.x);
    }

    [Fact]
    public void GravityBossWarnsStrikesShakesFlipsAndJumps()
    {
        bossbehave boss = null;
        mhero hero = null;
        Transform view = null;
        Play.Scene(() =>
        {
            Play.Ground(0f, -1f, 40f);
            hero = Play.Hero(0f, 0f);
            hero.gameObject.AddComponent<hero>();
            GameObject go = Play.Object("boss", 5f, 0f, "boss1");
            Play.Body(go);
            boss = go.AddComponent<bossbehave>();
            boss.prefab1 = Prefab("warning", "warning");
            boss.prefab1.AddComponent<SpriteRenderer>();
            boss.prefab1.AddComponent<warning>();
            boss.prefab = Prefab("light", "Untagged", 1f);
            boss.prefab.AddComponent<light>();
            boss.projectilePrefab = Prefab("mout", "Untagged", 1f);
            boss.projectilePrefab.AddComponent<mout>().rspeed = 10f;
            boss.firePoint = Play.Object("fire", 0f, -5f).transform;
            boss.firePoint1 = Play.Object("fire1", 0f, 5f).transform;
            // fire sits below at y −5 and fire1 above at y 5. The objects named target and target1
            // are only placed in the scene, by name.
            boss.fixedY = 3f;
            Play.Object("target", 0f, 0f);
            Play.Object("target1", 0f, 2f);
            view = Play.Object("camera", 0f, 0f, "MainCamera").transform;
            view.gameObject.AddComponent<Camera>();
            view.gameObject.AddComponent<camerashake>();
        });
        // One frame lets the scene's behaviours run before the key presses are checked.
        Engine.Frame();
        Play.Press(KeyCode.I);
        Assert.True(boss.isflipped);
        Assert.Equal(-1f, boss.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Equal(-8f, hero.jumpForce);
        Assert.Equal(-1f, hero.rb.gravityScale);
        Play.Press(KeyCode.I);
        Assert.False(boss.isflipped);

        // This wait is computed from Time.time, so the clock lands at 8.05 s however many frames
        // the earlier presses used.
        Play.Seconds(8f - Time.time + 0.05f);
        Assert.InRange(boss.transform.position.x, -8f, -2f);
        Play.Seconds(1.1f);
        // 1.1 s later the camera must have left the origin, which is the shake.
        Assert.NotEqual(Vector3.zero, view.position);
        Play.Seconds(1f);
        GameObject strike = Clones("mout").Single();
        Assert.True(boss.isskill);
        // Exactly one strike clone exists, the boss is in its skill, and the strike has moved up
        // from the lower fire point at y −5.
        Assert.True(strike.transform.position.y > -5f);
        Play.Press(KeyCode.I);
        Assert.False(boss.isflipped);
        Play.Seconds(0.5f);
        // The hero's health must read 60 at this point.
        Assert.Equal(60, hero.h.currentHealth);
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("warning"));
        float[] warned = GameObject.FindGameObjectsWithTag("warning").Select(w => w.transform.position.x).ToArray();
        Play.Seconds(1.5f);
        Assert.Empty(GameObject.FindGameObjectsWithTag("warning"));
        // Once the warnings are gone, lights must stand at exactly the x positions the warnings
        // had, in the same order. The camera must be back at the origin.
        Assert.Equal(warned, Clones("light").Select(l => l.transform.position.x));
        Assert.Equal(Vector3.zero, view.position);

        Play.Seconds(3f);
        Assert.False(boss.isskill);
        Play.Press(KeyCode.I);
        Play.Seconds(5f);
        GameObject falling = Clones("mout").Single();
        // While flipped, the single strike must be between y 2 and 5, so it has left the upper
        // fire point at y 5.
        Assert.True(falling.transform.position.y < 5f && falling.transform.position.y > 2f);

        Play.Scene(() => (hero = Play.Hero(0f, 0f)).gameObject.AddComponent<hero>());
        Engine.Frame();
        Play.Press(KeyCode.I);
        Assert.Equal(-1f, hero.rb.gravityScale);
    }

    [Fact]
    public void BossHealthBarsAndTheSceneAfterDeath()
    {
        bosshps boss = null;
        Image bar = null;
        mhero hero = null;
        // Each fight scene reassigns bar, boss and hero to the objects of the scene just loaded.
        // The later asserts therefore read the second fight's objects once fight1 is running.
        System.Action fight(string tag) => () => { bar = Play.Bar(200f); boss = Play.BossHealth(tag, 3f, 1f, bar); Play.Ground(0f, 0f, 20f); hero = Play.Hero(0f, 1f); };
        Play.Scenes(("fight", fight("boss")), ("fight1", fight("boss1")), ("1.75", () => { }), ("3", () => { }));
        Engine.Frame();
        boss.TakeDamage(400);
        boss.UpdateHealthBar();
        // The bar is 200 wide. After 400 damage, 200 × 600 / 1000 = 120, which fits a maximum
        // health of 1000.
        Assert.Equal(120f, bar.rectTransform.rect.width, 3);
        // 1000 more damage must clamp health at 0, not go negative.
        boss.TakeDamage(1000);
        Assert.Equal(0, boss.currentHealth);
        Play.Seconds(0.9f);
        Assert.Equal("fight", SceneManager.GetActiveScene().name);
        Play.Seconds(0.2f);
        // The scene must still be "fight" at 0.9 s after death and be "1.75" by 1.1 s. So a
        // "boss"-tagged death loads "1.75" after about one second.
        Assert.Equal("1.75", SceneManager.GetActiveScene().name);

        Engine.Load("fight1");
        Engine.Frame();
        Play.Press(KeyCode.J);
        Play.Seconds(0.6f);
        // One melee hit (J) takes 40: 1000 − 40 = 960, and the bar is 200 × 0.96 = 192.
        Assert.Equal(960, boss.currentHealth);
        Assert.Equal(192f, bar.rectTransform.rect.width, 3);
        boss.TakeDamage(960);
        Play.Seconds(1.1f);
        // Killing the "boss1"-tagged boss leads to scene "3" instead.
        Assert.Equal("3", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BossHealthClampsAtZeroAndSetsTheOneBar()
    {
        BossHealth boss = null;
        Image bar = null;
        Play.Scene(() =>
        {
            bar = Play.Bar(400f);
            new GameObject("ui").AddComponent<BossUIManager>().hpMask = bar;
            boss = Play.Object("boss", 0f, 0f).AddComponent<BossHealth>();
        });
        // The second manager is added after the first scene's setup has run. After one frame it
        // must have been destroyed, which the Object == operator reports as null.
        BossUIManager second = new GameObject("ui2").AddComponent<BossUIManager>();
        Engine.Frame();
        Assert.True(second == null);
        boss.TakeDamage(250);
        // The bar is 400 wide. After 250 damage, 400 × 750 / 1000 = 300, so the one remaining
        // manager's hpMask follows a maximum of 1000.
        Assert.Equal(300f, bar.rectTransform.rect.width, 3);
        boss.TakeDamage(2000);
        Assert.Equal(0, boss.currentHealth);
        // 2000 damage clamps health at 0, and the bar shrinks to 0 width.
        Assert.Equal(0f, bar.rectTransform.rect.width, 3);
    }
}
