using UnityEngine;
using UnityEngine.SceneManagement;
public class end : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Any object tagged Player entering this trigger loads the scene named 0.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other) {
        if(other.gameObject.tag == "Player"){
            SceneManager.LoadScene("0");
        }
    }
}
