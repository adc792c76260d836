/*
 * Dashes the boss along x toward the Player-tagged object for dashDuration seconds, only when no
 * dash is running and the player is farther than minDistance on x. The player is looked up once in
 * Start, and isDashing keeps dash coroutines from overlapping.
 */
using UnityEngine;

public class BossDash : MonoBehaviour
{
    [Header("冲刺参数")]
    [SerializeField] private float dashSpeed = 10f;       // 冲刺速度
    [SerializeField] private float dashDuration = 0.3f;   // 冲刺持续时间
    [SerializeField] private float minDistance = 5f;      // 触发冲刺的最小距离

    public Transform playerTarget;        // 玩家目标
    private Rigidbody2D rb;               // 刚体组件
    private bool isDashing;               // 冲刺状态标志

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        FindPlayer();
    }

    // 执行水平冲刺（仅X轴方向）
    public void PerformHorizontalDash()
    {
        if (!isDashing && PlayerInRange())
        {
            StartCoroutine(DashRoutine());
        }
    }

    // 冲刺协程
    System.Collections.IEnumerator DashRoutine()
    {
        isDashing = true;

        float deltaX = playerTarget.position.x - transform.position.x;
        // Normalizing (deltaX, 0) gives (1, 0) or (-1, 0), so distance never changes the speed; a
        // deltaX of 0 gives zero velocity.
        Vector2 dashDirection = new Vector2(deltaX, 0).normalized;

        if (deltaX > 0)
        {
            // Scale is set to exactly ±1, overwriting any other size; a player on the right gives
            // -1.
            transform.localScale = new Vector3(-1, 1, 1);
        }
        else
        {
            transform.localScale = new Vector3(1, 1, 1);
        }


        // 设置冲刺速度
        rb.velocity = dashDirection * dashSpeed;
        rb.gravityScale = 0f; // 禁用重力防止下坠

        // 等待冲刺持续时间

        yield return new WaitForSeconds(dashDuration);

        // 结束冲刺
        rb.velocity = Vector2.zero;
        rb.gravityScale = 0f;
        // isDashing clears only here, so requests during the dashDuration wait are ignored.
        isDashing = false;
    }

    // 查找玩家目标
    private void FindPlayer()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        if (player != null)
        {
            playerTarget = player.transform;
        }
        else
        {
            Debug.LogError("未找到带有Player标签的对象！");
        }
    }

    // 检查是否在冲刺范围内（X轴距离）
    private bool PlayerInRange()
    {
        if (playerTarget == null) return false;
        float xDistance = Mathf.Abs(playerTarget.position.x - transform.position.x);
        // True only beyond minDistance: with 5, an x gap of 6 allows a dash and 4 does not.
        return xDistance > minDistance;
    }

    // 可视化冲刺范围
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        // The radius is minDistance, the x gap the player must exceed.
        Gizmos.DrawWireSphere(transform.position, minDistance);
    }
}
