using System.Reflection;
using UnityEngine;
using Xunit;

// One class, so that the tests, which share the engine's scene, run one at a time.
public class SceneTests : IDisposable
{
    readonly int launchesBefore;
    readonly (Server server, CrossPromotionManager promotion, DiamondAnim diamond) scene;

    public SceneTests()
    {
        // A new play session, as Unity starts each with the scripts' statics reset.
        typeof(Server).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        launchesBefore = PlayerPrefs.GetInt("launchCounter", 1);
        scene = Scene.Lay();
    }

    public void Dispose()
    {
        MonoBehaviour.Destroy(scene.server.gameObject);
        MonoBehaviour.Destroy(scene.promotion.gameObject);
        MonoBehaviour.Destroy(scene.diamond.gameObject);
    }

    [Fact]
    public void EachLaunchRaisesTheLaunchCounterByOne() =>
        Assert.Equal(launchesBefore + 1, PlayerPrefs.GetInt("launchCounter", 0));

    [Fact]
    public void AFrameTurnsTheDiamondBySpeedTimesDeltaTimeAboutZ()
    {
        Player.Frame(0.5f);
        Assert.Equal(new Vector3(0, 0, 45), scene.diamond.transform.eulerAngles);
    }
}
