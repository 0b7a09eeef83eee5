/*
 * Shows the final money and the failed and completed order counts from the GameManager, rewriting
 * the three labels every frame so they follow the latest values.
 */
using TMPro;
using UnityEngine;

public class EndScreen : MonoBehaviour
{
    [SerializeField] private TextMeshProUGUI moneytxt;

    [SerializeField] private TextMeshProUGUI failedorderstxt;

    [SerializeField] private TextMeshProUGUI completeorderstxt;

    void Update()
    {
        GameManager gameManager = FindObjectOfType<GameManager>();
        // Money is a float, and this cast drops the fraction, so 12.9 shows as 12.
        int money = (int)gameManager.money;
        int failedOrders = gameManager.failedOrders;
        int completedOrders = gameManager.successFulOrders;

        moneytxt.text = "YOU EARNED "+ money.ToString() + " MONEY";
        failedorderstxt.text = "YOU FAILED "+ failedOrders.ToString() + " ORDERS";
        completeorderstxt.text = "YOU COMPLETED "+ completedOrders.ToString()+" ORDERS";      
    }

}
