/*
 * Every actionInterval seconds an endless coroutine asks the BossDash on this object to dash, and
 * BossDash decides whether the dash runs.
 */
using UnityEngine;

public class BossBehavior : MonoBehaviour
{
    [SerializeField] private float actionInterval = 3f; // 行为间隔（秒）

    private BossDash dashController;

    void Start()
    {
        dashController = GetComponent<BossDash>();
        StartCoroutine(BehaviorRoutine());
    }

    System.Collections.IEnumerator BehaviorRoutine()
    {
        while (true)
        {
            yield return new WaitForSeconds(actionInterval);

            // 随机或按逻辑选择冲刺

            if (Random.Range(0, 1) == 0)
            {
                dashController.PerformHorizontalDash();
            }
        }
    }
}
