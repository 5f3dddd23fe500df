/*
 * xUnit tests that lay the scene with Scene.Lay, run it through Player and check the diamond, the
 * fetched promo data, the panel and the single Server. xUnit makes a new instance for each test,
 * so the constructor captures console output, clears the scene and lays it again. The static
 * constructor starts the promo server once for the class.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// One class, as the tests share the scene.
public class SceneTests
{
    readonly StringWriter log = new();
    /// <summary>
    /// Field initializers run before the constructor body, so this is the counter from before
    /// Scene.Lay.
    /// </summary>
    readonly int launchesBefore = PlayerPrefs.GetInt("launchCounter", 1);
    readonly Server server;
    readonly CrossPromotionManager promotion;
    readonly DiamondAnim diamond;

    static SceneTests() => PromoServer.Start();

    public SceneTests()
    {
        Console.SetOut(log);
        // A new play session.
        foreach (var old in MonoBehaviour.FindObjectsOfType<MonoBehaviour>()) MonoBehaviour.Destroy(old.gameObject);
        // Destroy only empties the scene list, so Server's private static field is also nulled by
        // reflection; otherwise it would still hold the previous test's server.
        typeof(Server).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        (server, promotion, diamond) = Scene.Lay();
    }

    void PlayUntilShown() => Player.Play(5, () => Scene.Shown(promotion));

    [Fact]
    public void EachLaunchRaisesTheLaunchCounterByOne() =>
        Assert.Equal(launchesBefore + 1, PlayerPrefs.GetInt("launchCounter", 0));

    [Fact]
    public void AFrameTurnsTheDiamondBySpeedTimesDeltaTimeAboutZ()
    {
        Player.Frame(0.5f);
        // Each diamond's Transform starts at zero, so speed 90 times 0.5 seconds gives 45 on z.
        Assert.Equal(new Vector3(0, 0, 45), diamond.transform.eulerAngles);
    }

    [Fact]
    public void TheServerFetchesThePromoDataAndRaisesOnDataRecived()
    {
        var raised = false;
        Server.OnDataRecived += () => raised = true;
        Player.Play(5, () => server.HasServerData);
        Assert.True(raised);
        Assert.Equal("https://promo.example/app3", server.ServerObject["parameters"]["App_url_3"].ToString());
    }

    [Fact]
    public void ThePanelShowsTheServedImageAndBothIconsAndAsksForTheInterstitial()
    {
        PlayUntilShown();
        Assert.True(Scene.Shown(promotion));
        Assert.Equal(new Rect(0, 0, 8, 4), promotion.appImage.sprite.rect);
        Assert.Contains("interstitial shown", log.ToString());
    }

    [Fact]
    public void TheIconButtonsOpenTheirAppsWhileOpenLinkAndClosePanelHideThePanel()
    {
        PlayUntilShown();
        promotion.openIconOneLink();
        promotion.openIconTwoLink();
        Assert.True(promotion.panel.activeSelf);
        promotion.openLink();
        Assert.False(promotion.panel.activeSelf);
        // Each OpenURL line is printed in call order; the literal \n separators match
        // Console.WriteLine only where Environment.NewLine is \n.
        Assert.EndsWith("app2\nOpenURL: https://promo.example/app3\nOpenURL: https://promo.example/app1\n", log.ToString());
        promotion.panel.SetActive(true);
        promotion.closePanel();
        Assert.False(promotion.panel.activeSelf);
    }

    [Fact]
    public void ASecondServerIsDestroyedAndTheFirstStaysTheInstance()
    {
        var second = new GameObject().AddComponent<Server>();
        Assert.Same(server, Server.instance);
        Assert.DoesNotContain(second, MonoBehaviour.FindObjectsOfType<Server>());
    }

    [Fact]
    public void AFailedDownloadLeavesItsIconHidden()
    {
        PlayUntilShown();
        promotion.iconOne.gameObject.SetActive(false);
        // Through the proxy, the promo server answers 404 for a path with no file under stubs/www,
        // so the download faults.
        promotion.StartCoroutine("downloadIconOne", "http://images.example/missing.png");
        Player.Play(1, () => false);
        Assert.False(promotion.iconOne.gameObject.activeSelf);
    }
}
