using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// Player health bar. The last instance to wake becomes instance, and hpmask must be assigned
/// before Awake runs.
/// </summary>
public class UImanager : MonoBehaviour
{
    public static UImanager instance;

    public Image hpmask;
    float originalsize;
    // Start is called before the first frame update
    private void Awake()
    {
        instance = this;
        // Full width is captured once and UpdateHP scales it. For example, 0.3 of 300 gives 90.
        originalsize = hpmask.rectTransform.rect.width;
    }
    // Update is called once per frame
    void Update()
    {
        
    }
    public void UpdateHP(float fillpercent) {
        hpmask.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal,fillpercent*originalsize);
    }
}
