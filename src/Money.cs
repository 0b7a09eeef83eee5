/*
 * Shows the GameManager's money in a text label each frame, truncated to a whole number.
 */
using TMPro;
using UnityEngine;

public class Money : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text;

    private void Update()
    {
        GameManager gameManager = FindObjectOfType<GameManager>();
        float money = gameManager.money;

        text.text = ((int)money).ToString();
    }
}
