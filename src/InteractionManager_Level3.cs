/*
 * Runs the player's kitchen interactions for this level: each Space press looks for the nearest
 * relevant station or rat and performs at most one action. A rat is caught by hand, then turned
 * into wine in a blender, a steak on a stove or sushi on the cutting board; wine can be chilled
 * into sorbet in the fridge. Each held item is a child GameObject shown on the chef plus a private
 * flag, and the guards in TryInteract read those flags to pick the action. Timed steps run as
 * coroutines that flip station flags and show models and markers when done, and served dishes
 * complete entries in GameManager's order list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InteractionManager_Level3 : MonoBehaviour
{
    /// <summary>
    /// Held-item pairs: the GameObject is the model shown in the chef's hands and the matching flag
    /// records that it is held. Sorbet and steak are sometimes tested by activeSelf instead of the
    /// flag, so the two must be switched together.
    /// </summary>
    public GameObject ratInHand;
    private bool isRatInHand = false;

    public GameObject sorbetInHand;
    public GameObject burnedSteakInHand;

    public GameObject steakInHand;
    private bool isSteakInHand = false;
    
    public GameObject wineInHand;
    private bool isWineInHand = false;

    public GameObject sushiInHand;
    private bool isSushiInHand = false;

    public GameObject soupInHand;
    public GameObject souffleInHand;
    
    /// <summary>
    /// Radius in world units of the OverlapSphere around the chef; only colliders inside it can be
    /// used.
    /// </summary>
    public float interactionDistance = 2f;

    public GameObject blenderLeft;
    /// <summary>
    /// Each blender has three flags. Active means blending is under way, and Full means wine is
    /// waiting to be taken. Finished starts true and is required by both the fill check and the
    /// take check.
    /// </summary>
    private bool isBlenderLeftActive = false;
    private bool isBlenderLeftFull = false;
    private bool isBlenderLeftFinished = true;
    public GameObject blenderLeftCheckmark;

    public GameObject blenderRight;
    private bool isBlenderRightActive = false;
    private bool isBlenderRightFull = false;
    private bool isBlenderRightFinished = true;
    public GameObject blenderLeftFull;
    public GameObject blenderRightFull;
    public GameObject blenderRightCheckmark;

    public GameObject stoveUp;
    private bool isStoveUpActive = false;
    private bool isStoveUpFull = false;
    private bool isStoveUpFinished = true;
    /// <summary>
    /// Handle kept so that taking the steak can stop this coroutine before its burn step runs.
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

    public GameObject cuttingBoard;

    public GameObject fridge;
    private bool isFridgeFull = false;
    /// <summary>
    /// isFridgeFull is set when wine goes in and cleared only when the sorbet is taken, so it
    /// blocks a second wine. isSorbetDone becomes true only after the chill delay.
    /// </summary>
    private bool isSorbetDone = false;
    private bool isSorbetInHand = false;
    public GameObject fridgeCheckmark;

    public GameObject trashCan;

    public GameObject orderWindow;

    // Audio
    public AudioSource blenderLeftSound;
    public AudioSource blenderRightSound;
    public AudioSource panUpSound;
    public AudioSource panDownSound;
    public AudioSource orderCompletedSound;
    public AudioSource ratKilledSound;
    public AudioSource backgroundMusic;
    public AudioSource trashCanSound;
    public AudioSource cuttingBoardSound;
    public AudioSource fridgeSound;
    

    /// <summary>
    /// Music is started once when the level's manager starts.
    /// </summary>
    void Start()
    {
        backgroundMusic.Play();
    }

    void Update()
    {
        // GetKeyDown is true only on the frame the key goes down, so holding Space performs one
        // interaction, not one per frame.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            TryInteract();
        }
    }

    void TryInteract()
    {
        // The colliders are tried in the order OverlapSphere returns them, and the first one that
        // meets a rule wins. Each handled case returns, so a press never does two things. If
        // nothing in reach matches, the press does nothing.
        Collider[] colliders = Physics.OverlapSphere(transform.position, interactionDistance);
        foreach (Collider collider in colliders)
        {
            RatMovement ratMovement = collider.GetComponent<RatMovement>();

            // With empty hands the trash rule falls through to the checks below, which the trash
            // can itself never satisfies.
            if (collider.gameObject == trashCan)
            {
                if (isRatInHand || isWineInHand || isSteakInHand || isSushiInHand || isSorbetInHand)
                {
                    throwIntoTrash();
                    return;
                }
            }

            // The window takes a cooked steak only while steakInHand is visible. A burned steak
            // sets isSteakInHand but not that model, so it is never served here and can only be
            // thrown away. Once the window rule matches, the press ends even if no order takes the
            // dish.
            if (collider.gameObject == orderWindow)
            {
                if (isWineInHand || steakInHand.activeSelf || isSushiInHand || isSorbetInHand)
                {
                    if (!isRatInHand)
                    {
                        throwThroughWindow();
                        return;
                    }
                }
            }

            // Filling a blender needs a rat in hand and an idle, empty blender. Taking from it
            // below needs empty hands and a full, idle blender, so the two rules never match the
            // same press.
            if (collider.gameObject == blenderLeft && !isBlenderLeftFull && isRatInHand && isBlenderLeftFinished && !isBlenderLeftActive)
            {
                StartCoroutine(startMakingWineLeft());
                return;
            }

            if (collider.gameObject == blenderRight && !isBlenderRightFull && isRatInHand && isBlenderRightFinished && !isBlenderRightActive)
            {
                StartCoroutine(startMakingWineRight());
                return;
            }

            if (collider.gameObject == blenderLeft && !isBlenderLeftActive && !isRatInHand && isBlenderLeftFinished && !isWineInHand && isBlenderLeftFull && !isSteakInHand && !isSushiInHand && !isSorbetInHand)
            {
                TakeWineFromBlenderLeft();
                return;
            }

            if (collider.gameObject == blenderRight && !isBlenderRightActive && !isRatInHand && isBlenderRightFinished && !isWineInHand && isBlenderRightFull && !isSteakInHand && !isSushiInHand && !isSorbetInHand)
            {
                TakeWineFromBlenderRight();
                return;
            }

            // The stove keeps the routine handle, which TakeSteakFromStoveUp later needs for
            // StopCoroutine.
            if (collider.gameObject == stoveUp && !isStoveUpFull && isStoveUpFinished && !isStoveUpActive && isRatInHand)
            {
                stoveUpRoutine = StartCoroutine(startMakingSteakUp());
                return;
            }

            if (collider.gameObject == stoveDown && !isStoveDownFull && isStoveDownFinished && !isStoveDownActive && isRatInHand)
            {
                stoveDownRoutine = StartCoroutine(startMakingSteakDown());
                return;
            }

            // A stove counts as full from the end of cooking until its steak is taken, whether the
            // steak is cooked or burned, so this rule also picks up burned steaks.
            if (collider.gameObject == stoveUp && !isStoveUpActive && !isRatInHand && isStoveUpFinished && isStoveUpFull && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand)
            {
                TakeSteakFromStoveUp();
                return;
            }
            if (collider.gameObject == stoveDown && !isStoveDownActive && !isRatInHand && isStoveDownFinished && isStoveDownFull && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand)
            {
                TakeSteakFromStoveDown();
                return;
            }

             // Starting sushi or sorbet or taking a sorbet also ends the press.
             if (collider.gameObject == cuttingBoard && isRatInHand && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand)
            {
                // Sushi needs only a rat in hand, with no other item held.
                StartCoroutine(MakeSushi());
                return;
            }
            else if (collider.gameObject == fridge && isWineInHand && !isFridgeFull && !isRatInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand)
            {
                StartCoroutine(MakeSorbet());
                return;
            }
            else if (collider.gameObject == fridge && isSorbetDone && !isRatInHand && !isSteakInHand && !isWineInHand && !isSushiInHand && !isSorbetInHand)
            {
                TakeSorbetFromFridge();
                return;
            }
            else if (ratMovement != null && !isRatInHand && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand)
            {
                // Catching a rat needs completely empty hands, so the chef never holds two items
                // from this path.
                killRat(collider);
                return;
            }
        }
    }

    /// <summary>
    /// The sorbet becomes the held item. Clearing both fridge flags reopens the fridge for the next
    /// wine.
    /// </summary>
    void TakeSorbetFromFridge()
    {
        sorbetInHand.SetActive(true);
        isFridgeFull = false;
        isSorbetDone = false;
        isSorbetInHand = true;
        fridgeCheckmark.SetActive(false);
        fridgeSound.Play();
    }

    /// <summary>
    /// The wine leaves the hand and the fridge is marked full at once. Only after 5 seconds can the
    /// sorbet be taken.
    /// </summary>
    IEnumerator MakeSorbet()
    {
        wineInHand.SetActive(false);
        isWineInHand = false;
        isFridgeFull = true;
        fridgeSound.Play();

        // Until this wait ends, isSorbetDone stays false, so the take rule in TryInteract cannot
        // match yet.
        yield return new WaitForSeconds(5);
        isSorbetDone = true;
        fridgeCheckmark.SetActive(true);
    }

    /// <summary>
    /// The rat leaves the hand at once, and the sushi appears 3 seconds later.
    /// </summary>
    IEnumerator MakeSushi()
    {
        ratInHand.SetActive(false);
        isRatInHand = false;

        // The chef cannot move while chopping because ChefMovement is disabled for the wait and
        // enabled again afterwards. This assumes the component sits on the same GameObject.
        ChefMovement chefMovement = GetComponent<ChefMovement>();
        chefMovement.enabled = false;

        cuttingBoardSound.Play();

        // The sushi flag is set only after the delay, so the sushi cannot be served or trashed
        // during the chop.
        yield return new WaitForSeconds(3);
        sushiInHand.SetActive(true);
        chefMovement.enabled = true;
        isSushiInHand = true;
    }

    /// <summary>
    /// The stove has two timed stages. Cooking takes 5 seconds; if the steak is left, 15 seconds
    /// later it burns. For example, a rat placed at t=0 is cooked at t=5 and burns at t=20 unless
    /// it is taken first.
    /// </summary>
    IEnumerator startMakingSteakUp()
    {
        ratInHand.SetActive(false);
        isRatInHand = false;
        stoveUpRawRat.SetActive(true);
        isStoveUpActive = true;
        stoveUpSmoke.SetActive(true);
        panUpSound.Play();

        // During cooking isStoveUpActive is true, which blocks both placing and taking at this
        // stove.
        yield return new WaitForSeconds(5);
        stoveUpCheckmark.SetActive(true);
        stoveUpRawRat.SetActive(false);
        stoveUpCookedRat.SetActive(true);
        isStoveUpActive = false;
        isStoveUpFinished = true;
        isStoveUpFull = true;

        // If time is out then it burns
        yield return new WaitForSeconds(15);
        // The cooked model, smoke and checkmark are cleared whenever this step is reached. The
        // burned set only appears if the steak is still on the stove.
        stoveUpCheckmark.SetActive(false);
        stoveUpSmoke.SetActive(false);
        stoveUpCookedRat.SetActive(false);

        // Only a steak still sitting on the stove burns: taking it stops this coroutine, so no
        // burned steak, fire or warning appears.
        if(isStoveUpFull)
        {
            stoveUpBurnedRat.SetActive(true);
            stoveUpFire.SetActive(true);
            stoveUpExclamationMark.SetActive(true);
        }
    }

     /// <summary>
     /// Same two-stage cook-then-burn timeline as the upper stove, using the lower stove's own
     /// flags, models and routine handle.
     /// </summary>
     IEnumerator startMakingSteakDown()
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

        // If time is over then it burns
        yield return new WaitForSeconds(15);
        stoveDownCheckmark.SetActive(false);
        stoveDownSmoke.SetActive(false);
        stoveDownCookedRat.SetActive(false);

        // isStoveDownFull is cleared only by TakeSteakFromStoveDown, which also stops this
        // coroutine.
        if(isStoveDownFull)
        {
            stoveDownBurnedRat.SetActive(true);
            stoveDownFire.SetActive(true);
            stoveDownExclamationMark.SetActive(true);
        }
    }

    /// <summary>
    /// Which model is visible decides the result. A burned rat gives the burned steak model,
    /// otherwise the cooked one. Both set isSteakInHand.
    /// </summary>
    void TakeSteakFromStoveUp()
    {
        if(stoveUpBurnedRat.activeSelf)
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
        
        // Stopping the routine keeps an untaken cooked steak from later switching the stove to its
        // burned state. After a burn the coroutine has already ended.
        StopCoroutine(stoveUpRoutine);
        isStoveUpFull = false;
    }

    void TakeSteakFromStoveDown()
    {
        if(stoveDownBurnedRat.activeSelf)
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

    /// <summary>
    /// The blender's own mesh is hidden while the separate full model is shown. Taking the wine
    /// swaps them back and clears the checkmark.
    /// </summary>
    void TakeWineFromBlenderRight()
    {
        // A blender without a MeshRenderer is still handled, and only the full model and flags
        // change.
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

    void TakeWineFromBlenderLeft()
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
    /// The rat is consumed at once and the blender is marked active for 5 seconds. The blender then
    /// holds wine until TakeWineFromBlenderRight runs.
    /// </summary>
    IEnumerator startMakingWineRight()
    {
        ratInHand.SetActive(false);
        isRatInHand = false;
        isBlenderRightActive = true;

        // The renderer is looked up before the wait, and the component found then is the one
        // hidden afterwards.
        MeshRenderer rightBlenderRenderer = blenderRight.GetComponent<MeshRenderer>();
        blenderRightSound.Play();

        // While this wait runs, isBlenderRightActive blocks both the fill and take rules for this
        // blender.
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

    /// <summary>
    /// Same flow as the right blender, using the left blender's flags, renderer, sound and models.
    /// </summary>
    IEnumerator startMakingWineLeft()
    {
        ratInHand.SetActive(false);
        isRatInHand = false;
        isBlenderLeftActive = true;

        MeshRenderer leftBlenderRenderer = blenderLeft.GetComponent<MeshRenderer>();
        blenderLeftSound.Play();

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

    /// <summary>
    /// Only one item is discarded per press, checked in the order rat, wine, steak, sushi, sorbet.
    /// If flags somehow marked two items, the earlier one in that order goes first.
    /// </summary>
    void throwIntoTrash()
    {
        if(isRatInHand)
        {
            ratInHand.SetActive(false);
            isRatInHand = false;
            trashCanSound.Play();
        }
        else if(isWineInHand)
        {
            wineInHand.SetActive(false);
            isWineInHand = false;
            trashCanSound.Play();
        }
        else if(isSteakInHand)
        {
            // A burned steak and a cooked steak share isSteakInHand, so the visible model decides
            // which one is hidden.
            if(burnedSteakInHand.activeSelf)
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
        else if(isSushiInHand)
        {
            sushiInHand.SetActive(false);
            isSushiInHand = false;
            trashCanSound.Play();
        }
        else if(sorbetInHand.activeSelf)
        {
            sorbetInHand.SetActive(false);
            isSorbetInHand = false;
            trashCanSound.Play();
        }
    }

    /// <summary>
    /// The rat's GameObject is destroyed and replaced by the held rat model, and the GameManager's
    /// kill counter goes up by one.
    /// </summary>
    void killRat(Collider collider)
    {
        Destroy(collider.gameObject);
        ratInHand.SetActive(true);
        isRatInHand = true;

        // The GameManager is found by a scene search on each kill rather than stored.
        GameManager gm = FindObjectOfType<GameManager>();
        gm.incrementRatsKilled();
        ratKilledSound.Play();
    }

    /// <summary>
    /// Each dish matches one orderId: wine 0, steak 1, sushi 2, sorbet 3. The first non-null order
    /// with that id is completed. For example, holding wine with orders [null, steak, wine] picks
    /// index 2. With no match the dish stays in hand.
    /// </summary>
    void throwThroughWindow()
    {
        GameManager gm = FindObjectOfType<GameManager>();

        GameManager.Order[] orders = gm.orders;

        if (isWineInHand)
        {
            // -1 means no matching order was found, and null slots in the order array are skipped.
            int foundIndex = -1;
            for(int i = 0; i < orders.Length; i++)
            {
                if(orders[i] != null && orders[i].orderId == 0)
                {
                    foundIndex = i;
                    break;
                }
            }
            // The held item and its flag are cleared only after an order accepts it.
            if(foundIndex != -1)
            {
                orders[foundIndex].orderCompleted();
                wineInHand.SetActive(false);
                isWineInHand = false;
                orderCompletedSound.Play();
            }

        }
        else if (steakInHand.activeSelf)
        {
            int foundIndex = -1;
            for(int i = 0; i < orders.Length; i++)
            {
                if(orders[i] != null && orders[i].orderId == 1)
                {
                    foundIndex = i;
                    break;
                }
            }
            if(foundIndex != -1)
            {
                orders[foundIndex].orderCompleted();
                steakInHand.SetActive(false);
                isSteakInHand = false;
                orderCompletedSound.Play();
            }
        }
        else if (isSushiInHand)
        {
            int foundIndex = -1;
            for(int i = 0; i < orders.Length; i++)
            {
                if(orders[i] != null && orders[i].orderId == 2)
                {
                    foundIndex = i;
                    break;
                }
            }
            if(foundIndex != -1)
            {
                orders[foundIndex].orderCompleted();
                sushiInHand.SetActive(false);
                isSushiInHand = false;
                orderCompletedSound.Play();
            }
        }
        else if (sorbetInHand.activeSelf)
        {
           int foundIndex = -1;
            for(int i = 0; i < orders.Length; i++)
            {
                if(orders[i] != null && orders[i].orderId == 3)
                {
                    foundIndex = i;
                    break;
                }
            }
            if(foundIndex != -1)
            {
                orders[foundIndex].orderCompleted();
                sorbetInHand.SetActive(false);
                isSorbetInHand = false;
                orderCompletedSound.Play();
            }
        }
    }
}
