// Plain stand-in for the Facebook SDK (sign-in and analytics service): no Facebook here.
namespace Facebook.Unity
{
    public static class FB
    {
        public static void Init(Action onInitComplete, Action<bool> onHideUnity) => onInitComplete();
        public static void ActivateApp() => UnityEngine.Debug.Log("FB: app activated");
    }
}
