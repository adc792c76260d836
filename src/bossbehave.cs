using UnityEngine;
using Random = UnityEngine.Random;

public class bossbehave : MonoBehaviour
{
    public float cooldown = 10f; // 冷却时间
    public float cooldown1 = 12f;
    public GameObject prefab;
    public GameObject prefab1;
    public float atimer1;

    public GameObject projectilePrefab; // 子弹预制体
    public Transform firePoint;
    public Transform firePoint1;
    public float timer; //发射倒计时
    public float atimer;

    public bool isflipped;

    public bool isskill = false;

    public float endX = 10f; // 红色区域结束 X 坐标
    public float step = 5f; // 步长为 5

    public float mcooldown = 8f;

    public int p;

    private Rigidbody2D rb;

    private float timer1;

    public float startX; // 红色区域起始 X 坐标
    public float fixedY; // 固定 Y 坐标
    public float fixedZ; // 固定 Z 坐标
    public float mtimer;

    private Vector3[] positions;

    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        //技能
        timer += Time.deltaTime;
        atimer += Time.deltaTime;
        timer1 += Time.deltaTime;
        atimer1 += Time.deltaTime;
        mtimer += Time.deltaTime;
        skill2(); //激光
        skill1(); //暴雨梨花
        if (Input.GetKeyDown(KeyCode.I))
        {
            if (!isskill)
                flip();
        }

        if (mtimer >= mcooldown)
        {
            float x = transform.position.x;
            // x >= 0 counts as the right side, so a boss at exactly 0 moves to the left range.
            if (x >= 0)
            {
                x = Random.Range(-8f, -2f);
            }
            else
            {
                x = Random.Range(2f, 8f);
            }

            transform.position = new Vector3(x, transform.position.y, transform.position.z);
            mtimer = 0f;
        }
    }

    public void flip()
    {
        // Turning 180 about Z flips the sprite upside down, and negating gravityScale makes the
        // body fall the other way.
        transform.Rotate(0f, 0f, 180f);
        rb.gravityScale = -rb.gravityScale;
        isflipped = !isflipped;
    }

    public void skill1()
    {
        // With cooldown 10, this fires at 9 s. It shakes the camera and fixes p from the flip
        // state: 0 upright, 1 flipped. The shot at 10 s resets atimer, so each later shake also
        // comes one second before its shot.
        if (atimer >= cooldown - 1f)
        {
            atimer = 0f;
            Camera.main.GetComponent<camerashake>().TriggerShake();
            if (!isflipped) p = 0;
            else p = 1;
        }

        if (timer >= cooldown)
        {
            isskill = true;
            timer = 0f;
            atimer = 0;
            // The p chosen at the warning picks the fire point. A flip between the warning and the
            // shot does not change it.
            if (p == 0)
            {
                Instantiate(projectilePrefab, firePoint.position, firePoint.rotation);
            }
            else if (p == 1)
            {
                Instantiate(projectilePrefab, firePoint1.position, firePoint1.rotation);
            }
        }
    }

    public void skill2()
    {
        // With cooldown1 12, this runs at 10.5 s. It picks a random span, stores its positions,
        // and places a warning prefab1 at each one.
        if (atimer1 >= cooldown1 - 1.5f)
        {
            startX = Random.Range(-11f, -5f); // 红色区域起始 X 坐标
            endX = Random.Range(5f, 11f); // 红色区域结束 X 坐标
            positions = GeneratePositions(startX, endX, step, fixedY, fixedZ);
            atimer1 = 0f;
            foreach (Vector3 pos in positions)
            {
                Instantiate(prefab1, pos, Quaternion.identity);
            }
        }


        // At 12 s, objects tagged "warning" are destroyed and prefab spawns at the same stored
        // positions, 1.5 s after the warnings appeared.
        if (timer1 > cooldown1)
        {
            timer1 = 0f;
            atimer1 = 0f;
            GameObject[] gameWarnings = GameObject.FindGameObjectsWithTag("warning");
            foreach (GameObject gameWarning in gameWarnings)
            {
                // 销毁每个匹配的游戏物体
                Destroy(gameWarning);
            }

            foreach (Vector3 pos in positions)
            {
                Instantiate(prefab, pos, Quaternion.identity);
            }
        }
    }

    Vector3[] GeneratePositions(float startX, float endX, float step, float y, float z)
    {
        // Floor keeps every x within endX. For example, start -8, end 7, step 5 gives
        // floor(15/5)+1 = 4 positions: -8, -3, 2, 7. The random spans of 10 to 22 give 3 to 5
        // positions.
        int count = Mathf.FloorToInt((endX - startX) / step) + 1;
        Vector3[] positions = new Vector3[count];

        for (int i = 0; i < count; i++)
        {
            float x = startX + i * step;
            positions[i] = new Vector3(x, y, z);
        }

        return positions;
    }
}
