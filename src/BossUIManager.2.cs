/*
 * Keeps one static instance that scales the width of a health-bar mask image; later copies destroy
 * themselves.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossUIManager : MonoBehaviour
{
    public static BossUIManager instance;

    public Image hpMask; // 血条的遮罩
    private float originalSize;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        if (hpMask != null)
        {
            // The width at Awake counts as full health, so UpdateHP(0.75) on a 200-wide mask sets
            // it to 150.
            originalSize = hpMask.rectTransform.rect.width; // 记录血条的初始宽度
        }
        else
        {
            Debug.LogError("hpMask 未赋值！");
        }
    }

    // 更新血条显示
    public void UpdateHP(float fillPercent)
    {
        if (hpMask != null)
        {
            hpMask.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, fillPercent * originalSize); // 更新血条宽度
        }
        else
        {
            Debug.LogError("hpMask 未赋值！");
        }
    }
}
