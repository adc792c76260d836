/*
 * Tracks a boss's health, and at 0 schedules a scene load one second later, choosing the scene by
 * which boss tag is present. UpdateHealthBar and UpdateHealthBar2 show, on the same bossuimanager,
 * the health of the bosshps components found through myhero and mboss.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class bosshps : MonoBehaviour
{
    public int maxHealth = 1000;
    public int currentHealth;
    public string nextSceneName = "1.75"; // 要加载的场景名称
    public BossController myhero;
    public bossuimanager UImanager;
    public bosshps hp;
    public float restarttimer;

    public bossbehave mboss;
    public bosshps hp2;

    void Start()
    {
        currentHealth = maxHealth;
        // Both myhero and mboss must be assigned and carry a bosshps, or Start and the bar updates
        // throw.
        hp = myhero.GetComponent<bosshps>();
        hp2 = mboss.GetComponent<bosshps>();
    }

    void Update()
    {
        restarttimer += Time.deltaTime;
        
    }
    public void TakeDamage(int damage)
    {
        currentHealth -= damage;
        currentHealth = Mathf.Max(currentHealth, 0);

        if (currentHealth <= 0)
        {
            Die();
            // The two tag checks are independent: if objects tagged boss and boss1 both exist,
            // both loads are scheduled.
            if (GameObject.FindWithTag("boss") != null)
            {
                Invoke("LoadNextScene", 1f); //延迟1秒切换场景
            }
            if (GameObject.FindWithTag("boss1") != null)
            {
                Invoke("LoadNextScene1", 1f); //延迟1秒切换场景
            }
        }


    }

    void LoadNextScene()
    {
        SceneManager.LoadScene(nextSceneName);
    }

    void LoadNextScene1()
    {
        // This scene name is fixed, unlike nextSceneName.
        SceneManager.LoadScene("3");
    }

    public void Heal(int amount)
    {
        currentHealth += amount;
        currentHealth = Mathf.Min(currentHealth, maxHealth);
    }

    void Die()
    {

    }

    // 血条UI更新方法
    public void UpdateHealthBar()
    {
        // Example: 250 of 1000 gives a fill of 0.25.
        float fillAmount = (float)hp.currentHealth / hp.maxHealth;
        Debug.Log("当前血量：" + hp.currentHealth.ToString() + "，最大血量：" + hp.maxHealth.ToString() + "，血条填充比例：" + fillAmount.ToString());
        UImanager.UpdateHP(fillAmount);
    }
    // 血条UI更新方法
    public void UpdateHealthBar2()
    {
        float fillAmount = (float)hp2.currentHealth / hp2.maxHealth;
        UImanager.UpdateHP(fillAmount);
    }
}
