/*
 * Moves the boss down by fallHeight when StartFalling is called, keeps it at the low point for
 * fallDuration, then brings it back up to where it began. Two flags hold the state: falling,
 * returning or neither (idle).
 */
using UnityEngine;

public class BossMovement : MonoBehaviour
{
    public float fallSpeed = 2f; // 下降速度
    public float returnSpeed = 2f; // 返回速度
    public float fallHeight = 13f; // 下降距离
    public float fallDuration = 15f; // 持续时间

    private Vector3 initialPosition; // Boss的初始位置
    private Vector3 targetPosition; // 目标位置
    private bool isFalling = false; // 是否正在下降
    private bool isReturning = false; // 是否正在返回
    private float fallTimer = 0f; // 下降计时器

    void Start()
    {
        initialPosition = transform.position;
        targetPosition = initialPosition - new Vector3(0f, fallHeight, 0f); // 下降 fallHeight 单位

    }

    void Update()
    {
        if (isFalling)
        {
            // 向下移动
            transform.position = Vector3.MoveTowards(transform.position, targetPosition, fallSpeed * Time.deltaTime);

            // 检查是否到达目标位置
            if (transform.position == targetPosition)
            {
                // The timer only runs once the target is reached, so with defaults the boss takes
                // 6.5 s to drop 13 units at speed 2, then waits 15 s.
                fallTimer += Time.deltaTime;
                if (fallTimer >= fallDuration)
                {
                    isFalling = false; // 停止下降
                    isReturning = true; // 触发返回
                    fallTimer = 0f; // 重置计时器
                }
            }
        }

        // This is not an else, so in the frame returning starts, the upward move already runs.
        if (isReturning)
        {
            // 向上返回
            transform.position = Vector3.MoveTowards(transform.position, initialPosition, returnSpeed * Time.deltaTime);

            // 检查是否返回到初始位置
            if (transform.position == initialPosition)
            {
                isReturning = false; // 停止返回
            }
        }
    }

    // 开始下降（由外部触发）
    public void StartFalling()
    {
        if (!isFalling && !isReturning)
        {
            isFalling = true;
            Debug.Log("Boss 开始下降！");
        }
    }
}
