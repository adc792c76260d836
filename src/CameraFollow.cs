/*
 * Each LateUpdate, smoothly moves the camera toward the target plus an offset, using a lower and
 * farther offset while the target is above Height.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    [Header("跟随目标")]
    public Transform target;

    [Header("镜头下降时的目标高度")]
    public float Height = 1.4f;

    [Header("平滑参数")]
    [Range(0.1f, 1f)]
    public float smoothSpeed = 0.125f;

    [Header("偏移量")]
    public Vector3 offset = new Vector3(0, 2, -10);

    private Vector3 velocity = Vector3.zero;

    void LateUpdate()
    {
        if (target != null)
        {

            if (target.position.y > Height)
            {
                // Added to the default (0, 2, -10) this gives (0, -2, -20) for this frame only.
                offset += new Vector3(0, -4, -10);
            }

            Vector3 targetPosition = target.position + offset;




            // Reset every frame so the shift never accumulates; any Inspector edit to offset lasts
            // only one frame.
            offset = new Vector3(0, 2, -10);

            // smoothSpeed serves as the SmoothDamp smooth time, so larger values make the camera
            // lag more.
            transform.position = Vector3.SmoothDamp(
                transform.position,
                targetPosition,
                ref velocity,
                smoothSpeed);
        }
    }
}
