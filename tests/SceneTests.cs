/*
 * Exercises scene-changing scripts and two camera scripts through the test engine. Each test
 * registers named scenes with Play.Scenes, which loads the first one. The test then presses a key,
 * calls a handler, overlaps colliders or lets time pass, and reads the active scene's name. A
 * requested load is checked only after Engine.Frame or Play.Seconds has run. The camera and
 * dropdown tests use a single scene to check following, a shake that settles, and a button that
 * formats two dropdown values.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Video;
using Xunit;

public class SceneTests
{
    [Fact]
    public void TitleReturnLoadsLevelOne()
    {
        // Scene "1" is empty and is registered only so that the load can succeed.
        Play.Scenes(("0", () => new GameObject("title").AddComponent<startgame>()), ("1", () => { }));
        Engine.Frame();
        Assert.Equal("0", SceneManager.GetActiveScene().name);
        Play.Press(KeyCode.Return);
        Assert.Equal("1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void SceneSwitcherLoadsOnlyASceneInTheBuild()
    {
        SceneSwitcher switcher = null;
        // The switcher is captured inside the build action because objects are created while
        // Play.Scenes loads "menu".
        Play.Scenes(("menu", () => switcher = new GameObject("button").AddComponent<SceneSwitcher>()), ("2", () => { }));
        switcher.sceneToLoad = "9";
        // "9" is not a registered scene, so the click is expected to log a message containing that
        // text and leave "menu" active.
        Assert.Contains("场景 9 未配置或不存在", Play.Log(switcher.OnButtonClick));
        Engine.Frame();
        Assert.Equal("menu", SceneManager.GetActiveScene().name);
        switcher.sceneToLoad = "2";
        switcher.OnButtonClick();
        Engine.Frame();
        Assert.Equal("2", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Builds "here" with a 1x1 trigger at the origin and a gravity-free 1x1 body at x 0.5 carrying
    /// the given tag. The two overlap by half a unit without moving. After one frame it returns the
    /// name of the active scene.
    /// </summary>
    static string Enter(string tag, System.Action<GameObject> trigger)
    {
        Play.Scenes(("here", () =>
        {
            GameObject area = Play.Object("trigger", 0f, 0f);
            Play.Box(area, 1f, 1f, true);
            trigger(area);
            GameObject body = Play.Object("body", 0.5f, 0f, tag);
            Play.Body(body, 0f);
            Play.Box(body, 1f, 1f);
        }), ("0", () => { }), ("2.5", () => { }), ("next", () => { }));
        Engine.Frame();
        return SceneManager.GetActiveScene().name;
    }

    [Fact]
    public void TriggersLoadTheirScenesForTheirColliders()
    {
        // SceneTrigger and end react only to the Player tag, so an Enemy leaves "here" active.
        // sceneexchange is expected to load "2.5" even for an Enemy.
        Assert.Equal("next", Enter("Player", t => t.AddComponent<SceneTrigger>().sceneToLoad = "next"));
        Assert.Equal("here", Enter("Enemy", t => t.AddComponent<SceneTrigger>().sceneToLoad = "next"));
        Assert.Equal("0", Enter("Player", t => t.AddComponent<end>()));
        Assert.Equal("here", Enter("Enemy", t => t.AddComponent<end>()));
        Assert.Equal("2.5", Enter("Enemy", t => t.AddComponent<sceneexchange>()));
    }

    [Fact]
    public void TheNextSceneLoadsWhenTheClipEnds()
    {
        Play.Scenes(("intro", () =>
        {
            GameObject screen = new GameObject("video");
            screen.AddComponent<VideoPlayer>().clip = new VideoClip(3.0);
            screen.AddComponent<VideoToSceneTransition>();
        }), ("2", () => { }));
        // The clip lasts 3 s, so 2.9 s is just before its end and 0.2 s more passes it.
        Play.Seconds(2.9f);
        Assert.Equal("intro", SceneManager.GetActiveScene().name);
        Play.Seconds(0.2f);
        Assert.Equal("2", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void CamerasFollowAndShake()
    {
        Transform target = null;
        CameraFollow follow = null;
        camera plain = null;
        camerashake shake = null;
        Play.Scene(() =>
        {
            target = Play.Object("target", 4f, 0f).transform;
            follow = Play.Object("follow", 0f, 0f).AddComponent<CameraFollow>();
            follow.target = target;
            plain = Play.Object("camera", 0f, 0f).AddComponent<camera>();
            plain.target = target;
            shake = Play.Object("shake", 1f, 1f).AddComponent<camerashake>();
        });
        // Two seconds let both followers settle on the target at (4,0). CameraFollow is expected 2
        // units above it, camera level with it, and both at z -10.
        Play.Seconds(2f);
        Play.Near(new Vector3(4f, 2f, -10f), follow.transform.position);
        Play.Near(new Vector3(4f, 0f, -10f), plain.transform.position);
        target.position = new Vector3(4f, 5f, 0f);
        Play.Seconds(2f);
        // Once the target rises to y 5, CameraFollow is expected at (4,3,-20) while camera matches
        // the target's height.
        Play.Near(new Vector3(4f, 3f, -20f), follow.transform.position);
        Play.Near(new Vector3(4f, 5f, -10f), plain.transform.position);

        shake.TriggerShake();
        Engine.Frame();
        // One frame after TriggerShake the object has left (1,1,0), and 1.7 s later it is back
        // there.
        Assert.NotEqual(new Vector3(1f, 1f, 0f), shake.transform.position);
        Play.Seconds(1.7f);
        Play.Near(new Vector3(1f, 1f, 0f), shake.transform.position);
    }

    [Fact]
    public void DropdownButtonShowsBothValuesOrTheError()
    {
        DropdownSample sample = null;
        TMP_Dropdown with = null;
        TextMeshProUGUI text = null;
        Play.Scene(() =>
        {
            GameObject go = new GameObject("sample");
            sample = go.AddComponent<DropdownSample>();
            text = go.AddComponent<TextMeshProUGUI>();
            TMP_Dropdown without = new GameObject("without").AddComponent<TMP_Dropdown>();
            // Values 2 and 1 give "2 - 1". Setting the placeholder dropdown to -1 gives the error
            // text instead.
            without.value = 2;
            with = new GameObject("with").AddComponent<TMP_Dropdown>();
            with.value = 1;
            Play.Set(sample, "text", text);
            Play.Set(sample, "dropdownWithoutPlaceholder", without);
            Play.Set(sample, "dropdownWithPlaceholder", with);
        });
        sample.OnButtonClick();
        Assert.Equal("Selected values:\n2 - 1", text.text);
        with.value = -1;
        sample.OnButtonClick();
        Assert.Equal("Error: Please make a selection", text.text);
    }
}
