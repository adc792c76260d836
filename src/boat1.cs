/*
 * Moves the object back and forth along X, between its starting x and rightOffset units to the
 * right, at speed units per second.
 */
using UnityEngine;

public class boat1 : MonoBehaviour
{
    public float speed = 3f;         //移动速度
    public float rightOffset = 5f;    //向右移动的距离
    private float leftBoundary;      //起始位置
    private float rightBoundary;     //终点
    private bool movingRight = true; //初始移动方向
    private bool is_on_boat;
    
    void Start()
    {
        leftBoundary = transform.position.x;
        rightBoundary = leftBoundary + rightOffset;
    }

    void Update()
    {
        float target = movingRight ? rightBoundary : leftBoundary;
        // MoveTowards stops exactly on the target without overshoot, which lets the check below
        // see the arrival and reverse direction.
        float newX = Mathf.MoveTowards(transform.position.x, target, speed * Time.deltaTime);
        transform.position = new Vector3(newX, transform.position.y, transform.position.z);
        
        // 判断是否到达终点
        if (Mathf.Approximately(newX, target))
        {
            movingRight = !movingRight; // 切换方向
        }
    }
}
