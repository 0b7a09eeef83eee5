using UnityEngine;

public class ClosePopUp : MonoBehaviour
{
    public GameObject popup;

    /// <summary>
    /// A null popup is ignored, so the button does nothing instead of throwing.
    /// </summary>
    public void ClosePopup()
    {
        if (popup != null)
        {
            popup.SetActive(false);
        }
    }
}
