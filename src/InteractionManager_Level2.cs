using UnityEngine;
using System.Collections;

public class InteractionManager_Level2 : MonoBehaviour
{
    public GameObject ratInHand; // Prefab for the rat in hand
    private bool isRatInHand = false; // Whether the player currently has a rat
    public GameObject sorbetInHand; // Prefab for the sorbet in hand
    public GameObject burnedSteakInHand; // Prefab for the burned steak in hand
    public GameObject steakInHand; // Prefab for the steak in hand
    private bool isSteakInHand = false; // Whether the player currently has a steak
    public GameObject wineInHand; // prefab for the wine in hand
    private bool isWineInHand = false; // Whether the player has a wine
    public GameObject sushiInHand; // prefab for the sushi in hand
    private bool isSushiInHand = false; // Whether the player has a sushi
    public GameObject soupInHand; // prefab for the soup in hand
    public GameObject souffleInHand; // prefab for the souffle in hand
    public GameObject blenderLeft; // Prefab for the blenderLeft XD 
    private bool isBlenderLeftActive = false;
    private bool isBlenderLeftFull = false;
    private bool isBlenderLeftFinished = true;
    public GameObject blenderLeftCheckmark; // Prefab for the checkmark of the blenderLeft
    public GameObject blenderRight; // Prefab for the blenderRight XD 
    private bool isBlenderRightActive = false;
    private bool isBlenderRightFull = false;
    private bool isBlenderRightFinished = true;
    public GameObject blenderLeftFull; // prefab for the full blenderLeft
    public GameObject blenderRightFull; // prefab for the full blenderRight
    public GameObject blenderRightCheckmark; // prefab for the checkmark of the blenderRight

    //stove
    public GameObject stoveUp; // Prefab for the stove.
    private bool isStoveUpActive = false;
    private bool isStoveUpFull = false;
    private bool isStoveUpFinished = true;
    private Coroutine stoveUpRoutine;
    public GameObject stoveUpRawRat;
    public GameObject stoveUpCookedRat;
    public GameObject stoveUpBurnedRat;
    public GameObject stoveUpSmoke;
    public GameObject stoveUpFire;
    public GameObject stoveUpCheckmark;
    public GameObject stoveUpExclamationMark;

    public GameObject stoveDown; // Prefab for the stove.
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

    public GameObject cuttingBoard; // Prefab for the cutting board.
    public GameObject trashCan; // Prefab for the trash can.
    public GameObject orderWindow; // Prefab for the order window.
    public float interactionDistance = 2f; // Distance within which interactions are possible.

    // Variables for audio
    public AudioSource blenderLeftSound;
    public AudioSource blenderRightSound;
    public AudioSource panUpSound;
    public AudioSource panDownSound;
    public AudioSource orderCompletedSound;
    public AudioSource ratKilledSound;
    public AudioSource backgroundMusic;
    public AudioSource trashCanSound;
    public AudioSource cuttingBoardSound;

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

