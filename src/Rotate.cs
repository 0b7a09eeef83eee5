using UnityEngine;

public class Rotate : MonoBehaviour
{
    public Vector3 rotateAmount;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Scaling by deltaTime makes rotateAmount degrees per second rather than per frame.
        transform.Rotate(rotateAmount * Time.deltaTime);
    }
}
