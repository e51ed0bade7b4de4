// Stand-in for the Unity engine's SceneManager (UnityEngine.SceneManagement) and a placeholder for UnityEngine.Networking.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Only requests the load; it is carried out at the start of the next frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.PendingScene = sceneBuildIndex;
        }
    }
}

namespace UnityEngine.Networking
{
    public class UnityWebRequest
    {
    }
}
