/*
 * Checks platforms, boats, traps, a gun and the xiaoguai minion by building each one in a fresh
 * scene and stepping the test engine forward. Many assertions compare against formulas of
 * Time.time, such as sine, PingPong or linear motion, so they hold whatever frame count a step
 * lands on. The other checks use HealthSystem damage, destruction through Unity's overloaded null
 * comparison, or counts of tagged objects. Play.Scene resets the frame time to 1/60 s, so a change
 * to Engine.FrameTime has to come after it.
 */
using UnityEngine;
using Xunit;

public class WorldTests
{
    /// <summary>
    /// A tagged Player with a gravity body and a 1x1 box, which is what the platforms and boats
    /// react to.
    /// </summary>
    static GameObject Player(float x, float y)
    {
        GameObject player = Play.Object("player", x, y, "Player");
        Play.Body(player);
        Play.Box(player, 1f, 1f);
        return player;
    }

    [Fact]
    public void DisappearingPlatformBlinksThenVanishesAndRespawns()
    {
        DisappearingPlatform platform = null;
        MovingPlatform moving = null;
        Play.Scene(() =>
        {
            GameObject go = Play.Object("platform", 0f, 0f);
            Play.Box(go, 4f, 1f);
            go.AddComponent<SpriteRenderer>();
            platform = go.AddComponent<DisappearingPlatform>();
            // The player starts on the platform's top, so standing contact begins at once.
            Player(0f, 1f);
            moving = Play.Object("moving", 10f, 5f).AddComponent<MovingPlatform>();
        });
        // After 0.5 s the platform is still fully opaque. MovingPlatform rises and falls as 5 +
        // 2·sin(2t) about its start height.
        Play.Seconds(0.5f);
        Assert.Equal(1f, platform.GetComponent<SpriteRenderer>().color.a);
        Assert.Equal(5f + Mathf.Sin(Time.time * 2f) * 2f, moving.transform.position.y, 4);
        Play.Seconds(1f);
        float alpha = platform.GetComponent<SpriteRenderer>().color.a;
        // By 1.5 s the alpha follows PingPong(10t, 1), and it is expected to be somewhere below
        // full. By 2.1 s the platform is inactive.
        Assert.Equal(Mathf.PingPong(Time.time * 10f, 1f), alpha, 4);
        Assert.NotEqual(1f, alpha);
        Play.Seconds(0.6f);
        Assert.False(platform.gameObject.activeSelf);

        // Moving the platform first shows that RespawnPlatform puts back the start position
        // (0,0,0) and alpha 1, not just the active flag.
        platform.transform.position = new Vector3(3f, 3f, 0f);
        platform.RespawnPlatform();
        Assert.True(platform.gameObject.activeSelf);
        Assert.Equal(Vector3.zero, platform.transform.position);
        Assert.Equal(1f, platform.GetComponent<SpriteRenderer>().color.a);
    }

    [Fact]
    public void BoatsShuttleAndCarryAHeroAtDeckHeight()
    {
        boat ferry = null;
        boat1 other = null;
        GameObject hero = null;
        Play.Scene(() =>
        {
            hero = Player(0f, 1f);
            ferry = Play.Object("boat", 0f, 0f).AddComponent<boat>();
            Play.Box(ferry.gameObject, 3f, 1f);
            ferry.Hero = hero;
            // The ferry is handed both the hero and the hero's body to carry.
            ferry.rb = hero.GetComponent<Rigidbody2D>();
            other = Play.Object("boat1", 20f, 0f).AddComponent<boat1>();
        });
        Play.Seconds(1f);
        // The ferry moves about 3 units in the first second and the hero keeps its x. After 2 s
        // the ferry is near x 4. boat1 has moved from 20 to about 24.
        Assert.Equal(3f, ferry.transform.position.x, 0.1f);
        Assert.Equal(ferry.transform.position.x, hero.transform.position.x, 0.1f);
        Play.Seconds(1f);
        Assert.Equal(4f, ferry.transform.position.x, 0.1f);
        Assert.Equal(24f, other.transform.position.x, 0.1f);

        // Lifting the hero to y 10 with zero gravity takes it off the deck. Its x then stays fixed
        // while the ferry heads back below 3.
        hero.transform.position = new Vector3(hero.transform.position.x, 10f, 0f);
        hero.GetComponent<Rigidbody2D>().gravityScale = 0f;
        hero.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        float x = hero.transform.position.x;
        Play.Seconds(0.5f);
        Assert.Equal(x, hero.transform.position.x);
        Assert.True(ferry.transform.position.x < 3f);
    }

