using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTests
{
    [Fact]
    public void TitleReturnLoadsLevelOne()
    {
        Play.Scenes(("0", () => new GameObject("title").AddComponent<startgame>()), ("1", () => { }));
        Engine.Frame();
        Assert.Equal("0", SceneManager.GetActiveScene().name);
        Play.Press(KeyCode.Return);
        Assert.Equal("1", SceneManager.GetActiveScene().name);
    }
}
