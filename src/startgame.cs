using UnityEngine;
using UnityEngine.SceneManagement;
public class startgame : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Return))
        {
            // Loads by scene name "1", which must be in Build Settings.
            SceneManager.LoadScene("1");
        }
    }
}
