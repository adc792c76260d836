/*
 * Moves a bullet along the direction given by SetDirection and removes it after lifetime seconds.
 * On a hit it acts on the other object's layer: Player contacts are ignored, while the boss,
 * Ground, enemy and boss1 layers destroy the bullet, and the boss, boss1 and enemy layers also
 * take damage.
 */
using UnityEngine;

public class Projectile : MonoBehaviour
{
    public float speed = 10f; // 子弹速度
    public float lifetime = 2f; // 子弹存活时间
    private Vector2 direction; // 子弹方向

    void Start()
    {
        // 子弹存活一段时间后销毁
        Destroy(gameObject, lifetime);


    }

    void Update()
    {
        // 沿固定方向移动
        transform.Translate(direction * speed * Time.deltaTime);
    }

    // 设置子弹方向
    public void SetDirection(Vector2 newDirection)
    {
        direction = newDirection;
    }

    // 碰撞检测
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // 打印碰撞到的对象名称
        Debug.Log("碰撞对象: " + collision.gameObject.name + ", 层级: " + LayerMask.LayerToName(collision.gameObject.layer));

        // 检查是否碰撞到的是玩家
        if (collision.gameObject.CompareTag("Player"))
        {
            // 如果是玩家，不销毁子弹
            return;
        }

        // 检查是否碰撞到的是 Enemy 或 Ground
        if (collision.gameObject.layer == LayerMask.NameToLayer("boss")||
            collision.gameObject.layer == LayerMask.NameToLayer("Ground")||
            collision.gameObject.layer == LayerMask.NameToLayer("enemy")||
            collision.gameObject.layer == LayerMask.NameToLayer("boss1"))
        {
            Debug.Log("子弹碰撞到 Enemy 或 Ground，销毁子弹");
            // Destroy is deferred to the end of the frame, so the damage checks below still run
            // for this hit.
            Destroy(gameObject); // 碰撞后销毁
        }
        if(collision.gameObject.layer == LayerMask.NameToLayer("boss"))
        {
            // Objects on the boss layer take 25 damage per bullet, followed by a health-bar
            // refresh; boss1 below does the same but refreshes with UpdateHealthBar2.
            collision.gameObject.GetComponent<bosshps>().TakeDamage(25);
            collision.gameObject.GetComponent<bosshps>().UpdateHealthBar();
        }
        // Enemies lose 10 per bullet and are destroyed at zero or below; with 30 starting hp that
        // takes three hits.
        if(collision.gameObject.layer == LayerMask.NameToLayer("enemy"))
        {
            // 减少敌人血量
            collision.gameObject.GetComponent<xiaoguai>().currenthp -= 10f;
            // 如果敌人血量归零
            if (collision.gameObject.GetComponent<xiaoguai>().currenthp <= 0)
            {
                // 销毁敌人
                Destroy(collision.gameObject);
            }
            
        }
        if(collision.gameObject.layer == LayerMask.NameToLayer("boss1"))
        {
            collision.gameObject.GetComponent<bosshps>().TakeDamage(25);
            collision.gameObject.GetComponent<bosshps>().UpdateHealthBar2();
        }
    }
}
