/*
 * Scrolls a RawImage's texture continuously by moving its UV rectangle's position (_x, _y) units
 * per second each frame, keeping its size.
 */
using UnityEngine;
using UnityEngine.UI;

public class Scrollable : MonoBehaviour
{
    [SerializeField]
    private RawImage _img;

    [SerializeField]
    private float _x, _y;

    // Update is called once per frame
    void Update()
    {
        _img.uvRect = new Rect(_img.uvRect.position + new Vector2(_x, _y) * Time.deltaTime, _img.uvRect.size);
    }
}
