/*
 * Moves a wall in moveDirection at moveSpeed, destroying it after lifetime seconds or when it
 * touches the Player.
 */
using UnityEngine;

public class WallController : MonoBehaviour
{
    public float moveSpeed = 5f; // 墙的移动速度
    public int damage = 40; // 墙的伤害值
    /// <summary>
    /// Boss overwrites this right after spawning, before the first Update moves the wall.
    /// </summary>
    public Vector2 moveDirection = Vector2.right; // 墙的移动方向，默认为向右
    public float lifetime = 5f; // 墙的存活时间

    private float timer;

    void Update()
    {
        // 向指定方向移动
        transform.Translate(moveDirection * moveSpeed * Time.deltaTime);

        // 更新计时器
        timer += Time.deltaTime;
        if (timer >= lifetime)
        {
            Destroy(gameObject); // 超过生命周期后销毁墙
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player")) // 检测玩家
        {
            Destroy(gameObject); // 碰到玩家后销毁墙
        }
    }
}