    private void TryInteract()
    {
        // Check if the chef is near any objects
        Collider[] colliders = Physics.OverlapSphere(transform.position, interactionDistance);

        // Colliders are checked in the order OverlapSphere returns them and the first matching
        // branch returns, so only one interaction happens per key press even when several stations
        // are in range.
        foreach (var collider in colliders)
        {
            // Get the RatMovement script attached to the detected collider
            RatMovement ratMovement = collider.GetComponent<RatMovement>();
            // If the interactable is the trash can
            if (collider.gameObject == trashCan)
            {
                // Only one item is discarded per press; throwIntoTrash drops the rat first, then
                // wine, steak and sushi.
                if (isRatInHand || isWineInHand || isSteakInHand || isSushiInHand) 
                {
                    throwIntoTrash();
                    return;
                }
            }
            //thrown into order window
            else if (collider.gameObject == orderWindow)
            {
                // The order window accepts a held steak only through steakInHand being active, so
                // a burned steak (isSteakInHand true, steakInHand inactive) never matches here and
                // can only go to the bin.
                if (isWineInHand || steakInHand.activeSelf || isSushiInHand)
                {
                    // The rat check keeps a dish from being delivered while a rat is also held.
                    if(!isRatInHand)
                    {
                        throwThroughWindow();
                        return;
                    }
                }
            }
            // If the interactable is the left blenderLeft
            else if (collider.gameObject == blenderLeft && !isBlenderLeftFull && isRatInHand && isBlenderLeftFinished && !isBlenderLeftActive)
            {
                StartCoroutine(startMakingWineLeft());
                return;
            }
            // If the interactable is the right blenderRight
            else if (collider.gameObject == blenderRight && !isBlenderRightFull && isRatInHand && isBlenderRightFinished && !isBlenderRightActive)
            {
                StartCoroutine(startMakingWineRight());
                return;
            }
            // if get rat out of blenderLeft
            else if (collider.gameObject == blenderLeft && !isBlenderLeftActive && !isRatInHand && isBlenderLeftFinished && !isWineInHand && isBlenderLeftFull && !isSteakInHand && !isSushiInHand)
            {
                TakeWineFromBlenderLeft();
                return;
            }
            // if get rat out of blenderRight
            else if (collider.gameObject == blenderRight && !isBlenderRightActive && !isRatInHand && isBlenderRightFinished && !isWineInHand && isBlenderRightFull && !isSteakInHand && !isSushiInHand)
            {
                TakeWineFromBlenderRight();
                return;
            }
            else if (collider.gameObject == stoveUp && !isStoveUpFull && isStoveUpFinished && !isStoveUpActive && isRatInHand)
            {
                stoveUpRoutine = StartCoroutine(startMakingSteakUp());
                return;
            }
            else if (collider.gameObject == stoveDown && !isStoveDownFull && isStoveDownFinished && !isStoveDownActive && isRatInHand)
            {
                stoveDownRoutine = StartCoroutine(startMakingSteakDown());
                return;
            }
            else if (collider.gameObject == stoveUp && !isStoveUpActive && !isRatInHand && isStoveUpFinished && isStoveUpFull && !isWineInHand && !isSteakInHand && !isSushiInHand)
            {
                TakeSteakFromStoveUp();
                return;
            }
            else if (collider.gameObject == stoveDown && !isStoveDownActive && !isRatInHand && isStoveDownFinished && isStoveDownFull && !isWineInHand && !isSteakInHand && !isSushiInHand)
            {
                TakeSteakFromStoveDown();
                return;
            }
            else if (collider.gameObject == cuttingBoard && isRatInHand && !isWineInHand && !isSteakInHand)
            {
                StartCoroutine(MakeSushi());
                return;
            }
            else if (ratMovement != null && !isRatInHand && !isWineInHand && !isSteakInHand && !isSushiInHand)
            {
                killRat(collider);
                return;
            }
        }
        
    }

    private IEnumerator MakeSushi()
    {
        ratInHand.SetActive(false);
        isRatInHand = false;

        ChefMovement chefMovement = GetComponent<ChefMovement>();
        // Movement stays disabled for the whole cut, so the chef cannot walk away from the board
        // mid-cut.
        chefMovement.enabled = false; // Disable movement
        cuttingBoardSound.Play();
        yield return new WaitForSeconds(3); // Wait for 3 seconds
        sushiInHand.SetActive(true); // Display the sushi in hand
        chefMovement.enabled = true; // Re-enable movement
        isSushiInHand = true;

    }

    private IEnumerator startMakingSteakUp()
    {
        //sets rat prefab not active
        ratInHand.SetActive(false);
        isRatInHand = false;
        //sets rawRat prefav active
        stoveUpRawRat.SetActive(true);
        // isStoveUpActive blocks both starting another steak and taking one out while the rat is
        // still raw.
        isStoveUpActive = true;
        stoveUpSmoke.SetActive(true);
        panUpSound.Play();
        yield return new WaitForSeconds(5);
        stoveUpCheckmark.SetActive(true);
        stoveUpRawRat.SetActive(false);
        stoveUpCookedRat.SetActive(true);
        isStoveUpActive = false;
        isStoveUpFinished = true;
        isStoveUpFull = true;
        // The cooked steak stays on the stove for 15 seconds before burning, so a player has that
        // long to collect it after the checkmark shows at 5 seconds.
        yield return new WaitForSeconds(15);
        stoveUpCheckmark.SetActive(false);
        stoveUpSmoke.SetActive(false);
        stoveUpCookedRat.SetActive(false);
        // TakeSteakFromStoveUp stops this coroutine, so a steak taken within the 15 seconds never
        // burns, and the next steak on this stove keeps its own timing.
        if (isStoveUpFull)
        {
            stoveUpBurnedRat.SetActive(true);
            stoveUpFire.SetActive(true);
            stoveUpExclamationMark.SetActive(true);
        }
    }

