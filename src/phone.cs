using UnityEngine;

public class phone : MonoBehaviour
{
    public float speed = 10f; // 移动速度
    public float lifetime = 2f; // 存活时间

    public float timer;
    

    

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Moves along local -X through Translate, so rotation at spawn sets the world direction.
        Vector3 direction = new Vector3(-1f, 0, 0);
        timer += Time.deltaTime;
        if (timer > lifetime)
        {
            // Destroy waits until the end of the frame, so the last Translate still runs.
            Destroy(gameObject); // 自毁
            
        }
        transform.Translate(direction * speed * Time.deltaTime);
    }
    
    
    
    /// <summary>
    /// A hit needs a Player tag, an mhero and a HealthSystem on the same object; it deals 100 but
    /// does not update the health bar.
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
