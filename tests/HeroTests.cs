using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Tests for the player scripts: running, turning and jumping on the arrow keys and Space, climbing
/// only against ground-layer objects, quitting and reloading on P and R, melee and ranged hits,
/// health limits, respawning after death, checkpoint saving and the teleport pickup. Each test
/// builds a scene with the Play helpers, drives keys with Play.Press or Engine.Hold, and advances
/// time with frames or seconds. Static counters and saved preferences outlast a scene, and the
/// tests that depend on them either reset them first or rely on that carry-over.
/// </summary>
public class HeroTests
{
    [Fact]
    public void ArrowsRunAndTurnTheHeroAndSpaceJumpsFromGround()
    {
        mhero hero = null;
        Play.Scene(() => { Play.Ground(0f, 0f, 40f); hero = Play.Hero(0f, 1f); });
        Play.Press(KeyCode.RightArrow, 60);
        Assert.Equal(hero.hspeed, hero.rb.velocity.x, 3);
        // After 60 frames of holding right, the velocity must equal hspeed and the hero must have
        // moved between 0.45 and 0.5 units.
        Assert.InRange(hero.transform.position.x, 0.45f, 0.5f);
        Assert.True(hero.GetComponent<Animator>().GetBool("isMoving"));
        Assert.False(hero.isClimbing);

        Play.Press(KeyCode.LeftArrow);
        Assert.False(hero.faceright);
        // Turning left rotates the hero to y 180 rather than flipping its scale.
        Assert.Equal(180f, hero.transform.rotation.eulerAngles.y, 3);

        Play.Press(KeyCode.Space);
        // A jump from the ground sets the vertical velocity to exactly jumpForce.
        Assert.Equal(hero.jumpForce, hero.rb.velocity.y, 3);
    }

    [Fact]
    public void OnlyGroundLayerCountsForJumpingAndClimbing()
    {
        mhero hero = null;
        GameObject wall = null;
        Play.Scene(() =>
        {
            // The floor is built with Play.Box on a plain object, not with Play.Ground, so it is
            // not on the ground layer.
            Play.Box(Play.Object("floor", 0f, 0f), 40f, 1f);
            hero = Play.Hero(0f, 1f);
            wall = Play.Ground(3f, 1f, 1f, 4f);
            // The climbable wall is built inactive so that it plays no part until the second half
            // of the test.
            wall.SetActive(false);
        });
        Engine.Frames(10);
        Play.Press(KeyCode.Space);
        Assert.False(hero.isGrounded);
        // Standing on a non-ground floor, Space must not launch the hero: it is not grounded and
        // its vertical speed is not positive.
        Assert.True(hero.rb.velocity.y <= 0f);

        wall.SetActive(true);
        Engine.Frames(2);
        // Two frames after the ground-layer wall is switched on next to the hero, climbing must
        // start and be passed to the animator.
        Assert.True(hero.isClimbing);
        Assert.True(hero.GetComponent<Animator>().GetBool("isClimbing"));
    }

    [Fact]
    public void PQuitsAndRReloadsTheRunningScene()
    {
        mhero hero = null;
        Play.Scenes(("0", () => { }), ("level", () => { Play.Ground(0f, 0f, 40f); hero = Play.Hero(0f, 1f); }));
        Engine.Load("level");
        Engine.Frame();
        Play.Press(KeyCode.P);
        // P asks the host to quit. Engine.QuitCalled records the request.
        Assert.True(Engine.QuitCalled);

        mhero first = hero;
        Play.Press(KeyCode.R);
        Assert.Equal("level", SceneManager.GetActiveScene().name);
        // R must reload the active "level" scene. The old hero is destroyed, so it compares equal
        // to null, and a new Player-tagged object is found.
        Assert.True(first == null);
        Assert.NotNull(GameObject.FindWithTag("Player"));
    }

