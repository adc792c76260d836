using UnityEngine;
using UnityEngine.SceneManagement;
public class sceneexchange : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    public void OnTriggerEnter2D(Collider2D other)
    {
        // Any collider entering the trigger loads scene "2.5", not only the player.
        SceneManager.LoadScene("2.5");
    }
}
