/*
 * Makes the camera follow target in LateUpdate, after other objects have moved that frame. It
 * eases toward the target position plus offset using SmoothDamp.
 */
using UnityEngine;

public class camera : MonoBehaviour
{
    [Header("跟随目标")]
    public Transform target;     // 玩家主角
    
    [Header("镜头下降时的目标高度")]
    
    [Header("平滑参数")]
    [Range(0.1f, 1f)]
    public float smoothSpeed = 0.125f;// 跟随平滑度

    [Header("偏移量")]
    public Vector3 offset = new Vector3(0, 0, -10); // 镜头与玩家的相对位置
    
    
    private Vector3 velocity = Vector3.zero;  // 用于平滑阻尼

    void LateUpdate()
    {
        // 跟随逻辑
        if (target != null)
        {
            Vector3 desiredPosition = target.position + offset;
            // velocity carries SmoothDamp's state between frames. smoothSpeed is its smooth time
            // in seconds, so smaller values follow more tightly.
            transform.position = Vector3.SmoothDamp(
                transform.position, 
                desiredPosition, 
                ref velocity, 
                smoothSpeed
            );
        }
    }
}
