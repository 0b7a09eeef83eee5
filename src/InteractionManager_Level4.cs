/*
 * Runs the chef's kitchen interactions: each Space press scans the colliders near the chef and
 * performs at most one action for the first collider and condition that match. What the chef
 * carries is tracked twice, by a private flag and by whether the matching in-hand model is active,
 * and every branch tests these before acting. Stations turn a caught rat into dishes through timed
 * coroutines: blenders make wine, stoves cook steak that later burns, the cutting board makes
 * sushi, the fridge chills wine into sorbet, and a pot, sink and soup stove sequence yields three
 * servings of soup. Dishes are delivered at the order window to a matching GameManager order, and
 * anything held except a pot can be dropped in the trash.
 */
using System.Collections;
using TMPro;
using UnityEngine;

public class InteractionManager_Level4 : MonoBehaviour
{
    /// <summary>
    /// Carried items appear as models attached to the chef, and most have a bool beside them;
    /// pickup and drop methods switch the model and the flag in the same step.
    /// </summary>
    public GameObject ratInHand;
    private bool isRatInHand = false;
    public GameObject sorbetInHand;
    /// <summary>
    /// The burned steak has no flag of its own: holding it sets isSteakInHand, and code tells the
    /// two steaks apart by which model is active.
    /// </summary>
    public GameObject burnedSteakInHand;
    public GameObject steakInHand;
    private bool isSteakInHand = false;
    public GameObject wineInHand;
    private bool isWineInHand = false;
    public GameObject sushiInHand;
    private bool isSushiInHand = false;
    public GameObject soupInHand;
    private bool isSoupInHand = false;
    public GameObject souffleInHand;
    public GameObject emptyPotInHand;
    private bool isEmptyPotInHand = false;
    public GameObject waterPotInHand;
    private bool isWaterPotInHand = false;
    /// <summary>
    /// A blender is Active during its five-second blend and Full while finished wine waits in it; a
    /// rat goes in only when it is neither, and wine comes out only when it is Full and idle.
    /// </summary>
    public GameObject blenderLeft;
    private bool isBlenderLeftActive = false;
    private bool isBlenderLeftFinished = true;
    private bool isBlenderLeftFull = false;
    public GameObject blenderLeftCheckmark;
    public GameObject blenderRight;
    private bool isBlenderRightActive = false;
    private bool isBlenderRightFinished = true;
    private bool isBlenderRightFull = false;
    /// <summary>
    /// Shown in place of the blender's own mesh while it holds wine; the mesh renderer is switched
    /// off at the same moment.
    /// </summary>
    public GameObject blenderLeftFull;
    public GameObject blenderRightFull;
    public GameObject blenderRightCheckmark;
    public GameObject stoveUp;
    private bool isStoveUpActive = false;
    private bool isStoveUpFinished = true;
    /// <summary>
    /// Full from the end of cooking until the steak is taken, which includes the time it shows as
    /// burned.
    /// </summary>
    private bool isStoveUpFull = false;
    /// <summary>
    /// Handle of this stove's running cook, kept so pickup can stop it before the burn stage.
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
    private bool isStoveDownFinished = true;
    private bool isStoveDownFull = false;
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
    /// <summary>
    /// The fridge holds one wine at a time: Full from the moment wine goes in, Done once it has
    /// chilled, and both clear on pickup.
    /// </summary>
    private bool isFridgeFull = false;
    private bool isSorbetDone = false;
    private bool isSorbetInHand = false;
    public GameObject fridgeCheckmark;
    /// <summary>
    /// The soup sequence keeps no flags of its own for the pot; its progress is read from which of
    /// emptyPot, waterPot, soupPot, lid and water are active in the scene.
    /// </summary>
    public GameObject soupStove;
    public GameObject emptyPot;
    public GameObject waterPot;
    public GameObject soupPot;
    public GameObject lid;
    public GameObject sink;
    public GameObject water;
    private bool isSoupFinished = false;
    /// <summary>
    /// Set to three when a soup finishes and counted down per serving; reaching zero resets the
    /// stove to the empty-pot state.
    /// </summary>
    private int soupServingsLeft = 0;
    public GameObject soupCheckmark;
    public GameObject trashCan;
    public GameObject orderWindow;
    /// <summary>
    /// Radius in world units of the sphere around the chef's position used to find nearby
    /// colliders.
    /// </summary>
    public float interactionDistance = 2f;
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
    public AudioSource waterSound;

