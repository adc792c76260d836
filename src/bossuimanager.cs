/*
 * Scales a health bar image horizontally: its width at Awake counts as full, and UpdateHP sets
 * width to that times the fraction, so 0.25 of 200 gives 50.
 */
using UnityEngine;
using UnityEngine.UI;

public class bossuimanager : MonoBehaviour
{

    /// <summary>
    /// Set in Awake; with several instances the last one to wake wins.
    /// </summary>
    public static bossuimanager instance;

    public Image hpmask;
    float originalsize;

    void Awake()
    {
        instance = this;
        originalsize = hpmask.rectTransform.rect.width;
    }

    void Update()
    {

    }

    public void UpdateHP(float fillpercent)
    {
        hpmask.rectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, fillpercent * originalsize);
    }
}
