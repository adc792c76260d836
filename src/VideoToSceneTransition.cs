/*
 * Plays a video on Start and loads sceneName when the VideoPlayer reaches its end point; the
 * handler is removed when this object is destroyed.
 */
using UnityEngine;
using UnityEngine.Video;
using UnityEngine.SceneManagement;

public class VideoToSceneTransition : MonoBehaviour
{
    // 视频播放器组件（需在Inspector中关联或自动获取）
    public VideoPlayer videoPlayer;
    // 目标场景名称（需在Inspector中修改）
    public string sceneName = "2";

    void Start()
    {
        // 自动获取视频播放器组件（如果未手动关联）
        if (videoPlayer == null)
        {
            videoPlayer = GetComponent<VideoPlayer>();
        }

        // 订阅视频播放结束事件
        videoPlayer.loopPointReached += OnVideoEnd;
        videoPlayer.Play();
    }

    // 视频播放结束回调函数
    void OnVideoEnd(VideoPlayer vp)
    {
        Debug.Log("Video has finished playing! Loading next scene...");
        SceneManager.LoadScene(sceneName); // 加载目标场景
    }

    void OnDestroy()
    {
        if (videoPlayer != null)
        {
            // Unsubscribing stops a surviving VideoPlayer from calling into this destroyed
            // component.
            videoPlayer.loopPointReached -= OnVideoEnd; // 取消事件订阅
        }
    }
}
