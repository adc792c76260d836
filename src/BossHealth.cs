/*
 * Holds the boss's hit points, clamps damage at zero and pushes the remaining fraction to the
 * BossUIManager health bar after every change, logging death when health reaches zero.
 */
using UnityEngine;

public class BossHealth : MonoBehaviour
{
    public int maxHealth = 1000; // Boss的最大血量
    public int currentHealth; // 当前血量

    void Start()
    {
        currentHealth = maxHealth; // 初始化当前血量为最大血量
        UpdateHealthBar(); // 更新血条显示
    }

    // 受到伤害
    public void TakeDamage(int damage)
    {
        currentHealth -= damage;
        currentHealth = Mathf.Max(currentHealth, 0); // 确保血量不低于0

        Debug.Log("Boss 受到伤害，当前血量：" + currentHealth);

        UpdateHealthBar(); // 更新血条显示

        if (currentHealth <= 0)
        {
            Die(); // 血量为0时，Boss死亡
        }
    }

    // 更新血条显示
    public void UpdateHealthBar()
    {
        if (BossUIManager.instance != null)
        {
            // The float cast avoids integer division; for example, 750 of 1000 gives 0.75, where
            // int division would give 0.
            float fillPercent = (float)currentHealth / maxHealth;
            Debug.Log($"Boss 当前血量：{currentHealth}，最大血量：{maxHealth}，血条填充比例：{fillPercent}");
            BossUIManager.instance.UpdateHP(fillPercent); // 更新血条
        }
        else
        {
            Debug.LogError("BossUIManager 未找到！");
        }
    }

    // Boss死亡
    void Die()
    {
        Debug.Log("Boss 已死亡！");
    }
}
