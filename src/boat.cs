/*
 * Moves the object back and forth along X, between its starting x and rightOffset units to the
 * right, and carries the assigned Hero while it rides. The collision callbacks record contact with
 * Hero. Update turns that contact into an on-board flag, moves the boat, and then shifts Hero by
 * the same signed step.
 */
using UnityEngine;

public class boat : MonoBehaviour
{
    public float speed = 3f; //移动速度
    public float rightOffset = 5f; //向右移动的距离
    public GameObject Hero;
    private float leftBoundary; //起始位置
    private float rightBoundary; //终点
    private bool is_on_boat;
    private bool is_touching; // 英雄是否碰到船
    private bool movingRight = true; //初始移动方向
    
    public Rigidbody2D rb;

    void Start()
    {
        leftBoundary = transform.position.x;
        rightBoundary = leftBoundary + rightOffset;
    }

    void Update()
    {
        // This vertical speed comes from rb. An exact zero here is what ends the on-board state
        // once contact is gone.
        float velocity = rb.velocity.y;
        
        // The hero is on board while it touches the boat, and stays so in the air until it comes
        // to rest elsewhere.
        if (is_touching)
        {
            is_on_boat = true;
        } else if (velocity == 0)
        {
            is_on_boat = false;
        }
        
        float target = movingRight ? rightBoundary : leftBoundary;
        // MoveTowards never overshoots, so newX lands exactly on the target. For example, speed 3
        // at 60 fps steps 0.05 units per frame.
        float newX = Mathf.MoveTowards(transform.position.x, target, speed * Time.deltaTime);
        transform.position = new Vector3(newX, transform.position.y, transform.position.z);
        
        
        
        if (is_on_boat == true)
        {
            float direction = 1f;
            if (movingRight == false)
            {
                direction = -1f;
            }
            // Hero gets the same speed*deltaTime step in the boat's current direction. The
            // direction flips only after this, so this frame's step matches the boat's own step.
            Hero.transform.position = new Vector3(Hero.transform.position.x + direction*speed*Time.deltaTime, Hero.transform.position.y , Hero.transform.position.z );
        }
        // 判断是否到达终点
        if (Mathf.Approximately(newX, target))
        {
            // Approximately absorbs float error, so the boat reverses on the frame it reaches
            // either end.
            movingRight = !movingRight; // 切换方向
        }
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject == Hero) is_touching = true;
    }

    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject == Hero) is_touching = false;
    }
}
