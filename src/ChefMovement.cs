using UnityEngine;

public class ChefMovement : MonoBehaviour
{
    public float movementSpeed = 5f;
    public float rotationSpeed = 900f;
    private Rigidbody rb;

    void Start()
    {
        rb = GetComponent<Rigidbody>();

        // Falls nicht gesetzt, Rigidbody zur Laufzeit zuweisen
        if (rb == null)
        {
            rb = gameObject.AddComponent<Rigidbody>();
            rb.freezeRotation = true; // Verhindert ungewollte Drehung durch Physik
        }
    }

    void FixedUpdate()
    {
        float moveX = Input.GetAxis("Horizontal");
        float moveZ = Input.GetAxis("Vertical");

        // Normalizing keeps diagonal input from moving faster than straight input; a zero vector
        // stays zero, so standing still gives no movement.
        Vector3 movement = new Vector3(moveX, 0, moveZ).normalized;

        // Nutzung von Rigidbody statt Transform für sauberere Bewegung
        rb.MovePosition(rb.position + movement * movementSpeed * Time.deltaTime);

        // LookRotation with a zero direction has no facing, so rotation is only updated while
        // there is input.
        if (movement != Vector3.zero)
        {
            Quaternion toRotation = Quaternion.LookRotation(movement, Vector3.up);
            rb.MoveRotation(Quaternion.RotateTowards(rb.rotation, toRotation, Time.deltaTime * rotationSpeed));
        }
    }
}
