/*
 * Fires projectilePrefab from firePoint in bursts. While active, it fires one shot each time timer
 * passes scooldown; then it rests for bcooldown seconds before the next burst.
 */
using UnityEngine;

public class bullet : MonoBehaviour
{
    public GameObject projectilePrefab; // 子弹预制体
    public Transform firePoint;
    public float timer;

    public float bcooldown = 5f;
    public float scooldown = 0.6f;
    
    public int counter;
    
    public bool isActive = true;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // The count is checked before firing, so a burst ends after the sixth shot. With the
        // defaults, that is six shots 0.6 s apart, then a 5 s rest timed from the last shot.
        if (counter > 5)
        {
            counter = 0;
            isActive = false;
        }
        if (isActive)
        {
            if (timer > scooldown)
            {
                Instantiate(projectilePrefab, firePoint.position, firePoint.rotation);
                timer = 0f;
                counter += 1;
            }
        }
        else
        {
            if (timer > bcooldown)
            {
                isActive = true;
                timer = 0f;
            }
        }
        
    }
}
