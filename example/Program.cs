// The start: lays out the scene that the Unity editor would hold, and plays it.
using UnityEngine;
using UnityEngine.UI;

// Start runs synchronously up to its first await, so the listener and HttpClient.DefaultProxy are
// set before Scene.Lay adds any component that downloads.
PromoServer.Start();
var (_, promotion, diamond) = Scene.Lay();
// Plays frames for up to three seconds, stopping early once Shown is true; if it never becomes
// true, the printout below shows which parts stayed hidden.
Player.Play(3, () => Scene.Shown(promotion));
Console.WriteLine($"Panel: {promotion.panel.activeSelf}; icons: {promotion.iconOne.gameObject.activeSelf}, {promotion.iconTwo.gameObject.activeSelf}; promo image: {promotion.appImage.sprite?.rect}");
Console.WriteLine($"Diamond turned {diamond.transform.eulerAngles.z} degrees");
// Each input line clicks the panel's button of that name.
while (Console.ReadLine() is { } button)
{
    // The typed name is looked up as a public instance method; a name with no match gives null,
    // the ?. skips the call, and only the panel state is printed.
    typeof(CrossPromotionManager).GetMethod(button.Trim())?.Invoke(promotion, null);
    Console.WriteLine("Panel shown: " + promotion.panel.activeSelf);
}

public static class Scene
{
    public static (Server server, CrossPromotionManager promotion, DiamondAnim diamond) Lay()
    {
        var server = new GameObject().AddComponent<Server>();
        var promotion = new GameObject().AddComponent<CrossPromotionManager>();
        promotion.panel = new GameObject();
        promotion.appImage = new GameObject().AddComponent<Image>();
        promotion.iconOne = new GameObject().AddComponent<Image>();
        promotion.iconTwo = new GameObject().AddComponent<Image>();
        // The panel and icons start hidden, so Shown stays false until the promotion code turns
        // each one on.
        foreach (var hidden in new[] { promotion.panel, promotion.iconOne.gameObject, promotion.iconTwo.gameObject }) hidden.SetActive(false);
        var diamond = new GameObject().AddComponent<DiamondAnim>();
        diamond.speed = 90;
        return (server, promotion, diamond);
    }

    public static bool Shown(CrossPromotionManager promotion) =>
        promotion.panel.activeSelf && promotion.iconOne.gameObject.activeSelf && promotion.iconTwo.gameObject.activeSelf;
}
