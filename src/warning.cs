using UnityEngine;

public class warning : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Color n = GetComponent<Renderer>().material.color;
        // Fades per frame, not per second: from alpha 1 it lasts 100 frames, so it disappears
        // faster at higher frame rates.
        n.a -= 0.01f;
        GetComponent<Renderer>().material.color = n;

        if (n.a <= 0)
        {
            Destroy(gameObject);
        }
        
    }
}