    [Fact]
    public void MeleeHitsTheBossAndTheFourthKillDropsTheSummoner()
    {
        // The kill count is static and is carried between tests, so it is zeroed first. That makes
        // the fourth kill below the one that counts.
        mhero.XiaoguaiCounter.deathCount = 0;
        mhero hero = null;
        bosshps boss = null;
        Image bar = null;
        GameObject summoner = null;
        Play.Scene(() =>
        {
            Play.Ground(0f, 0f, 40f);
            hero = Play.Hero(0f, 1f);
            bar = Play.Bar(200f);
            boss = Play.BossHealth("boss", 4f, 1f, bar);
            summoner = Play.Object("summoner", 20f, 10f);
            summoner.AddComponent<BossMovement>();
        });
        Engine.Frame();
        Play.Press(KeyCode.J);
        Play.Seconds(1.1f);
        // The boss is 4 units away, within melee range. One J hit takes it from 1000 to 960, and
        // its 200-wide bar to 192.
        Assert.Equal(960, boss.currentHealth);
        Assert.Equal(192f, bar.rectTransform.rect.width, 3);

        // The boss is moved out of reach, so the J presses below hit only the minions.
        boss.transform.position = new Vector3(30f, 1f, 0f);
        for (int i = 0; i < 4; i++)
        {
            xiaoguai minion = Play.Minion(0.5f, hero.transform);
            minion.walkspeed = 0f;
            // Each minion stands still with 10 health, and a single melee hit must destroy it.
            minion.currenthp = 10f;
            Play.Press(KeyCode.J);
            Play.Seconds(1.1f);
            Assert.True(minion == null);
        }
        Engine.Frames(10);
        // Ten frames after the fourth kill, the summoner must have started down from y 10.
        Assert.True(summoner.transform.position.y < 10f);
    }

    /// <summary>
    /// Gives the hero a RangedAttack whose shot prefab has a body, a 0.3 × 0.3 box and a
    /// Projectile. Shots are fired from the hero's own position.
    /// </summary>
    static void Ranged(mhero hero)
    {
        GameObject shot = Engine.Prefab("shot");
        Play.Body(shot, 0f);
        Play.Box(shot, 0.3f, 0.3f);
        shot.AddComponent<Projectile>();
        RangedAttack ranged = hero.gameObject.AddComponent<RangedAttack>();
        ranged.projectilePrefab = shot;
        ranged.firePoint = hero.transform;
    }

    [Fact]
    public void RangedShotHitsTheBossAndIsDestroyedOnGround()
    {
        mhero hero = null;
        bosshps boss = null;
        Play.Scene(() =>
        {
            Play.Ground(0f, 0f, 40f);
            // A ground block 1 wide and 3 tall at x −3 stands on the hero's left, to catch shots
            // fired that way.
            Play.Ground(-3f, 2f, 1f, 3f);
            hero = Play.Hero(0f, 1f);
            boss = Play.BossHealth("boss", 6f, 1f, Play.Bar(200f));
            Ranged(hero);
        });
        // Q comes first, then a one-second wait, before J is expected to fire a shot.
        Play.Press(KeyCode.Q);
        Play.Seconds(1f);
        Play.Press(KeyCode.J);
        Play.Seconds(0.45f);
        Assert.Null(GameObject.Find("shot(Clone)"));
        Play.Seconds(0.1f);
        // No shot exists at 0.45 s after J, and one exists at 0.55 s. So the shot appears between
        // those two times.
        Assert.NotNull(GameObject.Find("shot(Clone)"));
        Play.Seconds(0.6f);
        // The shot must hit the boss at x 6 for 25 (1000 → 975) and be gone by 1.15 s.
        Assert.Equal(975, boss.currentHealth);
        Assert.Null(GameObject.Find("shot(Clone)"));

        Play.Press(KeyCode.LeftArrow);
        Play.Press(KeyCode.J);
        Play.Seconds(0.6f);
        GameObject flying = GameObject.Find("shot(Clone)");
        Assert.True(flying.transform.position.x < 0f);
        Play.Seconds(0.4f);
        // A shot fired left passes x 0 and must be destroyed by the wall at x −3 within a second.
        // The boss keeps 975.
        Assert.True(flying == null);
        Assert.Equal(975, boss.currentHealth);
    }

