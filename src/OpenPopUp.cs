/*
 * Activates the assigned popup object when called, and does nothing if none is assigned.
 */
using UnityEngine;

public class OpenPopUp : MonoBehaviour
{
    public GameObject popup;

    public void OpenPopup()
    {
        if (popup != null)
        {
            popup.SetActive(true);
        }
    }
}
