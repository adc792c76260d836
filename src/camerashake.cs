/*
 * Shakes the object around its starting local position for a set time after TriggerShake. The
 * strength fades each frame. When time runs out, the position and strength return to their
 * starting values so the next trigger starts fresh.
 */
using UnityEngine;

public class camerashake : MonoBehaviour
{
    public float shakeDuration = 1.6f;
    public float shakeMagnitude = 0.60f;
    public float dampingSpeed = 1f;

    private Vector3 initialPosition;
    private float shakeTimeRemaining;
    private float initialmagnitude;

    void Start()
    {
        initialPosition = transform.localPosition;
        initialmagnitude = shakeMagnitude;
    }

    void Update()
    {
        if (shakeTimeRemaining > 0)
        {
            transform.localPosition = initialPosition + Random.insideUnitSphere * shakeMagnitude; // 基于初始位置抖动
            // dampingSpeed also scales the countdown; at 1 the shake lasts shakeDuration seconds.
            shakeTimeRemaining -= Time.deltaTime * dampingSpeed;
            // Strength is multiplied by exp(-dampingSpeed·dt) each frame. At dampingSpeed 1, after
            // one second 0.60 has fallen to about 0.22.
            shakeMagnitude *= Mathf.Exp(-dampingSpeed * Time.deltaTime); // 抖动强度衰减
        }
        else
        {
            shakeTimeRemaining = 0f;
            shakeMagnitude = initialmagnitude;
            transform.localPosition = initialPosition; // 恢复初始位置
        }
    }

    public void TriggerShake()
    {
        shakeTimeRemaining = shakeDuration;
    }
}
