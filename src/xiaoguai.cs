/*
 * Runs a melee enemy that patrols back and forth, chases the Player tag within 1.5 units and
 * attacks when the player is within attackRange and in front of it. Each turn is rate-limited by
 * fliptimer and stuns the enemy for 0.5 s, during which Update does nothing else. An attack sets
 * the animation flag, damages the target's HealthSystem once after 0.49 s if the player is still
 * close and in front, and ends after 1 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class xiaoguai : MonoBehaviour
{
    Animator anim;
    public float walkspeed = 3f;

    public float time;
    public float w = 1f;
    public float smoothTime = 0.3f;
    public bool faceright = true;
    public Transform target;
    public Rigidbody2D rb;
    public Vector2 currentpos;
    public bool isfind;
    public float timer;
    public bool isattack;

    // 攻击参数
    public float attackRange = 1f;
    public float attackCooldown = 2f;
    public float attackDamage = 10f;
    private float attackTimer;
    private bool canAttack = true;
    private GameObject player;

    public HealthSystem hp;
    public float fliptimer;
    public bool canflip = true;
    bool isMoving;
    bool isStunned;
    float stunTimer;
    public float currenthp = 30f; // 初始血量为 30
    public float distanceToPlayer;
    bool canDealDamage = true;
    void Start()
    {
        anim = gameObject.GetComponent<Animator>();
        player = GameObject.FindGameObjectWithTag("Player");
        rb = GetComponent<Rigidbody2D>();
        currentpos = rb.position;
        // target must be assigned in the Inspector before this runs, since its HealthSystem is
        // read here; Update then replaces target with the tagged Player every frame.
        hp = target.GetComponent<HealthSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        target = GameObject.FindGameObjectWithTag("Player")?.transform;
        if (target == null)
        {
            Debug.LogError("未找到 Player 对象！请确保 Player 对象存在并设置了正确的 Tag。");
            return;
        }
        if (isStunned)
        {
            stunTimer += Time.deltaTime;
            if (stunTimer >= 0.5f)
            {
                isStunned = false;
                stunTimer = 0;
            }
            // The timers also pause during the stun, so after a turn the next one needs 0.5 s of
            // stun plus 1 s of fliptimer, 1.5 s in all.
            return; // 眩晕时不执行其他逻辑
        }
        AnimatorControllers();
        // 攻击计时
        attackTimer += Time.deltaTime;
        fliptimer += Time.deltaTime;
        if (fliptimer >= 0.5f)
        {
            canflip = true;
        }
        // 检测是否可以攻击
        if (player != null && CanAttackPlayer())
        {
            AttackPlayer();
        }

        // 攻击冷却
        if (!canAttack && attackTimer >= attackCooldown)
        {
            // canAttack is re-armed once attackTimer reaches attackCooldown, 2 s with defaults;
            // CanAttackPlayer clears it again on later frames while the player is behind.
            canAttack = true;
        }
        // Damage lands once per attack, in the first frame past 0.49 s. canDealDamage blocks
        // repeats until ResetAttackState re-arms it.
        if(isattack && canDealDamage && attackTimer>0.49f)
        {
            Debug.Log("1");
            canDealDamage = false;
            CheckAndDealDamage();
        }
        if (isfind == false && isattack == false)
        {
            randomWalk();

        }
        else if (isfind == true && isattack == false)
        {
            // A player at the same x counts as being to the left, which gives -1.
            float direction = target.position.x - transform.position.x > 0 ? 1 : -1;

            rb.velocity = new Vector3(direction * walkspeed, 0, 0);

            if (rb.velocity.x < 0 && faceright == true)
            {
                rb.velocity = new Vector3(direction * walkspeed, 0, 0);
                Flip();

            }
            else if (rb.velocity.x > 0 && faceright == false)
            {
                rb.velocity = new Vector3(direction * walkspeed, 0, 0);
                Flip();
            }
            if (rb.velocity.x < 0 && faceright == true)
            {

                Flip();

            }
        }

    }
    // 随机行走逻辑

    public void randomWalk()
    {
        time += Time.deltaTime;
        // The patrol direction w reverses every 2 s; for example, walkspeed 3 gives velocity 3,
        // then -3 after the switch.
        if (time >= 2)
        {
            time = 0;
            w = -w;
            Flip();
        }
        rb.velocity = new Vector2(w * walkspeed, 0);
        // Turns to match the velocity; if Flip is still on cooldown it zeroes the velocity
        // instead, so the enemy stands still until a turn is allowed.
        if (rb.velocity.x < 0 && faceright == true)
        {
            Flip();

        }
        else if (rb.velocity.x > 0 && faceright == false)
        {
            Flip();
        }
    }
    private void AnimatorControllers()
    {
        isMoving = rb.velocity.x != 0;
        anim.SetBool("isattack", isattack);
        anim.SetBool("isMoving", isMoving);
    }

    public void Flip()
    {

        // A turn needs fliptimer of at least 1 s; the canflip flag set after 0.5 s in Update is
        // not enough on its own.
        if (fliptimer >= 1f && canflip == true && isStunned == false)
        {
            isStunned = true;
            faceright = !faceright;
            transform.Rotate(0f, 180f, 0f);
            canflip = false;
            fliptimer = 0;

        }
        else
        {
            rb.velocity = Vector2.zero;
        }

    }
    // 判断是否可以攻击玩家
    bool CanAttackPlayer()
    {
        distanceToPlayer = Vector3.Distance(transform.position, player.transform.position);
        // isfind is refreshed here, so chasing starts below 1.5 units and stops beyond that
        // distance.
        if (distanceToPlayer < 1.5f)
        {
            isfind = true;
        }
        else
        {
            isfind = false;
        }
        // 判断玩家是否在敌人的视野范围内
        if (player.transform.position.x > transform.position.x && faceright == false)
        {
            canAttack = false;
        }
        else if (player.transform.position.x < transform.position.x && faceright == true)
        {
            canAttack = false;
        }
        // 判断距离是否在攻击范围内
        return distanceToPlayer <= attackRange && canAttack;
    }
    void CheckAndDealDamage()
    {
        // 检查距离是否仍然在攻击范围内
        distanceToPlayer = Vector3.Distance(transform.position, player.transform.position);
        if (distanceToPlayer < 1f)
        {
            bool isPlayerOnRight = player.transform.position.x < transform.position.x;
            bool isPlayerOnLeft = player.transform.position.x > transform.position.x;

            // Damage needs the enemy to face the player: the player at lower x while facing left,
            // or at higher x while facing right; exactly equal x deals no damage.
            if ((isPlayerOnRight && faceright == false) || (isPlayerOnLeft && faceright == true))
            {
                Debug.Log("玩家在攻击范围内，造成伤害！");

                hp.TakeDamage((int)attackDamage);
                hp.UpdateHealthBar();

            }
        }
    }
    // 攻击玩家
    void AttackPlayer()
    {
        Debug.Log("Enemy 攻击玩家！");
        isattack = true;
        canAttack = false;
        attackTimer = 0f;

        // 等待攻击动画完成
        StartCoroutine(ResetAttackState());
    }
    IEnumerator ResetAttackState()
    {
        // After 1 s the enemy leaves the attack state and can chase or patrol again.
        yield return new WaitForSeconds(1f);
        canDealDamage = true;
        isattack = false;
        
    }
    public void OnCollisionEnter2D(Collision2D collision)
    {
    }
    public void OnCollisionStay2D(Collision2D collision)
    {
    }
}
