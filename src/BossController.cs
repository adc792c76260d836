/*
 * Runs the boss's attack loop: after each pause it picks one of three attacks at random and starts
 * it as its own coroutine, without waiting for it to finish. The laser attacks set the boss's
 * facing from the sign of its x scale and fire a Laser1, then 0.8 s later a Laser, both spawned
 * temp units along x. The teleport attack first jumps beside the hero if that spot lies within x
 * 32..74. The ball attack flashes triangles twice and then spawns balls 10 units higher. dir_hero
 * is scratch state that shoot and TeleportRoutine both write.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class BossController : MonoBehaviour
{
    [Header("水平偏移距离")]
    public float temp = 5f;

    public GameObject laserPrefab;
    public GameObject laser1Prefab;
    public GameObject ballPrefab;
    public GameObject TrianglePrefab;

    public Transform shootPoint;
    public Transform ballshoot1;
    public Transform ballshoot2;

    [Header("攻击设置")]
    public float shootInterval = 1f;
    public float actionInterval = 3f;
    public float laserSpeed = 10f;

    [Header("闪现设置")]
    public GameObject hero;
    public float dis = 4f;


    /// <summary>
    /// Holds the last computed facing sign; shoot and TeleportRoutine each overwrite it before
    /// reading it.
    /// </summary>
    private float dir_hero = -1f;

    void Start()
    {
        // 启动攻击协程
        StartCoroutine(ActionRoutine());
    }

    IEnumerator ActionRoutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(actionInterval);


            // The int overload excludes 3, so x is 0, 1 or 2 with equal chance.
            int x = Random.Range(0, 3);

            switch (x) // 随机选择行为
            {
                case 0: StartCoroutine(shoot()); break;
                case 1: StartTeleport(); break;
                case 2: StartCoroutine(ball()); break;
            }
            // The int overload gives the next pause as 3, 4 or 5 seconds; the Inspector value only
            // sets the first wait.
            actionInterval = Random.Range(3, 6);
        }
    }

    IEnumerator ball()
    {
        // Positions are copied once, so the later y shifts move these local points, not the spawn
        // transforms.
        Vector3 posi1 = ballshoot1.position;
        GameObject tri1_1 = Instantiate(TrianglePrefab, posi1, ballshoot1.rotation);
        Vector3 posi2 = ballshoot2.position;
        GameObject tri2_1 = Instantiate(TrianglePrefab, posi2, ballshoot2.rotation);

        // The third spot is under the hero's current x at ballshoot1's height; storing it in a
        // Vector2 drops z, which is 0 again when passed to Instantiate.
        Vector2 posi3 = new Vector3(this.hero.transform.position.x, posi1.y, 0);
        GameObject tri3_1 = Instantiate(TrianglePrefab, posi3, ballshoot2.rotation);
        yield return new WaitForSeconds(0.1f);
        Destroy(tri1_1);
        Destroy(tri2_1);
        Destroy(tri3_1);

        GameObject tri1_2 = Instantiate(TrianglePrefab, posi1, ballshoot1.rotation);
        GameObject tri2_2 = Instantiate(TrianglePrefab, posi2, ballshoot2.rotation);
        GameObject tri3_2 = Instantiate(TrianglePrefab, posi3, ballshoot2.rotation);
        yield return new WaitForSeconds(0.1f);
        Destroy(tri1_2);
        Destroy(tri2_2);
        Destroy(tri3_2);

        // Example: with ballshoot1 at y 2, its ball appears at y 12 and is destroyed 1.6 s later.
        posi1.y += 10;
        posi2.y += 10;
        posi3.y += 10;

        GameObject ball1 = Instantiate(ballPrefab, posi1, ballshoot1.rotation);
        GameObject ball2 = Instantiate(ballPrefab, posi2, ballshoot2.rotation);
        GameObject ball3 = Instantiate(ballPrefab, posi3, ballshoot2.rotation);
        yield return new WaitForSeconds(1.6f);
        Destroy(ball1);
        Destroy(ball2);
        Destroy(ball3);
    }

    IEnumerator shoot()
    {
        // Only the sign of the x difference is kept: hero to the right gives +1, and the negation
        // below stores -1, so the boss's x scale turns negative.
        Vector3 direction = this.hero.transform.position - transform.position;
        dir_hero = direction.x;

        if (dir_hero > 0)
        {
            dir_hero = 1;
        }
        else
        {
            dir_hero = -1;
        }
        dir_hero = (-1f) * dir_hero;

        // Keeps the scale's size and replaces only its sign; ShootLaser1 and ShootLaser read this
        // sign afterwards to pick the direction.
        transform.localScale = new Vector3(dir_hero * Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
        ShootLaser1();
        yield return new WaitForSeconds(0.8f);
        ShootLaser();
    }

    void ShootLaser1()
    {
        Vector2 direction;
        if (transform.localScale.x > 0)
        {
            direction = new Vector2(1, 0);
        }
        else
        {
            direction = new Vector2(-1, 0);
        }

        Vector3 position1 = this.shootPoint.position;
        // Subtracting direction.x * temp shifts the spawn against the direction: with (-1, 0) and
        // temp 5, x grows by 5.
        position1 = position1 - direction[0] * new Vector3(temp, 0, 0);

        GameObject laser = Instantiate(laser1Prefab, position1, shootPoint.rotation);
        laser.GetComponent<Laser1>().Initialize(direction);
    }
    void ShootLaser()
    {
        Vector2 direction;
        if (transform.localScale.x > 0)
        {
            direction = new Vector2(1, 0);
        }
        else
        {
            direction = new Vector2(-1, 0);
        }

        Vector3 position = this.shootPoint.position;

        position = position - direction[0] * new Vector3(temp, 0, 0);

        GameObject laser = Instantiate(laserPrefab, position, shootPoint.rotation);
        laser.GetComponent<Laser>().Initialize(laserSpeed, direction);

    }

    void StartTeleport()
    {
        StartCoroutine(TeleportRoutine());
    }

    IEnumerator TeleportRoutine()
    {
        Vector3 hero_pos = this.hero.transform.position;
        // The facing sign comes from the hero's x scale; a scale of 0 counts as -1.
        dir_hero = this.hero.transform.localScale.x;

        if (dir_hero > 0)
        {
            dir_hero = 1;
        }
        else
        {
            dir_hero = -1;
        }

        // Example: hero at x 50 with positive scale and dis 4 gives 46; with negative scale it
        // gives 54.
        hero_pos.x = hero_pos.x - dir_hero * dis;


        // A target outside 32..74 skips the jump and falls back to the shoot attack from the
        // current spot.
        if (hero_pos.x > 74 || hero_pos.x < 32)
        {
            StartCoroutine(shoot());
        }
        else
        {
            transform.position = new Vector3(hero_pos.x, transform.position.y, transform.position.z);
            // The boss takes the sign opposite to the hero's scale; the 0.3 s wait falls between
            // the jump and the first laser.
            dir_hero = (-1f) * dir_hero;
            transform.localScale = new Vector3(dir_hero * Mathf.Abs(transform.localScale.x), transform.localScale.y, transform.localScale.z);
            yield return new WaitForSeconds(0.3f);
            ShootLaser1();
            yield return new WaitForSeconds(0.8f);
            ShootLaser();
        }
    }
}