    private IEnumerator startMakingSteakDown()
    {
        ratInHand.SetActive(false);
        isRatInHand = false;
        stoveDownRawRat.SetActive(true);
        isStoveDownActive = true;
        stoveDownSmoke.SetActive(true);
        panDownSound.Play();
        yield return new WaitForSeconds(5);
        stoveDownCheckmark.SetActive(true);
        stoveDownRawRat.SetActive(false);
        stoveDownCookedRat.SetActive(true);
        isStoveDownActive = false;
        isStoveDownFinished = true;
        isStoveDownFull = true;
        // The cooked steak must be taken within these 15 seconds or it turns into a burned steak.
        yield return new WaitForSeconds(15);
        stoveDownCheckmark.SetActive(false);
        stoveDownSmoke.SetActive(false);
        stoveDownCookedRat.SetActive(false);
        // TakeSteakFromStoveDown stops this coroutine, so taking the steak within the 15 seconds
        // prevents the burned state from appearing.
        if (isStoveDownFull)
        {
            stoveDownBurnedRat.SetActive(true);
            stoveDownFire.SetActive(true);
            stoveDownExclamationMark.SetActive(true);
        }
    }

    private void TakeSteakFromStoveUp()
    {
        // The burned rat is shown only after the burn timer, so its visibility tells a burned dish
        // from a cooked one at pickup.
        if (stoveUpBurnedRat.activeSelf)
        {
            stoveUpBurnedRat.SetActive(false);
            stoveUpFire.SetActive(false);
            burnedSteakInHand.SetActive(true);
            isSteakInHand = true;
            stoveUpExclamationMark.SetActive(false);
        }
        else
        {
            stoveUpCookedRat.SetActive(false);
            stoveUpSmoke.SetActive(false);
            steakInHand.SetActive(true);
            isSteakInHand = true;
            stoveUpCheckmark.SetActive(false);
        }
        StopCoroutine(stoveUpRoutine);
        isStoveUpFull = false;
    }

    private void TakeSteakFromStoveDown()
    {
        // The burned rat's visibility separates a burned pickup from a cooked one.
        if (stoveDownBurnedRat.activeSelf)
        {
            stoveDownBurnedRat.SetActive(false);
            stoveDownFire.SetActive(false);
            burnedSteakInHand.SetActive(true);
            isSteakInHand = true;
            stoveDownExclamationMark.SetActive(false);
        }
        else
        {
            stoveDownCookedRat.SetActive(false);
            stoveDownSmoke.SetActive(false);
            steakInHand.SetActive(true);
            isSteakInHand = true;
            stoveDownCheckmark.SetActive(false);
        }
        StopCoroutine(stoveDownRoutine);
        isStoveDownFull = false;
    }

    private void TakeWineFromBlenderRight()
    {
        
        MeshRenderer blenderRightRenderer = blenderRight.GetComponent<MeshRenderer>();
        if (blenderRightRenderer != null)
        {
            // The plain blender mesh was hidden when the wine finished, so it is shown again once
            // the full version is removed.
            blenderRightRenderer.enabled = true; // Enable the renderer of the parent object
        }
        blenderRightFull.SetActive(false);
        wineInHand.SetActive(true); // Ersetzt die Ratte durch ein Getränk
        isWineInHand = true;
        isBlenderRightFull = false;
        blenderRightCheckmark.SetActive(false);
    }