    [Fact]
    public void ShotsWearDownMinionsHitTheSecondBossAndExpire()
    {
        mhero hero = null;
        xiaoguai minion = null;
        bosshps boss = null;
        Image bar = null;
        Play.Scene(() =>
        {
            Play.Ground(0f, 0f, 40f);
            hero = Play.Hero(0f, 1f);
            Ranged(hero);
            bar = Play.Bar(200f);
            boss = Play.BossHealth("boss1", -6f, 1f, bar);
            minion = Play.Minion(3f, hero.transform);
            minion.walkspeed = 0f;
            minion.currenthp = 20f;
        });
        Play.Press(KeyCode.Q);
        Play.Seconds(1f);
        Play.Press(KeyCode.J);
        Play.Seconds(1.1f);
        // Each shot takes 10 from the minion: 20 → 10, and the second shot destroys it.
        Assert.Equal(10f, minion.currenthp);
        Play.Press(KeyCode.J);
        Play.Seconds(1.1f);
        Assert.True(minion == null);

        Play.Press(KeyCode.LeftArrow);
        Play.Press(KeyCode.J);
        Play.Seconds(1.1f);
        Assert.Equal(975, boss.currentHealth);
        // The second boss's tag, "boss1", also takes 25 per shot: 975, and a bar of 200 × 0.975 =
        // 195.
        Assert.Equal(195f, bar.rectTransform.rect.width, 3);

        Play.Press(KeyCode.RightArrow);
        Play.Press(KeyCode.J);
        Play.Seconds(2.4f);
        Assert.NotNull(GameObject.Find("shot(Clone)"));
        Play.Seconds(0.2f);
        // With nothing to the right, the shot must still exist at 2.4 s after J and be gone by 2.6
        // s, so its lifetime lies between the two.
        Assert.Null(GameObject.Find("shot(Clone)"));
    }

    [Fact]
    public void DamageClampsHealCapsAndTheBarFollows()
    {
        HealthSystem health = null;
        Image bar = null;
        Play.Scene(() => { Play.Ground(0f, 0f, 40f); bar = Play.Bar(300f); health = Play.Hero(0f, 1f, bar).h; });
        Engine.Frame();
        health.TakeDamage(30);
        health.UpdateHealthBar();
        // The bar is 300 wide. After 30 damage, 300 × 70 / 100 = 210, which fits a maximum health
        // of 100.
        Assert.Equal(210f, bar.rectTransform.rect.width, 3);
        health.Heal(50);
        // Healing 50 from 70 must stop at the maximum of 100, not reach 120.
        Assert.Equal(100, health.currentHealth);
        health.TakeDamage(150);
        // 150 damage from 100 clamps at 0.
        Assert.Equal(0, health.currentHealth);
    }

    [Fact]
    public void DeathPausesOneRealSecondThenRespawnsAtTheCheckpoint()
    {
        mhero hero = null;
        GameObject platform = null;
        Play.Scene(() =>
        {
            Play.Ground(0f, 0f, 40f);
            hero = Play.Hero(0f, 1f);
            platform = Play.Object("platform", 5f, 3f);
            platform.AddComponent<SpriteRenderer>();
            hero.h.platforms = new[] { platform.AddComponent<DisappearingPlatform>() };
        });
        Engine.Frame();
        // The platform is switched off, and the hero is moved away from its start, so both must be
        // seen to return after the respawn.
        platform.SetActive(false);
        hero.transform.position = new Vector3(10f, 1f, 0f);
        hero.h.TakeDamage(100);
        Assert.True(hero.GetComponent<Animator>().GetBool("Die"));
        // Death sets the animator's Die bool and stops game time with a time scale of 0.
        Assert.Equal(0f, Time.timeScale);
        Engine.Frames(58);
        Assert.Equal(10f, hero.transform.position.x);
        Engine.Frames(3);
        Assert.Equal(1f, Time.timeScale);
        // Game time is stopped, so the respawn is timed by frames: not yet after 58 frames, and
        // done by 61. The hero must then be back at its start (0, 1), which is the checkpoint when
        // none was touched.
        Assert.Equal(new Vector3(0f, 1f, 0f), hero.transform.position);
        Assert.Equal(100, hero.h.currentHealth);
        Assert.True(hero.isalive);
        // The respawn restores full health and the alive flag, and reactivates the listed
        // platform.
        Assert.True(platform.activeSelf);
    }

