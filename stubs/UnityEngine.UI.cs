// Plain stand-in for Unity's UI, and namespaces that Server.cs only names.
namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }
}
namespace UnityEngine.SceneManagement { }
namespace UnityEngine.SocialPlatforms { }
