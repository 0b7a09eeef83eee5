using UnityEngine;

public class QuitGame : MonoBehaviour
{
    // Method to close the game
    public void Quitgame()
    {
        // Application.Quit has no effect in the editor, only in a built player.
        Application.Quit();
    }

}