    [Fact]
    public void ACheckpointSavedInOneStartIsLoadedByTheNext()
    {
        System.Action level = () =>
        {
            Play.Ground(0f, 0f, 40f);
            Play.Hero(0f, 1f);
            // The checkpoint is a 1 × 2 box at x 3 with id "cp". Five seconds of holding right
            // carry the hero into it.
            Play.Box(Play.Object("checkpoint", 3f, 1f), 1f, 2f, true).gameObject.AddComponent<CheckpointTrigger>().checkpointID = "cp";
        };
        Play.Scenes(("level", level));
        Engine.Hold(KeyCode.RightArrow);
        Play.Seconds(5f);

        // Engine.Reset followed by a fresh register and load acts as a new run. Only what the
        // checkpoint saved, read back through PlayerPrefs, can carry over.
        Engine.Reset();
        Engine.Register("level", level);
        Engine.Load("level");
        Engine.Frame();
        HealthSystem health = GameObject.FindWithTag("Player").GetComponent<HealthSystem>();
        // The private checkpointPosition of the new hero's HealthSystem must be the trigger's
        // position (3, 1, 0), and the saved id must be "cp".
        Assert.Equal(new Vector3(3f, 1f, 0f), Play.Get<Vector3>(health, "checkpointPosition"));
        Assert.Equal("cp", PlayerPrefs.GetString("CheckpointID"));
    }

    [Fact]
    public void ThePickupUnlocksATeleportOncePerCooldown()
    {
        mhero hero = null;
        Play.Scene(() =>
        {
            Play.Ground(0f, 0f, 40f);
            hero = Play.Hero(0f, 1f);
            hero.gameObject.AddComponent<PlayerController>().heroScript = hero;
            Play.Box(Play.Object("pickup", 2f, 1f), 0.5f, 0.5f, true).gameObject.AddComponent<TeleportAbilityTrigger>();
        });
        Engine.Frame();
        Play.Press(KeyCode.E);
        Engine.Frame();
        // Before the pickup, E must not move the hero.
        Assert.Equal(0f, hero.transform.position.x, 3);

        Play.Press(KeyCode.RightArrow, 20);
        Assert.Equal(5f, hero.rb.velocity.x, 3);
        // After 20 frames walking right at 5 units/s, the hero has reached the pickup at x 2, and
        // the pickup has been destroyed.
        Assert.Null(GameObject.Find("pickup"));
        Engine.Frame();
        float x = hero.transform.position.x;
        Play.Press(KeyCode.E);
        // The first E after the pickup moves the hero exactly 3 units forward. A second E straight
        // after must do nothing, because of the cooldown.
        Assert.Equal(x + 3f, hero.transform.position.x, 3);
        Play.Press(KeyCode.E);
        Assert.Equal(x + 3f, hero.transform.position.x, 3);
        Play.Seconds(2f);
        Play.Press(KeyCode.LeftArrow);
        Engine.Frame();
        x = hero.transform.position.x;
        Play.Press(KeyCode.E);
        // After 2 s, with the hero turned left, E moves it 3 units in the new facing direction.
        Assert.Equal(x - 3f, hero.transform.position.x, 3);
    }
}
