/*
 * Fires a projectile when J is pressed while heroScript is in ranged combat mode. Each accepted
 * press starts the cooldown, sets the hero's isAttacking flag and the Attack animation trigger,
 * spawns the projectile after attackDelay and clears isAttacking 0.1 s later. The projectile's
 * direction comes from the fire point's Y rotation.
 */
using System.Collections;
using UnityEngine;

public class RangedAttack : MonoBehaviour
{
    public GameObject projectilePrefab; // 远程攻击预制体
    public Transform firePoint; // 发射点
    public float attackCooldown = 1f; // 攻击冷却时间
    public float attackDelay = 0.5f; // 攻击延迟时间
    /// <summary>
    /// This starts at 0, so no attack is accepted until attackCooldown seconds of game time have
    /// passed.
    /// </summary>
    private float lastAttackTime; // 上次攻击时间

    private mhero heroScript; // 获取 mhero 脚本
    private Animator anim;
    void Start()
    {
        heroScript = GetComponent<mhero>(); // 获取 mhero 脚本
        if (heroScript == null)
        {
            Debug.LogError("未找到 mhero 脚本！");
        }
        anim = GetComponentInChildren<Animator>(); // 获取动画组件

        if (anim == null)
        {
            Debug.LogError("未找到 Animator 组件！");
        }
    }

    void Update()
    {
        // 检测 J 键按下
        if (Input.GetKeyDown(KeyCode.J))
        {
            TryAttack();
        }
    }

    void TryAttack()
    {
        // 检查当前是否为远程模式且冷却时间已过
        if (heroScript.currentCombatMode == mhero.CombatMode.Ranged && Time.time >= lastAttackTime + attackCooldown)
        {
            StartCoroutine(DelayedAttack());
            // The cooldown counts from the key press, not from the shot; with defaults the shot
            // lands at 0.5 s and the next press is accepted at 1 s.
            lastAttackTime = Time.time;
        }
    }

    IEnumerator DelayedAttack()
    {
        // 设置 isAttacking 为 true
        heroScript.isAttacking = true;

        // 触发攻击动画

        if (anim != null)
        {
            anim.SetTrigger("Attack");
        }


        Debug.Log("开始攻击，等待 0.5 秒...");

        // 等待攻击延迟时间
        yield return new WaitForSeconds(attackDelay);

        // 在延迟后执行攻击
        PerformRangedAttack();
        // This runs as its own coroutine, so isAttacking stays true for about attackDelay plus 0.1
        // s, which is 0.6 s with defaults.
        StartCoroutine(ResetAttackState());
    }

    void PerformRangedAttack()
    {
        if (projectilePrefab == null || firePoint == null)
        {
            Debug.LogError("未设置远程攻击预制体或攻击点！");
            return;
        }

        // 生成子弹
        GameObject projectile = Instantiate(projectilePrefab, firePoint.position, firePoint.rotation);
        Projectile projectileScript = projectile.GetComponent<Projectile>();

        if (projectileScript != null)
        {
            // 获取人物朝向
            Vector2 direction = CalculateDirection(firePoint.rotation.eulerAngles.y);

            // 设置子弹方向
            projectileScript.SetDirection(direction);
        }
        else
        {
            Debug.LogError("远程攻击预制体缺少 Projectile 脚本！");
        }

        Debug.Log("远程攻击！");
    }

    // 延迟 0.1 秒后将 isAttacking 设置为 false
    IEnumerator ResetAttackState()
    {
        yield return new WaitForSeconds(0.1f);
        heroScript.isAttacking = false;
        Debug.Log("攻击结束，isAttacking 设置为 false");
    }

    // 计算子弹方向
    Vector2 CalculateDirection(float rotationY)
    {
        // 将角度归一化到 0-360 度范围内
        rotationY = NormalizeAngle(rotationY);

        // 根据归一化后的角度判断朝向
        if (rotationY != -180f)
        {
            return Vector2.right; // 朝右
        }
        else if (rotationY == -180f)
        {
            return Vector2.left; // 朝左
        }
        else
        {
            Debug.LogWarning("未知的旋转角度！");
            return Vector2.right;
        }
    }

    // 将角度归一化到 0-360 度范围内
    float NormalizeAngle(float angle)
    {
        // C# % keeps the sign of the left operand, so -90 stays -90 and is then shifted to 270,
        // while 450 becomes 90.
        angle = angle % 360f;
        if (angle < 0f)
        {
            angle += 360f;
        }
        return angle;
    }
}
