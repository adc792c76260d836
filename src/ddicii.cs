/*
 * Grows the object's Y scale from zero up to height1, holds it, shrinks it back, restores the
 * original scale, and waits, then repeats. Update starts the Move coroutine whenever isMoving is
 * false. The coroutine sets isMoving true on entry and false at its end, so only one cycle runs at
 * a time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ddicii : MonoBehaviour
{
    [Header("生长设置")]
    [SerializeField] private float height1 = 2f; // 目标高度
    [SerializeField] private float growthSpeed = 1f;  // 生长速度
    [SerializeField] private float actionInterval = 1f; // 动作间隔
    [SerializeField] private float actionInterval1 = 1f; // 动作间隔

    private Vector3 initialScale;      // 原始缩放（用于后续恢复）
    private float currentHeight;        // 当前高度（以scale.y为准）
    private bool isMoving;              // 是否正在移动
    
    
    void Start()
    {
        initialScale = transform.localScale;
        
    }

    void Update()
    {
        if (!isMoving)
        {
            StartCoroutine(Move());
        }
    }

    IEnumerator Move()
    {
        isMoving = true;
        
        // 生长阶段
        while (currentHeight < height1)
        {
            // currentHeight starts at 0. The loop ends on the first frame that reaches or passes
            // height1, so the final scale can be over it by one frame's step.
            currentHeight += growthSpeed * Time.deltaTime;
            transform.localScale = new Vector3(initialScale.x, currentHeight, initialScale.z);
            yield return null;
        }
        
        // 间隔
        yield return new WaitForSeconds(actionInterval);
        // 衰减
        while (currentHeight > 0)
        {
            // Shrinking stops on the first frame at or below zero, so the last scale can dip
            // slightly under zero.
            currentHeight -= growthSpeed * Time.deltaTime;
            transform.localScale = new Vector3(initialScale.x, currentHeight, initialScale.z);
            yield return null;
        }
        
        // 间隔
        transform.localScale = initialScale;
        // The scale goes back to initialScale, but currentHeight keeps its final value at or below
        // zero, and the next growth starts from there.
        yield return new WaitForSeconds(actionInterval1);
        
        isMoving = false;
    }
}
