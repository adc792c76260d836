/*
 * Drives a boss's two timed attacks from Update: one countdown spawns a pair of minions at two
 * different random points, and the other spawns a wall at a random wall point and sets its travel
 * direction. Both timers start full in Start, so the first minions come after summonCooldown and
 * the first wall after wallCooldown. Each countdown goes back to its cooldown after firing, and a
 * missing setup only logs an error for that round.
 */
using UnityEngine;

public class Boss : MonoBehaviour
{
    public GameObject[] minionPrefabs; // 小怪预制体数组
    public float summonCooldown = 15f; // 召唤冷却时间
    public Transform[] spawnPoints;
     public GameObject wallPrefab; // 墙的预制体
    public float wallCooldown = 5f; // 墙的冷却时间
    public Transform[] wallSpawnPoints; // 墙的生成点数组

    private float summonTimer;
    private float wallTimer;

    void Start()
    {
        summonTimer = summonCooldown;
        wallTimer = wallCooldown;
    }

    void Update()
    {
        // 更新召唤计时器
        summonTimer -= Time.deltaTime;
        if (summonTimer <= 0)
        {
            SummonMinions();
            summonTimer = summonCooldown;
        }

        // 更新墙的计时器
        wallTimer -= Time.deltaTime;
        if (wallTimer <= 0)
        {
            SummonWall();
            wallTimer = wallCooldown;
        }
    }

    void SummonMinions()
    {
        // At least two spawn points are required because the loop below rerolls until the second
        // index differs from the first; with one point it could never finish.
        if (minionPrefabs == null || minionPrefabs.Length == 0 || spawnPoints == null || spawnPoints.Length < 2)
        {
            Debug.LogError("未设置小怪预制体或生成点！");
            return;
        }

        // 随机选择两个不同的生成点
        int spawnPoint1Index = Random.Range(0, spawnPoints.Length);
        int spawnPoint2Index = Random.Range(0, spawnPoints.Length);
        while (spawnPoint2Index == spawnPoint1Index)
        {
            spawnPoint2Index = Random.Range(0, spawnPoints.Length);
        }

        // 随机选择两个小怪预制体（可以是同一个）
        int prefab1Index = Random.Range(0, minionPrefabs.Length);
        int prefab2Index = Random.Range(0, minionPrefabs.Length);

        // 生成第一个小怪
        Instantiate(minionPrefabs[prefab1Index], spawnPoints[spawnPoint1Index].position, Quaternion.identity);

        // 生成第二个小怪
        Instantiate(minionPrefabs[prefab2Index], spawnPoints[spawnPoint2Index].position, Quaternion.identity);

        Debug.Log("Boss 召唤了两个小怪！");
    }
    void SummonWall()
    {
        if (wallPrefab == null || wallSpawnPoints == null || wallSpawnPoints.Length < 2)
        {
            Debug.LogError("未设置墙的预制体或生成点！");
            return;
        }

        // 随机选择一个生成点
        int spawnPointIndex = Random.Range(0, wallSpawnPoints.Length);
        // Wall point 0 sends the wall right and any other index sends it left, so with two points
        // walls come in from opposite sides.
        Vector2 moveDirection = (spawnPointIndex == 0) ? Vector2.right : Vector2.left;

        // 生成墙
        GameObject wall = Instantiate(wallPrefab, wallSpawnPoints[spawnPointIndex].position, Quaternion.identity);
        WallController wallController = wall.GetComponent<WallController>();
        if (wallController != null)
        {
            wallController.moveDirection = moveDirection;
        }

        Debug.Log("Boss 召唤了一面墙！");
    }
}
