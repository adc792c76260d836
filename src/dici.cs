/*
 * Moves a spike up from its start by moveDistance, either back and forth endlessly or once toward
 * the top. A collision with a Player-tagged object costs 50 health through hp. ActivateSpikes and
 * DeactivateSpikes let other code start and stop the motion.
 */
using UnityEngine;
using UnityEngine.U2D;

public class dici : MonoBehaviour
{
    public HealthSystem hp;

    [Header("Movement Settings")]
    [SerializeField] private float moveSpeed = 0.8f;
    [SerializeField] private float moveDistance = 16f;
    [SerializeField] private bool loopMovement = true;

    [Header("Activation")]
    [SerializeField] private bool startActive = true;
    [SerializeField] private bool resetOnDeactivate = true;

    private Vector3 startPos;
    private Vector3 targetPos;
    private bool isActive;

    void Start()
    {
        InitializePositions();
        isActive = startActive;
    }

    void Update()
    {
        if (isActive)
        {
            MoveSpikes();
        }
    }

    void InitializePositions()
    {
        startPos = transform.position;
        // The path is fixed from where the object stands at Start; moving it later does not shift
        // it.
        targetPos = startPos + Vector3.up * moveDistance;
    }

    void MoveSpikes()
    {
        if (loopMovement)
        {
            // Based on Time.time, so reactivated spikes resume mid-cycle; with moveSpeed 0.8 the
            // fraction rises 0 to 1 in 1.25 s and falls back in 1.25 s, a 16 unit trip every 2.5
            // s.
            float pingPong = Mathf.PingPong(Time.time * moveSpeed, 1f);
            transform.position = Vector3.Lerp(startPos, targetPos, pingPong);
        }
        else
        {
            // One-shot mode moves moveSpeed units per second: 16 units at 0.8 take 20 s.
            transform.position = Vector3.MoveTowards(transform.position, targetPos, moveSpeed * Time.deltaTime);

            if (Vector3.Distance(transform.position, targetPos) < 0.01f)
            {
                // With resetOnDeactivate the spikes snap back to the start on arrival; otherwise
                // they stay at the top.
                if (resetOnDeactivate)
                {
                    DeactivateSpikes();
                }
                else
                {
                    isActive = false;
                }
            }
        }
    }

    public void ActivateSpikes()
    {
        isActive = true;
        if (resetOnDeactivate)
        {
            transform.position = startPos;
        }
    }

    public void DeactivateSpikes()
    {
        isActive = false;
        transform.position = startPos;
    }

    public void OnCollisionEnter2D(Collision2D collision)
    {
        // 进行伤害
        if (collision.gameObject.tag == "Player")
        {
            hp.TakeDamage(50);
            hp.UpdateHealthBar();
        }
    }
}
