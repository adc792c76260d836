/*
 * Repeatedly shoots a spike upward from its start. A shootInterval countdown runs while it is
 * idle, then the spike travels moveDistance at moveSpeed, fading out over the last
 * fadeStartDistance units. It then snaps back with full color. A Player-tagged collision costs 100
 * health through hp.
 */
using UnityEngine;
using UnityEngine.U2D;

public class dici2 : MonoBehaviour
{
    public HealthSystem hp;
    [Header("移动设置")]
    [SerializeField] private float moveSpeed = 100f;
    [SerializeField] private float moveDistance = 12f;
    [SerializeField] private float fadeStartDistance = 5f;

    [Header("发射设置")]
    [SerializeField] private float shootInterval = 4f;

    [Header("组件引用")]
    [SerializeField] private SpriteRenderer spriteRenderer;

    private Vector3 initialPos;
    private Color originalColor;
    private float timer;
    private bool isMoving;

    void Start()
    {
        InitializeComponents();
        RecordInitialState();
        // A full timer means the first shot comes shootInterval seconds after Start.
        timer = shootInterval;
        isMoving = false;
    }

    void Update()
    {
        // This order lets a move started by the countdown advance and fade in the same frame.
        UpdateTimer();
        HandleMovement();
        UpdateFadeEffect();
    }

    void InitializeComponents()
    {
        if (spriteRenderer == null)
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
        }

        if (spriteRenderer == null)
        {
            Debug.LogError("找不到SpriteRenderer组件！");
        }
    }

    void RecordInitialState()
    {
        initialPos = transform.position;
        originalColor = spriteRenderer.color;
    }

    void UpdateTimer()
    {
        // The countdown pauses during travel, so the interval runs from one reset to the next
        // shot.
        if (!isMoving)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                StartMovement();
                timer = shootInterval;
            }
        }
    }

    void StartMovement()
    {
        isMoving = true;
        transform.position = initialPos;
        spriteRenderer.color = originalColor;
    }

    void HandleMovement()
    {
        if (isMoving)
        {
            // Translate uses local space by default, so up is the object's own up, while distance
            // is measured in world space.
            transform.Translate(Vector3.up * moveSpeed * Time.deltaTime);

            float currentDistance = Vector3.Distance(initialPos, transform.position);
            // With moveSpeed 100 and moveDistance 12 a trip lasts about 0.12 s; the last step can
            // overshoot before the reset.
            if (currentDistance >= moveDistance)
            {
                ResetSpikes();
            }
        }
    }

    void UpdateFadeEffect()
    {
        if (isMoving)
        {
            float currentDistance = Vector3.Distance(initialPos, transform.position);
            // Example: 12 minus 5 gives 7, so fading begins after 7 units.
            float fadeStart = moveDistance - fadeStartDistance;

            if (currentDistance > fadeStart)
            {
                // At 9.5 units progress is (9.5 - 7) / 5 = 0.5, so alpha becomes 0.5.
                float progress = Mathf.InverseLerp(fadeStart, moveDistance, currentDistance);
                UpdateTransparency(progress);
            }
        }
    }

    void UpdateTransparency(float progress)
    {
        // Starting from originalColor each time changes only alpha and keeps the fade from
        // compounding.
        Color newColor = originalColor;
        newColor.a = Mathf.Lerp(1f, 0f, progress);
        spriteRenderer.color = newColor;
    }

    void ResetSpikes()
    {
        isMoving = false;
        transform.position = initialPos;
        // Full color is restored so the next shot starts opaque.
        spriteRenderer.color = originalColor;
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        // 进行伤害
        if (collision.gameObject.tag == "Player")
        {
            hp.TakeDamage(100);
            hp.UpdateHealthBar();
        }
    }

}