    private void TakeWineFromBlenderLeft()
    {
        MeshRenderer blenderLeftRenderer = blenderLeft.GetComponent<MeshRenderer>();
        if (blenderLeftRenderer != null)
        {
            // Re-shows the plain blender mesh hidden by startMakingWineLeft.
            blenderLeftRenderer.enabled = true; // Enable the renderer of the parent object
        }
        blenderLeftFull.SetActive(false);
        wineInHand.SetActive(true); // Ersetzt die Ratte durch einen Wein
        isWineInHand = true;
        isBlenderLeftFull = false;
        blenderLeftCheckmark.SetActive(false);
    }

   
    private IEnumerator startMakingWineRight()
    {
        ratInHand.SetActive(false);
        isRatInHand = false;
        isBlenderRightActive = true;
        // The renderer is looked up before the wait and hidden afterwards, when the full blender
        // object is shown in its place.
        MeshRenderer rightBlenderRenderer = blenderRight.GetComponent<MeshRenderer>();
        blenderRightSound.Play();
        // Blending takes five seconds; isBlenderRightActive keeps the blender from being used
        // again meanwhile.
        yield return new WaitForSeconds(5);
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

    private IEnumerator startMakingWineLeft()
    {
        ratInHand.SetActive(false);
        isRatInHand = false;
        isBlenderLeftActive = true;
        MeshRenderer leftBlenderRenderer = blenderLeft.GetComponent<MeshRenderer>();
        blenderLeftSound.Play();
        // Blending takes five seconds before the wine can be collected.
        yield return new WaitForSeconds(5);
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

    private void throwIntoTrash()
    {
        // Each branch returns after one item, so a single press empties only one hand slot.
        if (isRatInHand)
        {
            ratInHand.SetActive(false); // Zeige den Zustand an, dass die Ratte in den Mülleimer geworfen wurde
            isRatInHand = false;
            trashCanSound.Play();
            return; 
        }
        if (isWineInHand)
        {
            wineInHand.SetActive(false); // Das Getränk wird in den Mülleimer geworfen
            isWineInHand = false;
            trashCanSound.Play();
            return;
        }
        if (isSteakInHand)
        {
            // A burned and a normal steak share isSteakInHand, so the active prefab decides which
            // one to hide.
            if(burnedSteakInHand.activeSelf)
            {
                burnedSteakInHand.SetActive(false);
                isSteakInHand = false;
                trashCanSound.Play();
                return;
            }
            else
            {
                steakInHand.SetActive(false);
                isSteakInHand = false;
                trashCanSound.Play();
                return;
            }
        }
        if (isSushiInHand)
        {
            sushiInHand.SetActive(false); // Das Sushi wird in den Mülleimer geworfen
            isSushiInHand = false;
            trashCanSound.Play();
        }
    }


    private void killRat(Collider collider)
    {
        // Ratte in die Hand des Spielers nehmen
        Destroy(collider.gameObject); // Entferne die Ratte aus der Szene
        ratInHand.SetActive(true); // Zeige die Ratte in der Hand
        isRatInHand = true; // Wir merken uns, dass die Ratte in der Hand ist
        // FindObjectOfType searches the scene on every catch; a GameManager must exist or the next
        // line throws.
        GameManager gameManager = FindObjectOfType<GameManager>();
        gameManager.incrementRatsKilled();
        ratKilledSound.Play();
    }

    private void throwThroughWindow()
    {
        // The order list must be present on the GameManager; a missing manager throws here.
        GameManager gameManager = FindObjectOfType<GameManager>();
        GameManager.Order[] orders = gameManager.orders;
        if (isWineInHand)
        {
            // Orders are searched in array order and the first matching slot is completed, so with
            // two wine orders the earlier slot is filled first.
            int foundIndex = -1; // -1 bedeutet, nicht gefunden
            for (int i = 0; i < orders.Length; i++)
            {
                // Empty slots are skipped; orderId 0 is wine, 1 steak and 2 sushi, matching the
                // dish branches below.
                if (orders[i] != null && orders[i].orderId == 0)
                {
                    foundIndex = i;
                    break; // Break out of the loop when the item is found
                }
            }
            // With no matching order the dish stays in hand and nothing plays.
            if (foundIndex != -1)
            {
                orders[foundIndex].orderCompleted();
                wineInHand.SetActive(false);
                isWineInHand = false;
                orderCompletedSound.Play();
            }
        }
        else if (steakInHand.activeSelf)
        {
            int foundIndex = -1; // -1 bedeutet, nicht gefunden
            for (int i = 0; i < orders.Length; i++)
            {
                if (orders[i] != null && orders[i].orderId == 1)
                {
                    foundIndex = i;
                    break; // Break out of the loop when the item is found
                }
            }
            if (foundIndex != -1)
            {
                orders[foundIndex].orderCompleted();
                steakInHand.SetActive(false);
                isSteakInHand = false;
                orderCompletedSound.Play();
            }
        }
        else if (isSushiInHand)
        {
            int foundIndex = -1; // -1 bedeutet, nicht gefunden
            for (int i = 0; i < orders.Length; i++)
            {
                if (orders[i] != null && orders[i].orderId == 2)
                {
                    foundIndex = i;
                    break; // Break out of the loop when the item is found
                }
            }
            if (foundIndex != -1)
            {
                orders[foundIndex].orderCompleted();
                sushiInHand.SetActive(false);
                isSushiInHand = false;
                orderCompletedSound.Play();
            }
        }
    }

}
