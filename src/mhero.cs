/*
 * Controls the player character: movement and facing, jumping based on a three-ray ground test, a
 * wall-contact flag, melee attacks with a delayed hit, a combat-mode toggle, and damage from
 * tagged collisions. Update first pushes last frame's state into the Animator, then moves, jumps,
 * toggles mode and tests walls before it handles attack input. In melee mode, a J press starts an
 * attack whose hit lands 0.5 s later on at most one target in range. Targets are tried by tag in
 * order: "boss", "Enemy", then "boss1".
 */
using UnityEngine;
using UnityEngine.SceneManagement; // 引入场景管理命名空间

public class mhero : MonoBehaviour
{
    private BossMovement BossMovement;
    
    // 设置英雄的移动速度
    public float hspeed = 0.5f;
    /// <summary>
    /// This is the upward speed Jump sets. The hero script negates it when gravity is inverted.
    /// </summary>
    public float jumpForce = 8f;
    /// <summary>
    /// This is the length of every ground and wall raycast, not a radius.
    /// </summary>
    public float groundCheckRadius = 5f;

    [SerializeField] private bool isMoving; // 用于检测角色是否在移动
    
    public Boss boss;  // 引用Boss类实例
    
    public bool isalive = true;

    public LayerMask groundLayer;
    public Transform groundCheck;
    public Rigidbody2D rb;

    public bool faceright;

    public bool isGrounded;
    public bool isClimbing;
    public bool isAttacking;
    public float attackTimer;
    private int comboCount;

    public HealthSystem h;

    private Animator anim;
    
    //攻击的控制逻辑
    private float attackCooldown = 1f;
    /// <summary>
    /// canAttack is cleared on each attack and set again once attackTimer reaches attackCooldown.
    /// </summary>
    private bool canAttack = true;

    //切换的变量
    public enum CombatMode
    {
        Melee, //近战
        Ranged, //远程
    }
    
    // 声明当前所处的战斗模式
    public CombatMode currentCombatMode;

