using UnityEngine;

public class hero : MonoBehaviour
{
    public Camera mainCamera;      // 拖拽赋值
    private Rigidbody2D rb;

    public Transform target; // 要移动到的目标位置

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        GameObject boss1 = GameObject.FindWithTag("boss1");
        if (Input.GetKeyDown(KeyCode.I)&& (boss1 == null || !boss1.GetComponent<bossbehave>().isskill))
        {
            transform.Rotate(0f, 180f,180f);
            // Negating jumpForce keeps jumps pointing away from the reversed gravity.
            GetComponent<mhero>().jumpForce = -GetComponent<mhero>().jumpForce;
            rb.gravityScale = -rb.gravityScale;
        }
    }
}
