using UnityEngine;

public class SunScript : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Looks up GameManager every frame; timer is assumed to count down from 180.
        var timer = FindObjectOfType<GameManager>().timer;
        // At timer 180 the X angle is 25; at timer 0 it is 180.
        transform.localEulerAngles = new Vector3(25, -280.17f, -238.446f) + new Vector3(155 * ((180 - timer) / 180), 0, 0);
    }
}