    // 初始化函数
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        anim = GetComponentInChildren<Animator>();
        // 如果未指定Boss实例，尝试查找
        if (boss == null)
        {
            boss = FindObjectOfType<Boss>();
            if (boss == null)
            {
                Debug.LogError("未找到 Boss 实例！");
            }
        }
        BossMovement = FindObjectOfType<BossMovement>();
    }

    // 更新函数，每帧调用一次
    void Update()
    {
        AnimatorControllers();
        // 处理角色左右移动
        HandleMovement();

        // 处理角色跳跃
        HandleJump();
        
        HandleCombatModeSwitch();

        //爬墙
        Climb();
        
        //动画相关
        anim.updateMode = AnimatorUpdateMode.UnscaledTime;

        //退出游戏按键
        if (Input.GetKeyDown(KeyCode.P))
        {
            Application.Quit();
        }

        //重开游戏按键
        if (Input.GetKeyDown(KeyCode.R))
        {
            Restart();
        }
        

        // attackTimer always runs. It is reset to 0 only when a new attack starts.
        attackTimer +=Time.deltaTime;
        // 处理角色攻击
        if (Input.GetKeyDown(KeyCode.J))
        {
            if (currentCombatMode == CombatMode.Melee) // 仅在近战模式下执行近战攻击
            {
                // Both flags are needed: isAttacking covers the 0.5 s hit window, and canAttack
                // covers the full 1 s cooldown.
                if (!isAttacking && canAttack)
                {
                    isAttacking = true;
                    attackTimer = 0f;
                    canAttack = false;
                }

            }
        }
        
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("boss");
        foreach (GameObject enemy in enemies)
        {
            // 计算玩家和敌人的距离
            float distance = Vector3.Distance(
                transform.position,
                enemy.transform.position
            );

            // Damage lands on the first frame at least 0.5 s after J. Clearing isAttacking and
            // breaking limits each attack to one target across all three loops, because the later
            // loops also require isAttacking.
            if (distance <= 5 && attackTimer >= 0.5f && isAttacking)
            {
                // 在攻击范围内可以执行攻击操作
                Debug.Log("造成伤害");
                enemy.GetComponent<bosshps>().TakeDamage(40);
                enemy.GetComponent<bosshps>().UpdateHealthBar();
                isAttacking = false;
                break;
            }
        }
        
        GameObject[] enemiesxiaoguai = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject xiaoyao in enemiesxiaoguai)
        {
            // 计算玩家和敌人的距离
            float distance = Vector3.Distance(
                transform.position,
                xiaoyao.transform.position
            );

            // Small enemies must be within 1 unit; the boss loops allow 5.
            if (distance <= 1 && attackTimer >= 0.5f && isAttacking)
            {
                // 在攻击范围内可以执行攻击操作
                xiaoyao.GetComponent<xiaoguai>().currenthp -= 10;
                if (xiaoyao.GetComponent<xiaoguai>().currenthp <= 0)
                {
                    Destroy(xiaoyao);
                    // The counter is static, so kills from any mhero add to one shared total.
                    XiaoguaiCounter.deathCount++;
                    Debug.Log(XiaoguaiCounter.deathCount);
                    // 添加空值检查
                    if (XiaoguaiCounter.deathCount == 4&&this.BossMovement!=null)
                    {
                        // On the fourth kill the boss starts falling and the count starts over.
                        this.BossMovement.StartFalling();  // 触发掉落
                        XiaoguaiCounter.deathCount = 0; // 重置计数器
                    }
                }

                isAttacking = false;
                break;
            }
        }
        
        GameObject[] enemies1 = GameObject.FindGameObjectsWithTag("boss1");
        foreach (GameObject enemy in enemies1)
        {
            // 计算玩家和敌人的距离
            float distance = Vector3.Distance(
                transform.position,
                enemy.transform.position
            );

            if (distance <= 5 && attackTimer >= 0.5f && isAttacking)
            {
                // 在攻击范围内可以执行攻击操作
                Debug.Log("造成伤害");
                enemy.GetComponent<bosshps>().TakeDamage(40);
                enemy.GetComponent<bosshps>().UpdateHealthBar2();
                isAttacking = false;
                break;
            }
        }
        
        // These checks run after the hit loops, so a hit can still land on the frame attackTimer
        // reaches 0.5. For example, with J at t=0 the hit comes at 0.5, the window closes at 0.5,
        // and the next J is accepted at 1.0.
        if (!canAttack && attackTimer >=attackCooldown)
        {
            canAttack = true;
        }
        if (attackTimer >= 0.5)
        {
            isAttacking = false;
        }
    }
    /// <summary>
    /// This runs first in Update, so the Animator gets flags computed in the previous frame.
    /// </summary>
    void AnimatorControllers()
    {
        //判断是否在移动
        if (Mathf.Abs(rb.velocity.x) > 0.1f)
        {
            isMoving = true;
        }
        else
        {
            isMoving = false;
        }
        
        anim.SetFloat("yVelocity", rb.velocity.y);
        anim.SetBool("isMoving",isMoving);
        anim.SetBool("isGrounded", isGrounded);
        anim.SetBool("isAttacking", isAttacking);
        anim.SetBool("isClimbing", isClimbing);
        anim.SetBool("isalive", isalive);
    }

    void Climb()
    {
        // 判定右侧是否有墙
        bool rightHit = Physics2D.Raycast(
            transform.position, 
            Vector2.right,  // 强制水平射线方向（独立于角色朝向）
            groundCheckRadius, 
            groundLayer
        );

// 判定左侧是否有墙
        bool leftHit = Physics2D.Raycast(
            transform.position, 
            Vector2.left,   // 强制水平射线方向（独立于角色朝向）
            groundCheckRadius, 
            groundLayer
        );

        // Climbing means a groundLayer hit within groundCheckRadius on either side, whatever the
        // facing.
        if (rightHit||leftHit)
        {
            isClimbing = true;
        }
        else
        {
            isClimbing = false;
        }
    }
    
    
    

    // 处理角色的移动逻辑
    void HandleMovement()
    {
        // 获取水平输入值（用于移动）
        if (!isAttacking)
        {
            rb.velocity = new Vector2(Input.GetAxisRaw("Horizontal") * hspeed, rb.velocity.y);
        } else if (isAttacking)
        {
            // During an attack only horizontal speed is zeroed; falling and jumping continue.
            rb.velocity = new Vector2(0f,rb.velocity.y);
        }
        

        // 控制角色翻转（面向左右方向）
        if (rb.velocity.x < 0 && faceright)
        {
            // Facing follows the sign of velocity. Zero velocity keeps the current facing.
            Flip();
        }
        else if (rb.velocity.x > 0 && !faceright)
        {
            Flip();
        }
    }

    // 处理角色跳跃的逻辑
    void HandleJump()
    {
        // 检测角色是否在地面
        isGrounded = Physics2D.Raycast(transform.position, -transform.up, groundCheckRadius, groundLayer) |
                    Physics2D.Raycast(transform.position, Vector2.right, groundCheckRadius, groundLayer) |
                     Physics2D.Raycast(transform.position, Vector2.left, groundCheckRadius, groundLayer);

        // 如果角色在地面并且按下跳跃键，则进行跳跃
        if (Input.GetKeyDown(KeyCode.Space) && isGrounded)
        {
            // Grounded means any of three rays hits groundLayer: down along -transform.up, which
            // turns with the body, or left or right. So standing beside a wall also allows a jump.
            Jump();
        }
    }
    
  
    void HandleCombatModeSwitch()
    {
        // 按下Q键切换战斗模式
        if (Input.GetKeyDown(KeyCode.Q))
        {
            SwitchCombatMode();
        }
    }

    void SwitchCombatMode()
    {
        // 简单状态切换
        if (currentCombatMode == CombatMode.Melee)
        {
            currentCombatMode = CombatMode.Ranged;
            Debug.Log("切换到远程模式");
        }
        else
        {
            currentCombatMode = CombatMode.Melee;
            Debug.Log("切换到近战模式");
        }
    }

    // 角色翻转函数
    void Flip()
    {
        faceright = !faceright;
        // A 180° turn about Y mirrors the sprite and its children.
        transform.Rotate(0f, 180f, 0f);
    }

    // 角色跳跃函数
    void Jump()
    {
        // This sets vertical speed rather than adding to it, so every jump starts with the same
        // upward speed.
        rb.velocity = new Vector2(rb.velocity.x, jumpForce);
    }

    // 重新加载当前场景以重开游戏
    public void Restart()
    {
        // Reloads the active scene by build index. Static fields such as deathCount are not part
        // of the scene and keep their values.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        isalive = true;
    }
    
    public static class XiaoguaiCounter
    {
        public static int deathCount = 0; // 全局共享的计数器
    }

    /// <summary>
    /// Each tag is checked on its own: ball 15, he 100, Wall 40. Field h must be assigned for any
    /// of these.
    /// </summary>
    public void OnCollisionEnter2D(Collision2D collision)
    {
        // 判断碰撞对象的标签是否为"ball"
        if (collision.gameObject.CompareTag("ball"))
        {
            // 被"ball"击中时扣除生命值
            h.TakeDamage(15);
            h.UpdateHealthBar();
        }

        if (collision.gameObject.CompareTag("he"))
        {
            h.TakeDamage(100);
            h.UpdateHealthBar();
            Debug.Log(1);
        }

        if (collision.gameObject.CompareTag("Wall"))
        {
            h.TakeDamage(40);
            h.UpdateHealthBar();
            Debug.Log(1);
        }
    }
}