    void Start()
    {
        backgroundMusic.Play();
    }

    void Update()
    {
        // GetKeyDown is true only in the frame the key goes down, so holding Space triggers one
        // interaction, not one per frame.
        if (Input.GetKeyDown(KeyCode.Space))
        {
            TryInteract();
        }
    }
    void TryInteract()
    {
        // Every collider within interactionDistance of the chef is a candidate, checked in the
        // order OverlapSphere returns them. Every branch returns after its action, so one key
        // press triggers one station.
        Collider[] colliders = Physics.OverlapSphere(transform.position, interactionDistance);

        foreach (Collider collider in colliders)
        {
            // Non-null only on rat colliders; it matters only in the last branch, where a rat is
            // caught with empty hands.
            RatMovement ratMovement = collider.GetComponent<RatMovement>();
            // If the trash does not accept what is held, control falls through to the remaining
            // checks for the same collider instead of moving on.
            if (collider.gameObject == trashCan)
            {
                if (isRatInHand || isWineInHand || isSteakInHand || isSushiInHand || isSorbetInHand || isSoupInHand)
                {
                    if (!isWaterPotInHand && !isEmptyPotInHand)
                    {
                        throwIntoTrash();
                        return;
                    }
                }
            }
            // Steak is tested by the plain steak model, not by isSteakInHand, so a burned steak
            // (flag set, plain model hidden) does not match the window branch.
            if (collider.gameObject == orderWindow)
            {
                if (isWineInHand || steakInHand.activeSelf || isSushiInHand || isSorbetInHand || isSoupInHand)
                {
                    if (!isRatInHand && !isWaterPotInHand && !isEmptyPotInHand)
                    {
                        throwThroughWindow();
                        return;
                    }
                }
            }
            // Loading needs a rat in hand and an idle, empty blender; the two blenders keep
            // separate state, so both can blend at once.
            if (collider.gameObject == blenderLeft && !isBlenderLeftFull && isRatInHand && isBlenderLeftFinished && !isBlenderLeftActive && !isEmptyPotInHand && !isWaterPotInHand)
            {
                StartCoroutine(startMakingWineLeft());
                return;
            }
            if (collider.gameObject == blenderRight && !isBlenderRightFull && isRatInHand && isBlenderRightFinished && !isBlenderRightActive && !isEmptyPotInHand && !isWaterPotInHand)
            {
                StartCoroutine(startMakingWineRight());
                return;
            }
            // Collecting wine needs otherwise empty hands, since the chef carries one item at a
            // time.
            if (collider.gameObject == blenderLeft && !isBlenderLeftActive && !isRatInHand && isBlenderLeftFinished && !isWineInHand && isBlenderLeftFull && !isSteakInHand && !isSushiInHand && !isSorbetInHand && !isSoupInHand && !isEmptyPotInHand && !isWaterPotInHand)
            {
                TakeWineFromBlenderLeft();
                return;
            }
            if (collider.gameObject == blenderRight && !isBlenderRightActive && !isRatInHand && isBlenderRightFinished && !isWineInHand && isBlenderRightFull && !isSteakInHand && !isSushiInHand && !isSorbetInHand && !isSoupInHand && !isEmptyPotInHand && !isWaterPotInHand)
            {
                TakeWineFromBlenderRight();
                return;
            }
            // The handle is stored for TakeSteakFromStoveUp; overwriting it here is possible only
            // after the Full check shows the previous steak has been taken.
            if (collider.gameObject == stoveUp && !isStoveUpFull && isStoveUpFinished && !isStoveUpActive && isRatInHand && !isWaterPotInHand && !isEmptyPotInHand)
            {
                stoveUpRoutine = StartCoroutine(startMakingSteakUp());
                return;
            }
            if (collider.gameObject == stoveDown && !isStoveDownFull && isStoveDownFinished && !isStoveDownActive && isRatInHand && !isWaterPotInHand && !isEmptyPotInHand)
            {
                stoveDownRoutine = StartCoroutine(startMakingSteakDown());
                return;
            }
            // Pickup is allowed whenever the stove is Full and idle, both in the cooked window and
            // after the steak has burned.
            if (collider.gameObject == stoveUp && !isStoveUpActive && !isRatInHand && isStoveUpFinished && isStoveUpFull && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand && !isSoupInHand && !isWaterPotInHand && !isEmptyPotInHand)
            {
                TakeSteakFromStoveUp();
                return;
            }
            if (collider.gameObject == stoveDown && !isStoveDownActive && !isRatInHand && isStoveDownFinished && isStoveDownFull && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand && !isSoupInHand && !isWaterPotInHand && !isEmptyPotInHand)
            {
                TakeSteakFromStoveDown();
                return;
            }
            // No board state is kept: the rat is consumed at once and the sushi appears after the
            // three-second wait.
            if (collider.gameObject == cuttingBoard && isRatInHand && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand && !isSoupInHand && !isWaterPotInHand && !isEmptyPotInHand)
            {
                StartCoroutine(MakeSushi());
                return;
            }
            else if (collider.gameObject == fridge && isWineInHand && !isFridgeFull && !isRatInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand && !isSoupInHand && !isWaterPotInHand && !isEmptyPotInHand)
            {
                StartCoroutine(MakeSorbet());
                return;
            }
            else if (collider.gameObject == fridge && isSorbetDone && !isRatInHand && !isSteakInHand && !isWineInHand && !isSushiInHand && !isSorbetInHand && !isSoupInHand && !isWaterPotInHand && !isEmptyPotInHand)
            {
                TakeSorbetFromFridge();
                return;
            }
            else if (collider.gameObject == soupStove && !isWaterPotInHand && !isRatInHand && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand && !waterPot.activeSelf && !soupPot.activeSelf && emptyPot.activeSelf && !isSoupInHand)
            {
                TakePotFromStove();
                return;
            }
            else if (collider.gameObject == sink && isEmptyPotInHand && !water.activeSelf && !isRatInHand && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand && !isSoupInHand)
            {
                StartCoroutine(FillPotWithWater());
                return;
            }
            else if (collider.gameObject == soupStove && isWaterPotInHand && !isRatInHand && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand)
            {
                PutPotOnStove();
                return;
            }
            else if (collider.gameObject == soupStove && !isSoupFinished && isRatInHand && waterPot.activeSelf && !lid.activeSelf && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand)
            {
                StartCoroutine(startMakingSoup());
                return;
            }
            else if (collider.gameObject == soupStove && isSoupFinished && !isRatInHand && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand && soupServingsLeft > 0 && !isSoupInHand)
            {
                TakeSoupFromStove();
                return;
            }
            else if (ratMovement != null && !isRatInHand && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand && !isSoupInHand && !isWaterPotInHand && !isEmptyPotInHand)
            {
                killRat(collider);
                return;
            }
        }
        return;
    }

