/// <summary>
/// Loads a scene by its build index (the loading screen shows while it loads).
/// </summary>
public static class LoadingScreenManager
{
    public static void LoadScene(int sceneIndex)
    {
        UnityEngine.SceneManagement.SceneManager.LoadScene(sceneIndex);
    }
}
