using UnityEngine;

/// <summary>
/// Wanders on the XZ plane at y = 0, heading for random points inside the min/max bounds.
/// </summary>
public class RatMovement : MonoBehaviour
{
    // Movement properties
    public float movementSpeed = 2f;
    public float rotationSpeed = 900f;
    public float changeDirectionInterval = 2f;
    public float minX = -5f;
    public float maxX = 5f;
    public float minZ = -5f;
    public float maxZ = 5f;
    /// <summary>
    /// SmoothDamp reaches roughly the target in about this many seconds, capped at movementSpeed.
    /// </summary>
    private float smoothTime = 0.3f;
    private Vector3 velocity = Vector3.zero;
    private Vector3 targetPoint; // Random target point
    private bool isChangingDirection;

    void Start()
    {
        // Initialize the rat to start moving toward a random point
        StartCoroutine(ChangeDirection());
    }

    void Update()
    {
        MoveTowardsPoint();
    }

    /// <summary>
    /// Until the first ChangeDirection finishes, targetPoint is the origin, so a new rat first
    /// heads there.
    /// </summary>
    void MoveTowardsPoint()
    {
        // Smoothly move towards the target point
        transform.position = Vector3.SmoothDamp(transform.position, targetPoint, ref velocity, smoothTime, movementSpeed);

        // Rotate to face the direction of movement
        Vector3 direction = (targetPoint - transform.position).normalized;
        // Skipping a zero direction avoids LookRotation being given a zero vector on arrival.
        if (direction != Vector3.zero)
        {
            Quaternion toRotation = Quaternion.LookRotation(direction, Vector3.up);
            transform.rotation = Quaternion.RotateTowards(transform.rotation, toRotation, rotationSpeed * Time.deltaTime);
        }

        // Check if the rat has reached the current target point
        if (Vector3.Distance(transform.position, targetPoint) < 0.1f && !isChangingDirection)
        {
            // Start coroutine to pick a new target point after a delay
            StartCoroutine(ChangeDirection());
        }
    }

    // Coroutine to randomly change the target direction at intervals
    private System.Collections.IEnumerator ChangeDirection()
    {
        isChangingDirection = true;
        // Wait for the specified interval before changing direction
        yield return new WaitForSeconds(changeDirectionInterval);

        // Pick a new random target point within the defined range
        targetPoint = new Vector3(Random.Range(minX, maxX), 0, Random.Range(minZ, maxZ));
        isChangingDirection = false;
    }
}
