/*
 * Grants the teleport ability to a Player-tagged collider that has a PlayerController, then
 * removes this pickup; without that component the pickup stays.
 */
using UnityEngine;

public class TeleportAbilityTrigger : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D collision)
    {
        // 检测是否是玩家
        if (collision.CompareTag("Player"))
        {
            PlayerController player = collision.GetComponent<PlayerController>();
            if (player != null)
            {
                // 赋予玩家瞬移能力
                player.EnableTeleportAbility();
                Debug.Log("玩家获得瞬移能力！");

                // 销毁瞬移能力道具
                Destroy(gameObject);
            }
        }
    }
}