    void TakeSoupFromStove()
    {
        soupServingsLeft -= 1;
        soupInHand.SetActive(true);
        isSoupInHand = true;
        // Worked example: a finished soup has 3 servings and pickups leave 2, 1, 0; the third
        // hides the soup and water pots and clears isSoupFinished, leaving only the empty pot
        // showing, which is exactly the state TakePotFromStove looks for.
        if (soupServingsLeft == 0)
        {
            isSoupFinished = false;
            soupPot.SetActive(false);
            waterPot.SetActive(false);
            soupCheckmark.SetActive(false);
        }
    }

    IEnumerator startMakingSoup()
    {
        // The rat is consumed at once, before the wait, so the hands are free while the soup
        // cooks.
        ratInHand.SetActive(false);
        isRatInHand = false;
        lid.SetActive(true);

        // isSoupFinished stays false until the wait ends, so the shown lid is what blocks a second
        // start during these five seconds.
        yield return new WaitForSeconds(5);
        soupPot.SetActive(true);
        lid.SetActive(false);
        soupCheckmark.SetActive(true);
        isSoupFinished = true;
        // Three servings per rat; TakeSoupFromStove counts them down and resets the stove at zero.
        soupServingsLeft = 3;
    }

    /// <summary>
    /// Shows both the empty pot and the water pot on the stove; the empty pot stays visible under
    /// the later soup pot, so the stove falls back to the empty-pot state when servings run out.
    /// </summary>
    void PutPotOnStove()
    {
        waterPotInHand.SetActive(false);
        // Hiding emptyPotInHand here also removes the empty pot model that FillPotWithWater leaves
        // shown on the chef.
        emptyPotInHand.SetActive(false);
        emptyPot.SetActive(true);
        waterPot.SetActive(true);
        isWaterPotInHand = false;
    }