    [Fact]
    public void EachTrapTakesItsOwnAmountOnContact()
    {
        HealthSystem health = null;
        Play.Scene(() =>
        {
            Play.Ground(0f, 0f, 40f);
            health = Play.Hero(0f, 1f).h;
            // A maximum of 1000 keeps the hero alive through every hit below, so each difference
            // is the full amount.
            health.maxHealth = 1000;
        });
        Engine.Frame();

        // Puts a 1x1 trap with a sprite on the hero and lets one frame of contact happen. It turns
        // the trap off if it still exists, then runs 30 more frames and returns the health lost
        // over that span.
        int Hit(string tag, bool trigger, System.Action<GameObject> make)
        {
            GameObject trap = Play.Object("trap", health.transform.position.x, health.transform.position.y, tag);
            Play.Box(trap, 1f, 1f, trigger);
            trap.AddComponent<SpriteRenderer>();
            make(trap);
            int before = health.currentHealth;
            Engine.Frame();
            if (trap) trap.SetActive(false);
            Engine.Frames(30);
            return before - health.currentHealth;
        }

        Assert.Equal(50, Hit("Untagged", false, t => t.AddComponent<dici>().hp = health));
        Assert.Equal(100, Hit("Untagged", false, t => t.AddComponent<dici2>().hp = health));
        Assert.Equal(100, Hit("Untagged", false, t => t.AddComponent<dead>()));
        Assert.Equal(100, Hit("Untagged", false, t => t.AddComponent<phone>()));
        // light and Laser use trigger boxes. The "ball" and "he" tags deal damage with no script
        // on the trap at all.
        Assert.Equal(15, Hit("Untagged", true, t => t.AddComponent<light>()));
        Assert.Equal(24, Hit("Untagged", true, t => t.AddComponent<Laser>().hs = health));
        Assert.Equal(15, Hit("ball", false, t => { }));
        Assert.Equal(100, Hit("he", false, t => { }));
        GameObject wall = null;
        // The wall is expected to destroy itself on contact, which the null check then confirms.
        Assert.Equal(40, Hit("Wall", false, t => (wall = t).AddComponent<WallController>()));
        Assert.True(wall == null);
        // A plain untagged box with no script is the baseline and deals no damage.
        Assert.Equal(0, Hit("Untagged", false, t => { }));
    }

