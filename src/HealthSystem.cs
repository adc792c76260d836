/*
 * Tracks the player's health and runs death and respawn. TakeDamage clamps health at 0 and calls
 * Die, which marks the mhero as not alive, fires the Die animation trigger, freezes physics and
 * starts a coroutine that stops time for one real second. The coroutine then respawns: platforms
 * restored, player moved to the checkpoint, health refilled, physics re-enabled and the bar
 * refreshed. The checkpoint lives in PlayerPrefs, loaded in Start and saved on every
 * SetCheckpoint.
 */
using UnityEngine;
using System.Collections;

public class HealthSystem : MonoBehaviour
{
    public int maxHealth = 100;
    public int currentHealth;
    public mhero myhero;
    public UImanager UImanager;
    /// <summary>
    /// Filled in Start from myhero; UpdateHealthBar reads health through this reference rather than
    /// through this component's own fields.
    /// </summary>
    public HealthSystem hp;
    public float restarttimer;
    public DisappearingPlatform[] platforms; // 关联场景中的所有消失平台
    private Animator anim; // 动画组件引用
    private mhero heroScript; // 英雄脚本实例

    // 存储存档点的位置和唯一标识符
    private string currentCheckpointID; // 当前存档点的唯一标识符
    private Vector3 checkpointPosition; // 当前存档点的位置

    void Start()
    {
        // 获取英雄脚本
        heroScript = GetComponent<mhero>();
        if (heroScript == null)
        {
            Debug.LogError("未找到 mhero 脚本！");
        }

        // 获取动画组件
        anim = GetComponentInChildren<Animator>();
        if (anim == null)
        {
            Debug.LogError("未找到 Animator 组件！");
        }

        // 初始化血量
        currentHealth = maxHealth;
        // Requires myhero to be assigned in the Inspector and to carry a HealthSystem.
        hp = myhero.GetComponent<HealthSystem>();

        // 加载存档点
        LoadCheckpoint();
    }

    void Update()
    {
        restarttimer += Time.deltaTime;
    }

    // 血量变化方法
    public void TakeDamage(int damage)
    {
        currentHealth -= damage;
        // Example: 30 health and 50 damage gives 0, not -20, so the bar fill stays at or above 0
        // and Die runs.
        currentHealth = Mathf.Max(currentHealth, 0);

        if (currentHealth <= 0)
        {
            Die();
        }
    }

    public void Heal(int amount)
    {
        currentHealth += amount;
        currentHealth = Mathf.Min(currentHealth, maxHealth);
    }

    void Die()
    {
        // 重复死亡
        if (!heroScript.isalive)
            return;

        // 设置死亡状态
        if (heroScript)
        {
            // Further hits while health stays at 0 return at the isalive check, so the respawn
            // coroutine starts once per death.
            heroScript.isalive = false;
        }
        // 播放死亡动画
        if (anim != null)
        {
            anim.SetTrigger("Die");
        }

        // 禁用玩家输入
        DisablePlayerInput();

        // 暂停游戏 1 秒后重生
        StartCoroutine(PauseAndRestartCoroutine());
    }

    void DisablePlayerInput()
    {
        CharacterController cc = GetComponent<CharacterController>();
        if (cc != null)
        {
            cc.enabled = false;
        }

        // Only a 3D Rigidbody is looked up; it stays kinematic until EnablePlayerInput clears the
        // flag.
        Rigidbody rb = GetComponent<Rigidbody>();
        if (rb != null)
        {
            rb.velocity = Vector3.zero;
            rb.isKinematic = true;
        }
    }

    IEnumerator PauseAndRestartCoroutine()
    {
        Debug.Log("游戏暂停，等待2秒...");

        // 暂停游戏
        Time.timeScale = 0f;

        // 等待 1 秒（不受 Time.timeScale 影响）
        yield return new WaitForSecondsRealtime(1f);

        // 恢复游戏
        Time.timeScale = 1f;
        Debug.Log("游戏恢复！");

        // 重生
        RespawnAtCheckpoint();
    }

    void RespawnPlatforms()
    {
        Debug.Log("玩家死亡，重生板子...");

        // Null entries are skipped, and an empty array restores nothing.
        foreach (DisappearingPlatform p in platforms)
        {
            if (p != null)
            {
                p.RespawnPlatform();
            }
        }
    }

    void RespawnAtCheckpoint()
    {
        RespawnPlatforms();
        transform.position = checkpointPosition;
        // Health refills directly to maxHealth without going through Heal.
        currentHealth = maxHealth;

        // 启用玩家输入
        EnablePlayerInput();

        // 恢复状态
        if (heroScript != null)
        {
            heroScript.isalive = true; // 恢复英雄状态
        }

        // 更新血条UI
        UpdateHealthBar();
    }

    void EnablePlayerInput()
    {
        CharacterController cc = GetComponent<CharacterController>();
        if (cc != null)
        {
            cc.enabled = true;
        }

        Rigidbody rb = GetComponent<Rigidbody>();
        if (rb != null)
        {
            rb.isKinematic = false;
        }
    }

    // 血条UI更新方法
    public void UpdateHealthBar()
    {
        if (UImanager != null && hp != null)
        {
            // Example: 76 of 100 gives 0.76; the float cast avoids integer division, which would
            // give 0 below full health.
            float fillAmount = (float)hp.currentHealth / hp.maxHealth;
            UImanager.UpdateHP(fillAmount);
        }
    }

    // 设置新的存档点
    public void SetCheckpoint(string checkpointID, Vector3 position)
    {
        currentCheckpointID = checkpointID;
        checkpointPosition = position;
        SaveCheckpoint();
        Debug.Log($"存档点已更新！ID: {checkpointID}, 位置: {position}");
    }

    // 保存存档点
    void SaveCheckpoint()
    {
        // The keys are global PlayerPrefs entries, so the checkpoint outlives the scene and
        // session and is shared by every HealthSystem.
        PlayerPrefs.SetString("CheckpointID", currentCheckpointID);
        PlayerPrefs.SetFloat("CheckpointPosX", checkpointPosition.x);
        PlayerPrefs.SetFloat("CheckpointPosY", checkpointPosition.y);
        PlayerPrefs.SetFloat("CheckpointPosZ", checkpointPosition.z);
        PlayerPrefs.Save();
    }

    // 加载存档点
    void LoadCheckpoint()
    {
        // Only the ID key is checked, since SaveCheckpoint always writes the position floats with
        // it; with no ID, the object's position at Start becomes the checkpoint.
        if (PlayerPrefs.HasKey("CheckpointID"))
        {
            currentCheckpointID = PlayerPrefs.GetString("CheckpointID");
            float x = PlayerPrefs.GetFloat("CheckpointPosX");
            float y = PlayerPrefs.GetFloat("CheckpointPosY");
            float z = PlayerPrefs.GetFloat("CheckpointPosZ");
            checkpointPosition = new Vector3(x, y, z);
            Debug.Log($"存档点已加载！ID: {currentCheckpointID}, 位置: {checkpointPosition}");
        }
        else
        {
            // 默认存档点
            checkpointPosition = transform.position;
            Debug.Log("未找到存档点数据，使用初始位置。");
        }
    }
}
