/*
 * Initialize stores speed and direction and schedules destruction after lifeTime seconds; a
 * Player-tagged collider entering the trigger loses 24 health through hs.
 */
using UnityEngine;

public class Laser : MonoBehaviour
{
    // 激光初始化方法
    public void Initialize(float _speed, Vector2 _direction)
    {
        speed = _speed;
        direction = _direction;
        Destroy(gameObject, lifeTime);
    }

    public HealthSystem hs;

    [Header("最长长度")]
    public float maxlong = 5f;

    private float speed;
    private Vector2 direction;
    public float lifeTime = 1f;

    void Update()
    {

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            // hs must be set on the prefab or instance; the bar is refreshed right after the
            // damage.
            hs.TakeDamage(24);
            hs.UpdateHealthBar();
        }
    }
}