    [Fact]
    public void TrapsMoveAsTheirScriptsSay()
    {
        dici spikes = null;
        dici2 shooter = null;
        ddicii grower = null;
        PendulumTrap pendulum = null;
        GameObject chain = null, hammer = null, pivot = null;
        phone flyer = null;
        Play.Scene(() =>
        {
            spikes = Play.Object("dici", 0f, 0f).AddComponent<dici>();
            GameObject shot = Play.Object("dici2", 5f, 0f);
            shot.AddComponent<SpriteRenderer>();
            shooter = shot.AddComponent<dici2>();
            grower = Play.Object("ddicii", 10f, 0f).AddComponent<ddicii>();
            pendulum = Play.Object("pendulum", 15f, 5f).AddComponent<PendulumTrap>();
            pivot = Play.Object("pivot", 15f, 5f);
            chain = Play.Object("chain", 15f, 4f);
            hammer = Play.Object("hammer", 16f, 1f);
            Play.Set(pendulum, "pivotPoint", pivot.transform);
            Play.Set(pendulum, "chainAnchor", chain.transform);
            Play.Set(pendulum, "hammer", hammer.transform);
            flyer = Play.Object("phone", 20f, 0f).AddComponent<phone>();
        });
        Play.Seconds(0.5f);
        // At 0.5 s the spikes follow 16·PingPong(0.8t, 1) and the phone moves left at 10 units per
        // second from x 20. The pendulum swings as 45·sin(t) degrees.
        Assert.Equal(16f * Mathf.PingPong(Time.time * 0.8f, 1f), spikes.transform.position.y, 3);
        Assert.Equal(20f - 10f * Time.time, flyer.transform.position.x, 2);
        Assert.Equal(45f * Mathf.Sin(Time.time), pendulum.transform.rotation.eulerAngles.z, 2);
        // From the pivot (15,5) to the hammer (16,1) the offset is (1,-4). atan2 gives about
        // -75.96°, and subtracting 90 gives -165.96. Adding 360 brings this to about 194.04, the
        // 0–360 form that eulerAngles reports.
        Assert.Equal(Mathf.Atan2(-4f, 1f) * Mathf.Rad2Deg - 90f + 360f, chain.transform.rotation.eulerAngles.z, 2);
        Assert.InRange(grower.transform.localScale.y, 0.4f, 0.6f);

        Play.Seconds(3.5f);
        // By 4 s the phone has been destroyed.
        Assert.True(flyer == null);
        float highest = 0f, faintest = 1f, smallest = 2f;
        // Over 30 frames the shooter has to rise to between 7 and 12, fade below full alpha and
        // come back to y 0 at full alpha. The grower has to shrink below scale 1 at some point.
        for (int i = 0; i < 30; i++)
        {
            Engine.Frame();
            highest = Mathf.Max(highest, shooter.transform.position.y);
            faintest = Mathf.Min(faintest, shooter.GetComponent<SpriteRenderer>().color.a);
            smallest = Mathf.Min(smallest, grower.transform.localScale.y);
        }
        Assert.InRange(highest, 7f, 12f);
        Assert.True(faintest < 1f);
        Assert.Equal(0f, shooter.transform.position.y);
        Assert.Equal(1f, shooter.GetComponent<SpriteRenderer>().color.a);
        Assert.True(smallest < 1f);
    }

    [Fact]
    public void BulletFiresBurstsOfSixThenPauses()
    {
        Play.Scene(() =>
        {
            // The prefab is tagged "ball" so that each fired copy can be counted with
            // FindGameObjectsWithTag.
            GameObject shot = Engine.Prefab("shot");
            shot.tag = "ball";
            bullet gun = Play.Object("gun", 0f, 0f).AddComponent<bullet>();
            gun.projectilePrefab = shot;
            gun.firePoint = gun.transform;
        });
        // Six shots exist by 3.7 s. None are added over the next 5 s, and a seventh appears 0.8 s
        // after that.
        Play.Seconds(3.7f);
        Assert.Equal(6, GameObject.FindGameObjectsWithTag("ball").Length);
        Play.Seconds(5f);
        Assert.Equal(6, GameObject.FindGameObjectsWithTag("ball").Length);
        Play.Seconds(0.8f);
        Assert.Equal(7, GameObject.FindGameObjectsWithTag("ball").Length);
    }

