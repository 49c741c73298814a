// Stand-in for the Unity engine: UnityEngine.SceneManagement (scene loads are printed; there is one scene here).
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Console.Out.WriteLine("LoadScene: " + sceneBuildIndex);
        }
    }
}
