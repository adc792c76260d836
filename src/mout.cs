/*
 * Moves a spawned attack object toward one of two scene markers, holds it there for lifetime
 * seconds, then destroys it and clears the boss's isskill flag. The marker is chosen each frame
 * from the boss's p: 0 uses the object named "target", 1 uses "target1". Touching the Player deals
 * 40 damage.
 */
using UnityEngine;

public class mout : MonoBehaviour
{
    public bool isRising = true;

    public Transform target;

    public Transform target1;
    public Vector3 targetPosition;

    public Vector3 targetPosition1;
    public float rspeed = 1f;

    public float lifetime = 3f;
    private float timer;
    // Start is called before the first frame update
    void Start()
    {
        target = GameObject.Find("target").transform;
        // The marker positions are copied once in Start, so moving the markers later has no
        // effect.
        targetPosition = target.position;

        target1 = GameObject.Find("target1").transform;
        targetPosition1 = target1.position;
    }

    // Update is called once per frame
    void Update()
    {
        int p = GameObject.FindWithTag("boss1").GetComponent<bossbehave>().p;
        // Lerp with factor rspeed*deltaTime closes a fixed share of the remaining gap each frame,
        // for example 2% at rspeed 1 and 50 fps. The object slows as it nears the marker and snaps
        // into place once within 0.01.
        if (isRising&&p == 0) // 检测是否在上升状态
        {
            // 平滑上升（使用Lerp）
            transform.position = Vector3.Lerp(
                transform.position,
                targetPosition,
                rspeed * Time.deltaTime
            );

            // 判断是否接近目标位置
            if (Vector3.Distance(transform.position, targetPosition) < 0.01f)
            {
                transform.position = targetPosition;
                isRising = false;
            }
        }
        else if (isRising&&p == 1)
        {
            // 平滑下降（使用Lerp）
            transform.position = Vector3.Lerp(
                transform.position,
                targetPosition1,
                rspeed * Time.deltaTime
            );

            // 判断是否接近目标位置
            if (Vector3.Distance(transform.position, targetPosition1) < 0.01f)
            {
                transform.position = targetPosition1;
                isRising = false; // 下降完成
            }
        }
        else
        {
            timer += Time.deltaTime;
            if (timer > lifetime)
            {
                Destroy(gameObject); // 自毁
                // Clearing isskill lets the boss flip again.
                GameObject.FindWithTag("boss1").GetComponent<bossbehave>().isskill = false;
            }
        }
    }

    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player")
        {
            GameObject.FindWithTag("Player").GetComponent<HealthSystem>().TakeDamage(40);
            GameObject.FindWithTag("Player").GetComponent<HealthSystem>().UpdateHealthBar();
        }
    }
}
