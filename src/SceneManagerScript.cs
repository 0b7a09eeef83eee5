using UnityEngine;
using UnityEngine.SceneManagement; // Include this namespace for scene management


public class SceneManagerScript : MonoBehaviour
{
    // Method to load a specific scene
    public void LoadScene(string sceneName)
    {
        // The scene must be in the build settings or the load fails.
        SceneManager.LoadScene(sceneName);
    }
}
