using UnityEngine;
using TMPro;

public class Timer : MonoBehaviour
{
    [SerializeField]
    private TextMeshProUGUI text;

    // Update is called once per frame
    void Update()
    {
        var timer = FindObjectOfType<GameManager>().timer;
        // The cast truncates, so 9.9 seconds shows as 9.
        text.text = ((int)timer).ToString();
    }
}
