// The start: does the Unity player's part, laying out the scene that the editor would hold and playing it.
using UnityEngine;
using UnityEngine.UI;

var (_, promotion, diamond) = Scene.Lay();
Player.Play(3, () => promotion.panel.activeSelf);
Console.WriteLine($"Panel shown: {promotion.panel.activeSelf}; icon one shown: {promotion.iconOne.gameObject.activeSelf}; icon two shown: {promotion.iconTwo.gameObject.activeSelf}");
Console.WriteLine($"Diamond turned {diamond.transform.eulerAngles.z} degrees");

public static class Scene
{
    public static (Server server, CrossPromotionManager promotion, DiamondAnim diamond) Lay()
    {
        var server = new GameObject().AddComponent<Server>();
        var promotion = new GameObject().AddComponent<CrossPromotionManager>();
        promotion.panel = new GameObject();
        promotion.panel.SetActive(false);
        promotion.appImage = new GameObject().AddComponent<Image>();
        promotion.iconOne = Hidden();
        promotion.iconTwo = Hidden();
        var diamond = new GameObject().AddComponent<DiamondAnim>();
        diamond.speed = 90;
        return (server, promotion, diamond);
    }

    static Image Hidden()
    {
        var image = new GameObject().AddComponent<Image>();
        image.gameObject.SetActive(false);
        return image;
    }
}
