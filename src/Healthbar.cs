/*
 * Fills an image with the time left on one order slot as a fraction of 40 seconds, read each
 * frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Healthbar : MonoBehaviour
{

    [SerializeField] private Image _healthbar;
    [SerializeField] private int ordernumber;

    void Update()
    {

        GameManager.Order[] orders = FindObjectOfType<GameManager>().orders;
        if (orders[ordernumber] != null)
        {
   
            _healthbar.fillAmount = (orders[ordernumber].expirationTime - Time.time) / 40f;
        }
    }

}
