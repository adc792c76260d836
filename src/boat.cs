using UnityEngine;

public class boat : MonoBehaviour
{
    public float speed = 3f; //移动速度
    public float rightOffset = 5f; //向右移动的距离
    public GameObject Hero;
    private float leftBoundary; //起始位置
    private float rightBoundary; //终点
    private bool is_on_boat;
    private bool movingRight = true; //初始移动方向
    
    public Rigidbody2D rb;

    void Start()
    {
        leftBoundary = transform.position.x;
        rightBoundary = leftBoundary + rightOffset;
    }

    void Update()
    {
        float velocity = rb.velocity.y;
        
        // Treats the hero as on the boat only at one fixed world y, matched within 1e-6; other
        // boat heights never count.
        if (Mathf.Abs(Hero.transform.position.y + 3.255285f)<0.000001 )
        {
            is_on_boat = true;
        } else if (velocity == 0)
        {
            is_on_boat = false;
        }
        
        // Moves between its start x and start x + rightOffset; MoveTowards never overshoots, so it
        // reaches the target exactly.
        float target = movingRight ? rightBoundary : leftBoundary;
        float newX = Mathf.MoveTowards(transform.position.x, target, speed * Time.deltaTime);
        transform.position = new Vector3(newX, transform.position.y, transform.position.z);
        
        
        
        if (is_on_boat == true)
        {
            float yxaix = 1f;
            if (movingRight == false)
            {
                yxaix = -1f;
            }
            // Carries the hero along by the same step as the boat, so the hero keeps its place on
            // deck.
            Hero.transform.position = new Vector3(Hero.transform.position.x + yxaix*speed*Time.deltaTime, Hero.transform.position.y , Hero.transform.position.z );
        }
        // 判断是否到达终点
        if (Mathf.Approximately(newX, target))
        {
            movingRight = !movingRight; // 切换方向
        }
    }
}