    [Fact]
    public void WarningFadesAndLightsAndWallsExpire()
    {
        Renderer sign = null;
        GameObject glow = null;
        WallController wall = null;
        Play.Scene(() =>
        {
            GameObject go = Play.Object("warning", 0f, 0f);
            sign = go.AddComponent<SpriteRenderer>();
            go.AddComponent<warning>();
            Play.Hero(30f, 0f);
            glow = Play.Object("light", 5f, 0f);
            glow.AddComponent<light>();
            wall = Play.Object("wall", 10f, 0f).AddComponent<WallController>();
            wall.moveDirection = Vector2.left;
        });
        // 50 frames at 1/60 s is about 0.83 s, by which point the warning's material alpha is
        // expected to be near 0.5. The wall moves left at 5 units per second from x 10.
        Engine.Frames(50);
        Assert.Equal(0.5f, sign.material.color.a, 2);
        Assert.Equal(10f - 5f * Time.time, wall.transform.position.x, 2);
        // After 103 frames in total, about 1.72 s, the warning has been destroyed.
        Engine.Frames(53);
        Assert.True(sign == null);
        // The light is gone by about 3.2 s while the wall still exists. The wall is gone by about
        // 5.2 s.
        Play.Seconds(1.5f);
        Assert.True(glow == null);
        Assert.False(wall == null);
        Play.Seconds(2f);
        Assert.True(wall == null);
    }

    [Fact]
    public void MinionPatrolsAndTurnsEveryTwoSeconds()
    {
        xiaoguai minion = null;
        // The hero stands 30 units away so the minion only patrols.
        Play.Scene(() => { Play.Ground(0f, 0f, 80f); minion = Play.Minion(0f, Play.Hero(30f, 1f).transform); });
        Play.Seconds(1f);
        // The minion patrols at speed 3 to the right for its first two seconds. By 2.2 s it has
        // reversed, stopped facing right and turned 180° about y.
        Assert.Equal(3f, minion.rb.velocity.x, 3);
        Assert.True(minion.faceright);
        Play.Seconds(1.2f);
        Assert.Equal(-3f, minion.rb.velocity.x, 3);
        Assert.False(minion.faceright);
        Assert.Equal(180f, minion.transform.rotation.eulerAngles.y, 3);
    }

    [Fact]
    public void MinionChasesThenStrikesOnceHalfASecondIn()
    {
        xiaoguai minion = null;
        HealthSystem health = null;
        // The hero starts 1.3 units from the minion. This action is reused so the second run
        // builds the same fight.
        System.Action fight = () => { Play.Ground(0f, 0f, 80f); health = Play.Hero(1.3f, 1f).h; minion = Play.Minion(0f, health.transform); };
        Play.Scene(fight);
        // Within 0.1 s the minion has found the hero and moved toward it. By 0.4 s it is
        // attacking, but no damage has landed yet.
        Play.Seconds(0.1f);
        Assert.True(minion.isfind);
        Assert.True(minion.transform.position.x > 0.1f);
        Play.Seconds(0.3f);
        Assert.True(minion.isattack);
        Assert.Equal(100, health.currentHealth);
        // The 10 damage lands between 0.4 s and 0.9 s, and nothing more follows during the next
        // second.
        Play.Seconds(0.5f);
        Assert.Equal(90, health.currentHealth);
        Play.Seconds(1f);
        Assert.Equal(90, health.currentHealth);

        Play.Scene(fight);
        // The frame time has to be set after Play.Scene, which resets it. At 25 frames per second
        // one second still gives exactly one strike.
        Engine.FrameTime = 1f / 25f;
        Play.Seconds(1f);
        Assert.Equal(90, health.currentHealth);
    }

    [Fact]
    public void MinionFacingAwayTurnsBeforeItStrikes()
    {
        xiaoguai minion = null;
        HealthSystem health = null;
        Play.Scene(() =>
        {
            Play.Ground(0f, 0f, 80f);
            health = Play.Hero(0.8f, 1f).h;
            minion = Play.Minion(0f, health.transform);
            // Starting turned away from a hero 0.8 units to its right, the minion is expected to
            // face right without striking in the first 1.9 s. It lands its 10 damage by 3.4 s.
            minion.faceright = false;
        });
        Play.Seconds(1.9f);
        Assert.Equal(100, health.currentHealth);
        Assert.True(minion.faceright);
        Play.Seconds(1.5f);
        Assert.Equal(90, health.currentHealth);
    }
}
