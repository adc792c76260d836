using UnityEngine;

public class dead : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    
    /// <summary>
    /// Deals 100 to the player on contact but does not update the health bar.
    /// </summary>
    public void OnCollisionEnter2D(Collision2D collision)
    {
        // 检查碰撞对象是否是玩家（需确保玩家有 "Player" 标签）
        if (collision.gameObject.CompareTag("Player"))
        {
            // 获取玩家的 mhero 组件
            mhero heroScript = collision.gameObject.GetComponent<mhero>();
            // 从玩家物体上获取 HealthSystem 组件
            if (heroScript != null)
            {
                HealthSystem healthSystem = heroScript.GetComponent<HealthSystem>();
                if (healthSystem != null)
                {
                    healthSystem.TakeDamage(100); // 扣除生命值
                }
                else
                {
                    Debug.LogError("未找到 HealthSystem 组件！");
                }
            }
            else
            {
                Debug.LogError("未找到 mhero 组件！");
            }
        }
    }

}
