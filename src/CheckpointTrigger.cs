/*
 * When a Player-tagged collider enters, hands checkpointID and this object's position to that
 * collider's HealthSystem, if it has one.
 */
using UnityEngine;

public class CheckpointTrigger : MonoBehaviour
{
    public string checkpointID; // 存档点的唯一标识符

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            Debug.Log("玩家触发了存档点！");

            // 通知 HealthSystem 更新存档点
            HealthSystem healthSystem = other.GetComponent<HealthSystem>();
            if (healthSystem != null)
            {
                healthSystem.SetCheckpoint(checkpointID, transform.position);
            }
        }
    }
}
