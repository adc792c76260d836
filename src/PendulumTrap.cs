/*
 * Swings the object about its Z axis like a pendulum and turns a chain piece so it points from the
 * pivot toward the hammer. Start stores the two extreme rotations and sets the starting pose.
 * After that, Update sets the angle from a sine of Time.time each frame. It then aims the chain,
 * so the chain always reads the hammer position after this frame's swing.
 */
using UnityEngine;

public class PendulumTrap : MonoBehaviour
{
    [Header("组件引用")]
    [SerializeField] private Transform pivotPoint;  // 旋转中心引用
    [SerializeField] private Transform chainAnchor;
    [SerializeField] private Transform hammer;

    [Header("摆动设置")]
    [SerializeField] private float swingAngle = 45f;  // 总摆动幅度
    [SerializeField] private float swingSpeed = 1f;    // 摆动速度
    [SerializeField] private bool startFromLeft = true; 

    private Quaternion leftRotation;
    private Quaternion rightRotation;
    private float currentAngle;

    void Start()
    {
        InitializeRotations();
        SetInitialPosition();
    }

    void Update()
    {
        UpdateSwingMotion();
        UpdateChainPosition();
    }

    // 初始化旋转极值（以旋转中心为基准）
    private void InitializeRotations()
    {
        // These extremes are Z rotations of plus and minus swingAngle, so the full arc is twice
        // swingAngle.
        leftRotation = Quaternion.Euler(0, 0, swingAngle);
        rightRotation = Quaternion.Euler(0, 0, -swingAngle);
    }

    private void SetInitialPosition()
    {
        currentAngle = startFromLeft ? swingAngle : -swingAngle;
        transform.rotation = startFromLeft ? leftRotation : rightRotation;
    }

    // 核心摆动逻辑
    private void UpdateSwingMotion()
    {
        // 使用正弦函数生成平滑往返运动（以旋转中心为轴）
        currentAngle = swingAngle * Mathf.Sin(Time.time * swingSpeed);
        // The angle runs between -swingAngle and +swingAngle; at 45 and speed 1 it goes from -45
        // to 45 and back every 2π seconds, about 6.3 s.
        transform.rotation = Quaternion.Euler(0, 0, currentAngle);
    }

    // 锁链同步（适应旋转中心）
    private void UpdateChainPosition()
    {
        if (chainAnchor != null)
        {
            // 计算锤子相对旋转中心的方向向量
            Vector3 toHammer = hammer.position - pivotPoint.position;
            // Atan2 gives the pivot-to-hammer direction measured from +X. Subtracting 90 makes the
            // chain's local up axis point at the hammer; a hammer straight below gives -90, so the
            // rotation is -180.
            float angle = Mathf.Atan2(toHammer.y, toHammer.x) * Mathf.Rad2Deg - 90f;
        
            // 应用旋转（保持与锤子朝向一致）
            chainAnchor.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
        }
    }

    // 编辑器可视化辅助
    private void OnDrawGizmosSelected()
    {
        // 显示旋转中心和摆动范围
        if (pivotPoint != null)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawWireSphere(pivotPoint.position, 0.1f);

            // Draws the two extremes as 5-unit rays from the pivot: straight down turned by plus
            // and minus swingAngle.
            Vector3 leftDir = Quaternion.Euler(0, 0, swingAngle) * Vector3.down;
            Vector3 rightDir = Quaternion.Euler(0, 0, -swingAngle) * Vector3.down;
            Gizmos.DrawLine(pivotPoint.position, pivotPoint.position + leftDir * 5f);
            Gizmos.DrawLine(pivotPoint.position, pivotPoint.position + rightDir * 5f);
        }
    }
}
