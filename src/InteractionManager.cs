/*
 * Handles the chef's space-bar actions on whatever lies within reach: killing rats, turning a rat
 * into wine in one of two blenders or into steak on one of two stoves, discarding held items, and
 * serving at the order window. Held items are shown by enabling hand models and tracked by
 * booleans, while each station keeps its own active, full and finished flags. Cooking runs as
 * coroutines that wait 5 seconds, and a cooked steak left 15 more seconds burns. Serving finds a
 * matching open order in GameManager and completes it, which pays and frees that slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InteractionManager : MonoBehaviour
{
    /// <summary>
    /// Radius of the overlap sphere searched on each key press, also drawn as a gizmo.
    /// </summary>
    public float interactionDistance = 2f;

    public GameObject ratInHand;
    /// <summary>
    /// A held rat, wine or steak blocks picking up anything else; burned and cooked steaks share
    /// isSteakInHand.
    /// </summary>
    private bool isRatInHand = false;
    public GameObject sorbetInHand;
    public GameObject burnedSteakInHand;
    public GameObject steakInHand;
    private bool isSteakInHand = false;
    public GameObject wineInHand;
    private bool isWineInHand = false;
    public GameObject sushiInHand;
    public GameObject soupInHand;
    public GameObject souffleInHand;


    public GameObject blenderLeft;
    /// <summary>
    /// Active while blending and full while wine waits to be taken; a new rat is accepted only when
    /// neither is set.
    /// </summary>
    private bool isBlenderLeftActive = false;
    private bool isBlenderLeftFull = false;
    private bool isBlenderLeftFinished = true;
    public GameObject blenderLeftCheckmark;

    public GameObject blenderRight;
    private bool isBlenderRightActive = false;
    private bool isBlenderRightFull = false;
    private bool isBlenderRightFinished = true;
    /// <summary>
    /// Shown while a blender holds wine; the blender's own mesh is hidden meanwhile.
    /// </summary>
    public GameObject blenderLeftFull;
    public GameObject blenderRightFull;
    public GameObject blenderRightCheckmark;


    public GameObject stoveUp;
    private bool isStoveUpActive = false;
    private bool isStoveUpFull = false;
    private bool isStoveUpFinished = true;
    /// <summary>
    /// Handle to the running cook coroutine, kept so taking the steak can stop it before it burns.
    /// </summary>
    private Coroutine stoveUpRoutine;
    public GameObject stoveUpRawRat;
    public GameObject stoveUpCookedRat;
    public GameObject stoveUpBurnedRat;
    public GameObject stoveUpSmoke;
    public GameObject stoveUpFire;
    public GameObject stoveUpCheckmark;
    public GameObject stoveUpExclamationMark;

    public GameObject stoveDown;
    private bool isStoveDownActive = false;
    private bool isStoveDownFull = false;
    private bool isStoveDownFinished = true;
    private Coroutine stoveDownRoutine;
    public GameObject stoveDownRawRat;
    public GameObject stoveDownCookedRat;
    public GameObject stoveDownBurnedRat;
    public GameObject stoveDownSmoke;
    public GameObject stoveDownFire;
    public GameObject stoveDownCheckmark;
    public GameObject stoveDownExclamationMark;

    /// <summary>
    /// Matched by reference against the colliders found in TryInteract.
    /// </summary>
    public GameObject trashCan;
    public GameObject orderWindow;

    public AudioSource blenderLeftSound;
    public AudioSource blenderRightSound;
    public AudioSource panUpSound;
    public AudioSource panDownSound;
    public AudioSource orderCompletedSound;
    public AudioSource ratKilledSound;
    public AudioSource backgroundMusic;
    public AudioSource trashCanSound;

    void Start()
    {
        backgroundMusic.Play();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            TryInteract();
        }
    }

    /// <summary>
    /// Called once per space press from Update.
    /// </summary>
    void TryInteract()
    {
        // Every collider in reach is a candidate; the first one that matches a rule triggers its
        // action and the loop breaks, so at most one action happens per press.
        Collider[] hitColliders = Physics.OverlapSphere(transform.position, interactionDistance);

        foreach (var hitCollider in hitColliders)
        {
            
            RatMovement rat = hitCollider.GetComponent<RatMovement>();

            if (hitCollider.gameObject == trashCan)
            {
                if (isRatInHand || isWineInHand || isSteakInHand)
                {
                    throwIntoTrash();
                    break;
                }
            }

            if (hitCollider.gameObject == orderWindow)
            {
                // Only the cooked steak model counts here, so a burned steak cannot be served and
                // can only go to the trash.
                if (isWineInHand || steakInHand.activeSelf) {
                    if (!isRatInHand) {
                        throwThroughWindow();
                        // Breaks even when no order matches, so the item stays in hand and no
                        // other rule is tried.
                        break;
                    }

                }
                
            }

            // A blender takes a rat only when idle and empty; the coroutine removes the rat from
            // the hand at once, before its first wait.
            if (hitCollider.gameObject == blenderLeft && !isBlenderLeftFull && isRatInHand && isBlenderLeftFinished && isBlenderLeftActive == false)
            {
                StartCoroutine(startMakingWineLeft());
                break;
            }

            if (hitCollider.gameObject == blenderRight && !isBlenderRightFull && isRatInHand && isBlenderRightFinished && isBlenderRightActive == false)
            {
                StartCoroutine(startMakingWineRight());
                break;
            }

            // Wine can be taken only after blending ended and with rat, wine and steak hands all
            // empty.
            if (hitCollider.gameObject == blenderLeft && isBlenderLeftActive == false && isRatInHand == false && isBlenderLeftFinished && isWineInHand == false && isBlenderLeftFull && isSteakInHand == false)
            {
                takeWineFromBlenderLeft();
                break;
            }

            if (hitCollider.gameObject == blenderRight && isBlenderRightActive == false && isRatInHand == false && isBlenderRightFinished && isWineInHand == false && isBlenderRightFull && isSteakInHand == false)
            {
                takeWineFromBlenderRight();
                break;
            }

            // Storing the handle lets TakeSteakFromStoveUp stop this coroutine later.
            if (hitCollider.gameObject == stoveUp && !isStoveUpFull && isStoveUpFinished && !isStoveUpActive && isRatInHand) {
                stoveUpRoutine = StartCoroutine(startMakingSteakUp());
                break;
            }

            if (hitCollider.gameObject == stoveDown && !isStoveDownFull && isStoveDownFinished && !isStoveDownActive && isRatInHand) {
                stoveDownRoutine = StartCoroutine(startMakingSteakDown());
                break;
            }

            // Taking from a stove needs empty hands, so a second dish is never picked up on top
            // of another.
            if (hitCollider.gameObject == stoveUp && !isStoveUpActive && !isRatInHand && isStoveUpFinished && isStoveUpFull && !isWineInHand && !isSteakInHand) {
                TakeSteakFromStoveUp();
                break;
            }

            if (hitCollider.gameObject == stoveDown && !isStoveDownActive && !isRatInHand && isStoveDownFinished && isStoveDownFull && !isWineInHand && !isSteakInHand) {
                TakeSteakFromStoveDown();
                break;
            }

            // Rules run per collider in the order OverlapSphere returns them, so with a rat and a
            // station both in reach, whichever collider comes first decides.
            if(rat != null && !isRatInHand && !isWineInHand && !isSteakInHand)
            {
                killRat(hitCollider);
                break;
            }
        }
    }

    /// <summary>
    /// Cooks on the upper stove: 5 seconds raw, then cooked with a checkmark, and if still there 15
    /// seconds later it is replaced by a burned steak with fire and a warning mark.
    /// </summary>
    IEnumerator startMakingSteakUp() {
        ratInHand.SetActive(false);
        isRatInHand = false;
        stoveUpRawRat.SetActive(true);
        isStoveUpActive = true;
        stoveUpSmoke.SetActive(true);
        panUpSound.Play();
        // isStoveUpActive stays true during this wait, which blocks both a second rat and taking
        // from the stove.
        yield return new WaitForSeconds(5f);
        stoveUpCheckmark.SetActive(true);
        stoveUpRawRat.SetActive(false);
        stoveUpCookedRat.SetActive(true);
        isStoveUpActive = false;
        // From here the flags let TryInteract route the next press at this stove to
        // TakeSteakFromStoveUp.
        isStoveUpFinished = true;
        isStoveUpFull = true;
        // Taking the steak stops this coroutine, so only a steak left on the stove is hidden here.
        yield return new WaitForSeconds(15f);
        stoveUpCheckmark.SetActive(false);
        stoveUpSmoke.SetActive(false);
        stoveUpCookedRat.SetActive(false);
        // Only a steak that was never taken reaches this point, and it burns.
        if (isStoveUpFull) {
            stoveUpBurnedRat.SetActive(true);
            stoveUpFire.SetActive(true);
            stoveUpExclamationMark.SetActive(true);
        }
    }

    /// <summary>
    /// Same timeline as the upper stove, using the lower stove's own flags, models and handle.
    /// </summary>
    IEnumerator startMakingSteakDown() {
        ratInHand.SetActive(false);
        isRatInHand = false;
        stoveDownRawRat.SetActive(true);
        isStoveDownActive = true;
        stoveDownSmoke.SetActive(true);
        panDownSound.Play();
        yield return new WaitForSeconds(5f);
        stoveDownCheckmark.SetActive(true);
        stoveDownRawRat.SetActive(false);
        stoveDownCookedRat.SetActive(true);
        isStoveDownActive = false;
        isStoveDownFinished = true;
        isStoveDownFull = true;
        yield return new WaitForSeconds(15f);
        stoveDownCheckmark.SetActive(false);
        stoveDownSmoke.SetActive(false);
        stoveDownCookedRat.SetActive(false);
        // A steak taken during the 15-second wait stops this coroutine, so no burned steak is
        // shown.
        if (isStoveDownFull) {
            stoveDownBurnedRat.SetActive(true);
            stoveDownFire.SetActive(true);
            stoveDownExclamationMark.SetActive(true);
        }
    }

    /// <summary>
    /// Hands the stove's content over as burned or cooked steak, depending on which model is
    /// showing.
    /// </summary>
    void TakeSteakFromStoveUp() {
        if (stoveUpBurnedRat.activeSelf) {
            stoveUpBurnedRat.SetActive(false);
            stoveUpFire.SetActive(false);
            burnedSteakInHand.SetActive(true);
            isSteakInHand = true;
            stoveUpExclamationMark.SetActive(false);
            
        } else {
            stoveUpCookedRat.SetActive(false);
            stoveUpSmoke.SetActive(false);
            steakInHand.SetActive(true);
            isSteakInHand = true;
            stoveUpCheckmark.SetActive(false);
            
        }
        // Cancels the pending burn step when a cooked steak is taken; after burning, the coroutine
        // has already ended.
        StopCoroutine(stoveUpRoutine);
        // With full cleared, finished still true and active false, the stove accepts a new rat.
        isStoveUpFull = false;
    }

    void TakeSteakFromStoveDown() {
        if (stoveDownBurnedRat.activeSelf) {
            stoveDownBurnedRat.SetActive(false);
            stoveDownFire.SetActive(false);
            burnedSteakInHand.SetActive(true);
            isSteakInHand = true;
            stoveDownExclamationMark.SetActive(false);
            
        } else {
            stoveDownCookedRat.SetActive(false);
            stoveDownSmoke.SetActive(false);
            steakInHand.SetActive(true);
            isSteakInHand = true;
            stoveDownCheckmark.SetActive(false);
            
        }
        StopCoroutine(stoveDownRoutine);
        isStoveDownFull = false;
    }

    /// <summary>
    /// Reverses the filled look: shows the blender mesh again, hides the full model and puts wine
    /// in hand.
    /// </summary>
    void takeWineFromBlenderRight() {
        MeshRenderer rightBlenderRenderer = blenderRight.GetComponent<MeshRenderer>();

        if (rightBlenderRenderer != null)
        {
            rightBlenderRenderer.enabled = true; 
        }

        blenderRightFull.SetActive(false);
        wineInHand.SetActive(true);
        isWineInHand = true;
        isBlenderRightFull = false;
        blenderRightCheckmark.SetActive(false);
    }

    void takeWineFromBlenderLeft()
    {
        MeshRenderer leftBlenderRenderer = blenderLeft.GetComponent<MeshRenderer>();

        if (leftBlenderRenderer != null)
        {
            leftBlenderRenderer.enabled = true; 
        }

        blenderLeftFull.SetActive(false);
        wineInHand.SetActive(true);
        isWineInHand = true;
        isBlenderLeftFull = false;
        blenderLeftCheckmark.SetActive(false);
    }

    /// <summary>
    /// Blends a rat into wine over 5 seconds; if the blender has no MeshRenderer, only the full
    /// model and checkmark change.
    /// </summary>
    IEnumerator startMakingWineRight()
    {
        ratInHand.SetActive(false);
        isRatInHand = false;
        isBlenderRightActive = true;
        MeshRenderer rightBlenderRenderer = blenderRight.GetComponent<MeshRenderer>();
        blenderRightSound.Play();

        // While active, the blender refuses both a new rat and taking wine.
        yield return new WaitForSeconds(5f);

        isBlenderRightActive = false;

        if (rightBlenderRenderer != null)
        {
            rightBlenderRenderer.enabled = false;
        }


        blenderRightFull.SetActive(true);
        isBlenderRightFinished = true;
        isBlenderRightFull = true;
        blenderRightCheckmark.SetActive(true);

    }

    IEnumerator startMakingWineLeft()
    {
        ratInHand.SetActive(false);
        isRatInHand = false;
        isBlenderLeftActive = true;
        MeshRenderer leftBlenderRenderer = blenderLeft.GetComponent<MeshRenderer>();
        blenderLeftSound.Play();

        yield return new WaitForSeconds(5f);

        isBlenderLeftActive = false;

        if (leftBlenderRenderer != null)
        {
            leftBlenderRenderer.enabled = false;
        }


        blenderLeftFull.SetActive(true);
        isBlenderLeftFinished = true;
        isBlenderLeftFull = true;
        blenderLeftCheckmark.SetActive(true);

    }

    /// <summary>
    /// Discards at most one held item, checked as rat, then wine, then steak; each steak kind hides
    /// its own model.
    /// </summary>
    void throwIntoTrash()
    {
        if (isRatInHand)
        {
            ratInHand.SetActive(false);
            isRatInHand = false;
            trashCanSound.Play();
        } 
        else if (isWineInHand)
        {
            wineInHand.SetActive(false);
            isWineInHand = false;
            trashCanSound.Play();
        }
        else if (isSteakInHand)
        {
            if (burnedSteakInHand.activeSelf)
            {
                burnedSteakInHand.SetActive(false);
                isSteakInHand = false;
                trashCanSound.Play();
            }
            else
            {
                steakInHand.SetActive(false);
                isSteakInHand = false;
                trashCanSound.Play();
            }
        }
    }

    /// <summary>
    /// The rat object is destroyed and the rat model appears in hand; the kill is counted in
    /// GameManager.
    /// </summary>
    void killRat(Collider collider)
    {
        Destroy(collider.gameObject);
        ratInHand.SetActive(true);
        isRatInHand = true;
        FindObjectOfType<GameManager>().incrementRatsKilled();
        ratKilledSound.Play();
    }

    void throwThroughWindow() {
        // Reads the live order table, so slots freed by expiry or completion appear as null and
        // are skipped.
        GameManager.Order[] orders= FindObjectOfType<GameManager>().orders;
        if(orders== null)
        {
            Debug.Log("orders is null");
            return;
        }
        if (isWineInHand)
        {
            // Check if the wine order exists
            int index = -1;
            // Serves the first wine order in slot order, not the one closest to expiring.
            for (int i = 0; i < orders.Length; i++)
            {
                if (orders[i] != null && orders[i].orderId == 0)//id 0 is wine
                {
                    index = i;
                    break;
                }
            }

            // Without a matching order nothing changes and the wine stays in hand.
            if (index != -1)
            {
                // Mark the order as completed
                orders[index].orderCompleted();
                wineInHand.SetActive(false);
                isWineInHand = false;
                orderCompletedSound.Play();
            }
        }
        else if (steakInHand.activeSelf)
        {
            // Check if the steak order exists
            int index = -1;
            for (int i = 0; i < orders.Length; i++)
            {
                if (orders[i] != null && orders[i].orderId == 1) // id 1 is Steak
                {
                    index = i;
                    break;
                }
            }

            // orderCompleted pays the time-weighted reward and clears the slot and its icon before
            // the steak leaves the hand.
            if (index != -1)
            {
                // Mark the order as completed
                orders[index].orderCompleted();
                steakInHand.SetActive(false);
                isSteakInHand = false;
                orderCompletedSound.Play();
            }
        }
    }

    /// <summary>
    /// Editor helper showing the interaction reach while the object is selected.
    /// </summary>
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, interactionDistance);
    }
}
