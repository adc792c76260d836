/*
 * Sets horizontal velocity from the Horizontal axis each frame while keeping vertical speed. After
 * EnableTeleportAbility, pressing E moves the player teleportDistance units in the facing
 * direction read from heroScript, limited by a cooldown.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public float moveSpeed = 5f; // 玩家移动速度
    bool hasTeleportAbility = false; // 是否获得瞬移能力
    public float teleportDistance = 3f; // 瞬移距离
    public float teleportCooldown = 2f; // 瞬移冷却时间
    /// <summary>
    /// Starting at negative infinity lets the first teleport pass the cooldown check at any time.
    /// </summary>
    private float lastTeleportTime = -Mathf.Infinity; // 上次瞬移时间

    private Rigidbody2D rb;
    public mhero heroScript;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        // 玩家左右移动
        float moveInput = Input.GetAxis("Horizontal");
        rb.velocity = new Vector2(moveInput * moveSpeed, rb.velocity.y);
        if(hasTeleportAbility && Input.GetKeyDown(KeyCode.E))
        {
            TryTeleport();
            
        }
    }

    // 获得瞬移能力
    public void EnableTeleportAbility()
    {
        hasTeleportAbility = true;
    }

    // 尝试瞬移
    void TryTeleport()
    {
        if (Time.time - lastTeleportTime >= teleportCooldown)
        {
            TeleportForward();
            // The time is stored only on success, so presses during cooldown don't extend the
            // wait; with a 2 s cooldown, a teleport at 5 s allows the next one from 7 s.
            lastTeleportTime = Time.time;
        }
        else
        {
            Debug.Log("瞬移冷却中...");
        }
    }

    // 向前瞬移
    void TeleportForward()
    {
        // 获取前进方向
        Vector2 direction = heroScript.faceright ? Vector2.right : Vector2.left;

        // 计算瞬移后的位置
        Vector2 newPosition = (Vector2)transform.position + direction * teleportDistance;

        // 设置玩家位置
        transform.position = newPosition;

        Debug.Log("玩家瞬移！");
    }
}
