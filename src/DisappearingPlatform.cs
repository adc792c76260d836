/*
 * Hides a platform after the Player has stood on it for disappearTime, blinking it during the last
 * second. Touching starts the timer and leaving resets it; RespawnPlatform restores the saved
 * start position, full colour and active state.
 */
using UnityEngine;

public class DisappearingPlatform : MonoBehaviour
{
    public float disappearTime = 2f; // 平台消失前的等待时间
    private bool isPlayerOnPlatform = false; // 玩家是否在平台上
    private float timer = 0f; // 计时器
    private Vector3 initialPosition; // 平台的初始位置
    private bool isDestroyed = false; // 平台是否已经被销毁

    void Start()
    {
        // 记录平台的初始位置
        initialPosition = transform.position;
    }

    void Update()
    {
        if (isPlayerOnPlatform && !isDestroyed)
        {
            // 玩家站在平台上，开始计时
            timer += Time.deltaTime;

            // 闪烁逻辑
            if (timer >= disappearTime - 1f) // 在消失前 1 秒开始闪烁
            {
                // 使用 Mathf.PingPong 实现闪烁效果
                float alpha = Mathf.PingPong(Time.time * 10f, 1f); // 闪烁速度
                // Time.time times 10 makes alpha go from 0 to 1 and back every 0.2 s.
                gameObject.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, alpha);
            }

            if (timer >= disappearTime)
            {
                // 达到指定时间，销毁平台
                DestroyPlatform();
            }
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            isPlayerOnPlatform = true;
            timer = 0f; // 重置计时器
        }
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            isPlayerOnPlatform = false;
            timer = 0f; // 重置计时器
        }
    }

    void DestroyPlatform()
    {
        isDestroyed = true; // 标记平台为已销毁
        // A deactivated object gets no Update, so only an outside call to RespawnPlatform can
        // bring it back.
        gameObject.SetActive(false); // 禁用平台
    }

    // 重新生成平台的方法
    public void RespawnPlatform()
    {
        isDestroyed = false;
        gameObject.SetActive(true); // 重新启用平台
        transform.position = initialPosition; // 重置平台位置
        gameObject.GetComponent<SpriteRenderer>().color = Color.white;
    }
}