    /// <summary>
    /// Chef movement is frozen for the two-second fill by disabling the ChefMovement component on
    /// this same object, and re-enabled after the wait.
    /// </summary>
    IEnumerator FillPotWithWater()
    {
        water.SetActive(true);
        ChefMovement chefMovement = GetComponent<ChefMovement>();
        chefMovement.enabled = false;
        waterSound.Play();
        yield return new WaitForSeconds(2);
        water.SetActive(false);
        waterPotInHand.SetActive(true);
        chefMovement.enabled = true;
        isWaterPotInHand = true;
        // The empty-pot flag clears only when filling ends, so the shown water is what keeps the
        // sink branch from matching during the two seconds; emptyPotInHand itself is never hidden
        // here.
        isEmptyPotInHand = false;
    }

    void TakePotFromStove()
    {
        emptyPot.SetActive(false);
        isEmptyPotInHand = true;
        emptyPotInHand.SetActive(true);
    }

    /// <summary>
    /// Clearing both fridge flags lets the next wine go in straight away.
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

    IEnumerator MakeSorbet()
    {
        wineInHand.SetActive(false);
        isWineInHand = false;
        // Full is set before the wait so no second wine can go in during the five seconds; Done
        // turns on only at the end.
        isFridgeFull = true;
        fridgeSound.Play();

        yield return new WaitForSeconds(5);
        isSorbetDone = true;
        fridgeCheckmark.SetActive(true);
    }

    /// <summary>
    /// Like the sink, this freezes the chef through ChefMovement for the three-second cut; the rat
    /// leaves the hand at once and the sushi appears only when the wait ends.
    /// </summary>
    IEnumerator MakeSushi()
    {
        ratInHand.SetActive(false);
        isRatInHand = false;

        ChefMovement chefMovement = GetComponent<ChefMovement>();
        chefMovement.enabled = false;
        cuttingBoardSound.Play();
        yield return new WaitForSeconds(3);
        sushiInHand.SetActive(true);
        chefMovement.enabled = true;
        isSushiInHand = true;
    }

