/*
 * A laser that deals no damage and destroys itself after one second, or at once when a
 * Player-tagged collider enters its trigger.
 */
using UnityEngine;

public class Laser1 : MonoBehaviour
{
    // 激光初始化方法
    public void Initialize(Vector2 _direction)
    {
        direction = _direction;
        Destroy(gameObject, lifeTime);
    }

    [Header("最长长度")]

    public float maxlong = 5f;
    private float speed;
    private Vector2 direction;
    private float lifeTime = 1f;

    void Update()
    {

    }


    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Player"))
        {
            Destroy(gameObject);
        }
    }
}
