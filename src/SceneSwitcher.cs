/*
 * Loads the scene named in sceneToLoad when the button handler runs, and logs an error instead if
 * that name cannot be loaded.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneSwitcher : MonoBehaviour
{
    // 设置要加载的场景名称（需与Build Settings中的名称一致）
    public string sceneToLoad;
    
    // 绑定到按钮点击事件
    public void OnButtonClick()
    {
        // 检查场景是否存在
        if (Application.CanStreamedLevelBeLoaded(sceneToLoad))
        {
            SceneManager.LoadScene(sceneToLoad);
        }
        else
        {
            Debug.LogError("场景 " + sceneToLoad + " 未配置或不存在");
        }
    }
}
