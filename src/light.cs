using UnityEngine;

public class light : MonoBehaviour
{
    public float lifetime =3f;

    public float timer ;

    public HealthSystem health;
    // Start is called before the first frame update
    void Start()
    {
        // Needs an object tagged "Player" with a HealthSystem when spawned, or Start throws.
        health = GameObject.FindWithTag("Player").GetComponent<HealthSystem>();
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // Destroy takes effect at the end of the frame, so a trigger hit in this frame still
        // counts.
        if (timer > lifetime)
        {
            Destroy(gameObject); // 自毁
            
        }
     
    }
    
    
    
    public void OnTriggerEnter2D(Collider2D other)
    {
        Debug.Log("hit");
        if (other.gameObject.tag == "Player")
        {
            // Deals 15 on every entry; leaving and re-entering hits again.
            health.TakeDamage(15);
            health.UpdateHealthBar();
        }
 
        
    }
}