    /// <summary>
    /// The cook runs in two stages: cooked after five seconds, then burned fifteen seconds later
    /// (twenty seconds after the start) unless it has been taken. Taking the steak stops this
    /// coroutine, which skips the burned visuals.
    /// </summary>
    IEnumerator startMakingSteakUp()
    {
        ratInHand.SetActive(false);
        isRatInHand = false;
        stoveUpRawRat.SetActive(true);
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
        // Pickup stops this coroutine, so a new cook started on this stove within these fifteen
        // seconds keeps its own smoke, checkmark, cooked rat and timing.
        yield return new WaitForSeconds(15);
        stoveUpCheckmark.SetActive(false);
        stoveUpSmoke.SetActive(false);
        stoveUpCookedRat.SetActive(false);
        if (isStoveUpFull)
        {
            stoveUpBurnedRat.SetActive(true);
            stoveUpFire.SetActive(true);
            stoveUpExclamationMark.SetActive(true);
        }
    }
    /// <summary>
    /// Same two-stage cook as the upper stove, using the lower stove's objects, flags, sound and
    /// coroutine handle.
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
        // Same fifteen-second window before burning; taking the steak stops the coroutine, so the
        // burn stage does not run.
        yield return new WaitForSeconds(15);
        stoveDownCheckmark.SetActive(false);
        stoveDownSmoke.SetActive(false);
        stoveDownCookedRat.SetActive(false);
        if (isStoveDownFull)
        {
            stoveDownBurnedRat.SetActive(true);
            stoveDownFire.SetActive(true);
            stoveDownExclamationMark.SetActive(true);
        }
    }

    /// <summary>
    /// The model shown on the stove decides the result: a burned rat gives the burned steak,
    /// otherwise the cooked one, and both set isSteakInHand.
    /// </summary>
    void TakeSteakFromStoveUp()
    {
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
        // Stopping the cook keeps its pending burn stage from hiding the visuals of a later cook
        // on this stove or marking an empty stove as burned.
        StopCoroutine(stoveUpRoutine);
        isStoveUpFull = false;
    }

    /// <summary>
    /// Mirrors TakeSteakFromStoveUp for the lower stove, stopping stoveDownRoutine for the same
    /// reason.
    /// </summary>
    void TakeSteakFromStoveDown()
    {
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

    /// <summary>
    /// Restores the blender mesh hidden when the wine finished and hides the full model, returning
    /// the blender to its empty look before the wine moves to the hand.
    /// </summary>
    void TakeWineFromBlenderRight()
    {
        MeshRenderer meshRenderer = blenderRight.GetComponent<MeshRenderer>();
        if (meshRenderer != null)
        {
            meshRenderer.enabled = true;
        }
        blenderRightFull.SetActive(false);
        wineInHand.SetActive(true);
        isWineInHand = true;
        isBlenderRightFull = false;
        blenderRightCheckmark.SetActive(false);
    }
    /// <summary>
    /// Mirrors TakeWineFromBlenderRight for the left blender's mesh, full model, flags and
    /// checkmark.
    /// </summary>
    void TakeWineFromBlenderLeft()
    {
        MeshRenderer meshRenderer = blenderLeft.GetComponent<MeshRenderer>();
        if (meshRenderer != null)
        {
            meshRenderer.enabled = true;
        }
        blenderLeftFull.SetActive(false);
        wineInHand.SetActive(true);
        isWineInHand = true;
        isBlenderLeftFull = false;
        blenderLeftCheckmark.SetActive(false);
    }
    /// <summary>
    /// The renderer is fetched before the wait and may be null; in that case the blender mesh is
    /// left visible and only the full model is switched on.
    /// </summary>
    IEnumerator startMakingWineRight()
    {
        ratInHand.SetActive(false);
        isRatInHand = false;
        isBlenderRightActive = true;
        MeshRenderer rightBlenderRenderer = blenderRight.GetComponent<MeshRenderer>();
        blenderRightSound.Play();

        yield return new WaitForSeconds(5);
        // Active clears and Full sets in the same resumed frame, so no interaction can run between
        // them and find the blender neither busy nor holding wine.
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
    /// Same five-second blend as the right blender, with the left blender's objects, sound and
    /// flags.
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
    /// Only the first held item in the order rat, wine, steak, sushi, sorbet, soup is dropped;
    /// sorbet and soup are tested by their models rather than their flags, and the steak case hides
    /// whichever steak model is active.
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
        else if (isSushiInHand)
        {
            sushiInHand.SetActive(false);
            isSushiInHand = false;
            trashCanSound.Play();
        }
        else if (sorbetInHand.activeSelf)
        {
            sorbetInHand.SetActive(false);
            isSorbetInHand = false;
            trashCanSound.Play();
        }
        else if (soupInHand.activeSelf)
        {
            soupInHand.SetActive(false);
            isSoupInHand = false;
            trashCanSound.Play();
        }
    }

    /// <summary>
    /// Finds the GameManager on every delivery and scans its orders for the first non-null entry
    /// whose orderId matches the held dish: 0 wine, 1 steak, 2 sushi, 3 sorbet, 4 soup.
    /// </summary>
    void throwThroughWindow()
    {
        GameManager gameManager = FindObjectOfType<GameManager>();
        GameManager.Order[] orders = gameManager.orders;

        if (isWineInHand)
        {
            // Worked example: orders [null, id 2, id 0] with wine in hand; index 0 is null, index
            // 1 has id 2, index 2 matches, so that order completes. With no match the index stays
            // -1 and the dish stays in hand, though the key press is still used up.
            int orderIndex = -1;
            for (int i = 0; i < orders.Length; i++)
            {
                if (orders[i] != null && orders[i].orderId == 0)
                {
                    orderIndex = i;
                    break;
                }
            }
            if (orderIndex != -1)
            {
                orders[orderIndex].orderCompleted();
                wineInHand.SetActive(false);
                isWineInHand = false;
                orderCompletedSound.Play();
            }
        }
        else if (steakInHand.activeSelf)
        {
            int orderIndex = -1;
            for (int i = 0; i < orders.Length; i++)
            {
                if (orders[i] != null && orders[i].orderId == 1)
                {
                    orderIndex = i;
                    break;
                }
            }
            if (orderIndex != -1)
            {
                orders[orderIndex].orderCompleted();
                steakInHand.SetActive(false);
                isSteakInHand = false;
                orderCompletedSound.Play();
            }
        }
        else if (isSushiInHand)
        {
            int orderIndex = -1;
            for (int i = 0; i < orders.Length; i++)
            {
                if (orders[i] != null && orders[i].orderId == 2)
                {
                    orderIndex = i;
                    break;
                }
            }
            if (orderIndex != -1)
            {
                orders[orderIndex].orderCompleted();
                sushiInHand.SetActive(false);
                isSushiInHand = false;
                orderCompletedSound.Play();
            }
        }
        else if (sorbetInHand.activeSelf)
        {
            int orderIndex = -1;
            for (int i = 0; i < orders.Length; i++)
            {
                if (orders[i] != null && orders[i].orderId == 3)
                {
                    orderIndex = i;
                    break;
                }
            }
            if (orderIndex != -1)
            {
                orders[orderIndex].orderCompleted();
                sorbetInHand.SetActive(false);
                isSorbetInHand = false;
                orderCompletedSound.Play();
            }
        }
        else if (soupInHand.activeSelf)
        {
            int orderIndex = -1;
            for (int i = 0; i < orders.Length; i++)
            {
                if (orders[i] != null && orders[i].orderId == 4)
                {
                    orderIndex = i;
                    break;
                }
            }
            if (orderIndex != -1)
            {
                orders[orderIndex].orderCompleted();
                soupInHand.SetActive(false);
                isSoupInHand = false;
                orderCompletedSound.Play();
            }
        }
    }

    /// <summary>
    /// Destroys the rat's own GameObject, shows the rat model in the chef's hand, and calls
    /// incrementRatsKilled on the GameManager found in the scene.
    /// </summary>
    void killRat(Collider collider)
    {
        Destroy(collider.gameObject);
        ratInHand.SetActive(true);
        isRatInHand = true;
        FindObjectOfType<GameManager>().incrementRatsKilled();
        ratKilledSound.Play();
    }
}
