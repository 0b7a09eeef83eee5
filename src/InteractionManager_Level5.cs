/*
 * Runs one chef's actions at a set of kitchen stations. Each Space press looks for colliders
 * within interactionDistance and performs at most one action, chosen from what the chef holds and
 * each station's state. Held items are tracked twice, by the is...InHand flags and by which hand
 * GameObjects are active, and the guards read both, so any new action must keep the two in step.
 * Timed steps (blenders, stoves, fridge, sink, cutting board, soup, oven) run as coroutines that
 * flip the same flags and marker objects when their waits end. Finished dishes go to the order
 * window, which completes the first matching GameManager order, or into the trash.
 */
using UnityEngine;
using System.Collections;

public class InteractionManager_Level5 : MonoBehaviour
{
    /// <summary>
    /// Radius, in world units, of the sphere TryInteract searches around the chef's position.
    /// </summary>
    public float interactionDistance = 2f;

    public GameObject ratInHand;
    /// <summary>
    /// Set by killRat and cleared when the held rat is used or thrown away; most pick-up guards
    /// need it false.
    /// </summary>
    private bool isRatInHand;

    public GameObject sorbetInHand;

    public GameObject burnedSteakInHand;
    public GameObject steakInHand;
    /// <summary>
    /// Shared by the cooked and the burned steak; which one is held shows only in whether
    /// steakInHand or burnedSteakInHand is active.
    /// </summary>
    private bool isSteakInHand;

    public GameObject wineInHand;
    private bool isWineInHand;

    public GameObject sushiInHand;
    private bool isSushiInHand;

    public GameObject soupInHand;
    private bool isSoupInHand;

    public GameObject souffleInHand;
    private bool isSouffleInHand;

    public GameObject suffleBoardInHand;
    public GameObject suffleBoardwithLeftCupDeadRatInHand;
    public GameObject suffleBoardwithRightCupDeadRatInHand;
    public GameObject suffleBoardwithLeftCupBakedInHand;
    public GameObject suffleBoardwithRightCupBakedInHand;
    /// <summary>
    /// True while the board is carried, either with filled cups on the way to the oven or with
    /// baked cups on the way back.
    /// </summary>
    private bool isSouffleBoardInHand;

    public GameObject emptyPotInHand;
    private bool isEmptyPotInHand;

    public GameObject waterPotInHand;
    private bool isWaterPotInHand;

    public GameObject blenderLeft;
    /// <summary>
    /// Active means a 5-second blend is running; Full means wine is waiting in that blender to be
    /// taken.
    /// </summary>
    private bool isBlenderLeftActive;
    private bool isBlenderLeftFull;
    public GameObject blenderLeftCheckmark;
    public GameObject blenderRight;
    private bool isBlenderRightActive;
    private bool isBlenderRightFull;
    public GameObject blenderLeftFull;
    public GameObject blenderRightFull;
    public GameObject blenderRightCheckmark;
    public GameObject stoveUp;
    private bool isStoveUpActive;
    private bool isStoveUpFull;
    /// <summary>
    /// Handle kept so TakeSteakFromStoveUp can stop this stove's coroutine and cancel its pending
    /// burn step.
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
    private bool isStoveDownActive;
    private bool isStoveDownFull;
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
    /// Set as soon as wine goes in, so a second wine cannot be loaded while the first one freezes.
    /// </summary>
    private bool isFridgeFull;
    /// <summary>
    /// Becomes true 5 seconds after loading and is the condition for taking the sorbet out.
    /// </summary>
    private bool isSorbetDone;
    private bool isSorbetInHand;
    public GameObject fridgeCheckmark;
    public GameObject soupStove;

    public GameObject emptyPot;
    public GameObject waterPot;
    public GameObject soupPot;
    public GameObject lid;
    public GameObject sink;
    public GameObject water;
    private bool isSoupFinished;
    /// <summary>
    /// Portions left in a finished soup pot; startMakingSoup sets it to 3 and each serving takes
    /// one.
    /// </summary>
    private int soupServingsLeft;
    public GameObject soupCheckmark;

    public GameObject souffleBoard;
    public GameObject leftSouffleCup;
    public GameObject leftSuffleCupDeadRat;
    public GameObject leftSouffleBaked;
    public GameObject rightSouffleCup;
    public GameObject rightSuffleCupDeadRat;
    public GameObject rightSouffleBaked;
    public GameObject oven;
    public GameObject souffleCounter;
    /// <summary>
    /// Set once both cups hold a rat; it stops a third rat going onto the counter and lets the
    /// board be carried to the oven.
    /// </summary>
    private bool isSouffleReadyForOven;
    public GameObject souffleCheckmark;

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
    public AudioSource cuttingBoardSound;
    public AudioSource fridgeSound;
    public AudioSource waterSound;
    public AudioSource ovenSound;

    /// <summary>
    /// The four Finished flags start true and are part of the guards for loading and emptying the
    /// blenders and stoves.
    /// </summary>
    private bool isBlenderLeftFinished = true;
    private bool isBlenderRightFinished = true;
    private bool isStoveUpFinished = true;
    private bool isStoveDownFinished = true;

    void Start()
    {
        // Started once here; no code in this class stops it.
        backgroundMusic.Play();
    }

    void Update()
    {
        // GetKeyDown is true only in the frame the key goes down, so holding Space gives a single
        // interaction.
        if (Input.GetKeyDown(KeyCode.Space)) 
        {
            TryInteract();
        }
    }

    /// <summary>
    /// Colliders are tried in the order OverlapSphere returns them, and each branch returns after
    /// acting, so only one action happens per key press.
    /// </summary>
    void TryInteract()
    {
        // Check for nearby interactable objects
        Collider[] interactableObjects = Physics.OverlapSphere(transform.position, interactionDistance);

        // Within each collider the branches run in a fixed priority: trash, order window,
        // blenders, stoves, cutting board and fridge, soup, souffle, then killing a rat; a
        // collider that matches none falls through to the next collider.
        foreach (Collider collider in interactableObjects)
        {
            // Null for every station; only a collider carrying RatMovement can be killed by the
            // last branch.
            RatMovement rat = collider.GetComponent<RatMovement>();

            if (collider.gameObject == trashCan)
            {
                // Any single rat or dish can be thrown away, but not while a pot or the souffle
                // board is carried, since throwIntoTrash has no case for them.
                if ((isRatInHand || isWineInHand || isSteakInHand || isSushiInHand || isSorbetInHand || isSoupInHand || isSouffleInHand) && (!isWaterPotInHand && !isEmptyPotInHand && !isSouffleBoardInHand))
                {
                    throwIntoTrash();
                    return;
                }
            }
            if (collider.gameObject == orderWindow)
            {
                // The steak test reads steakInHand.activeSelf, not isSteakInHand, so a burned
                // steak never matches here and can only go to the trash; a held rat also blocks
                // delivery.
                if ((isWineInHand || steakInHand.activeSelf || isSushiInHand || isSorbetInHand || isSoupInHand || isSouffleInHand) && (!isRatInHand && !isWaterPotInHand && !isEmptyPotInHand && !isSouffleBoardInHand))
                {
                    throwThroughWindow();
                    return;
                }
            }
            // Loading needs a rat, an idle and empty blender, and no pot, board or souffle; other
            // dishes in hand are not checked.
            if (collider.gameObject == blenderLeft && !isBlenderLeftFull && isRatInHand && isBlenderLeftFinished && !isBlenderLeftActive && !isEmptyPotInHand && !isWaterPotInHand && !isSouffleBoardInHand && !isSouffleInHand)
            {
                StartCoroutine(startMakingWineLeft());
                return;
            } else if (collider.gameObject == blenderRight && !isBlenderRightFull && isRatInHand && isBlenderRightFinished && !isBlenderRightActive && !isEmptyPotInHand && !isWaterPotInHand && !isSouffleBoardInHand && !isSouffleInHand)
            {
                StartCoroutine(startMakingWineRight());
                return;
            } else if (collider.gameObject == blenderLeft && !isBlenderLeftActive && !isRatInHand && isBlenderLeftFinished && !isWineInHand && isBlenderLeftFull && !isSteakInHand && !isSushiInHand && !isSorbetInHand && !isSoupInHand && !isEmptyPotInHand && !isWaterPotInHand && !isSouffleBoardInHand && !isSouffleInHand)
            {
                // Taking wine needs empty hands by every flag and a blender whose blend has ended
                // and whose wine is still inside.
                TakeWineFromBlenderLeft();
                return;
            }
            else if (collider.gameObject == blenderRight && !isBlenderRightActive && !isRatInHand && isBlenderRightFinished && !isWineInHand && isBlenderRightFull && !isSteakInHand && !isSushiInHand && !isSorbetInHand && !isSoupInHand && !isEmptyPotInHand && !isWaterPotInHand && !isSouffleBoardInHand && !isSouffleInHand)
            {
                TakeWineFromBlenderRight();
                return;
            }
            // Loading a stove needs a rat and a stove that is neither cooking nor holding a steak.
            if (collider.gameObject == stoveUp && !isStoveUpFull && isStoveUpFinished && !isStoveUpActive && isRatInHand && !isWaterPotInHand && !isEmptyPotInHand && !isSouffleBoardInHand && !isSouffleInHand)
            {
                // The handle is kept so taking the steak later can stop this coroutine.
                stoveUpRoutine = StartCoroutine(startMakingSteakUp());
                return;
            }
            else if (collider.gameObject == stoveDown && !isStoveDownFull && isStoveDownFinished && !isStoveDownActive && isRatInHand && !isWaterPotInHand && !isEmptyPotInHand && !isSouffleBoardInHand && !isSouffleInHand)
            {
                stoveDownRoutine = StartCoroutine(startMakingSteakDown());
                return;
            }
            else if (collider.gameObject == stoveUp && !isStoveUpActive && !isRatInHand && isStoveUpFinished && isStoveUpFull && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand && !isSoupInHand && !isWaterPotInHand && !isEmptyPotInHand && !isSouffleBoardInHand && !isSouffleInHand)
            {
                // isStoveUpFull stays true after the steak burns, so this branch takes a cooked or
                // a burned steak alike.
                TakeSteakFromStoveUp();
                return;
            }
            else if (collider.gameObject == stoveDown && !isStoveDownActive && !isRatInHand && isStoveDownFinished && isStoveDownFull && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand && !isSoupInHand && !isWaterPotInHand && !isEmptyPotInHand && !isSouffleBoardInHand && !isSouffleInHand)
            {
                TakeSteakFromStoveDown();
                return;
            }
            // The cutting board turns a held rat into sushi only when nothing else is held.
            if (collider.gameObject == cuttingBoard && isRatInHand && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand && !isSoupInHand && !isWaterPotInHand && !isEmptyPotInHand && !isSouffleBoardInHand && !isSouffleInHand)
            {
                StartCoroutine(MakeSushi());
                return;
            }
            else if (collider.gameObject == fridge && isWineInHand && !isFridgeFull && !isRatInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand && !isSoupInHand && !isWaterPotInHand && !isEmptyPotInHand && !isSouffleBoardInHand && !isSouffleInHand)
            {
                // isFridgeFull keeps this branch closed until the sorbet is taken out again.
                StartCoroutine(MakeSorbet());
                return;
            }
            else if (collider.gameObject == fridge && isSorbetDone && !isRatInHand && !isSteakInHand && !isWineInHand && !isSushiInHand && !isSorbetInHand && !isSoupInHand && !isWaterPotInHand && !isEmptyPotInHand && !isSouffleBoardInHand && !isSouffleInHand)
            {
                // Any sorbet waiting in the fridge can be taken with empty hands, even while other
                // stations are busy.
                TakeSorbetFromFridge();
                return;
            }

            // Soup logic

            // empty pot
            else if (collider.gameObject == soupStove && !isWaterPotInHand && !isRatInHand && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand && !waterPot.activeSelf && !soupPot.activeSelf && emptyPot.activeSelf && !isSoupInHand && !isSouffleBoardInHand && !isSouffleInHand)
            {
                // The empty pot can be taken only while the stove shows that pot alone, with no
                // water or soup in it.
                TakePotFromStove();
                return;
            }
            else if (collider.gameObject == sink && isEmptyPotInHand && !water.activeSelf && !isRatInHand && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand && !isSoupInHand && !isSouffleBoardInHand && !isSouffleInHand)
            {
                // water is shown for the whole fill, so this test stops a second fill starting
                // while one runs.
                StartCoroutine(FillPotWithWater());
                return;
            }
            else if (collider.gameObject == soupStove && isWaterPotInHand && !isRatInHand && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand && !isSouffleBoardInHand && !isSouffleInHand)
            {
                // A full pot can go back onto the stove as soon as it is carried, regardless of
                // what the stove shows.
                PutPotOnStove();
                return;
            }
            else if (collider.gameObject == soupStove && !isSoupFinished && isRatInHand && waterPot.activeSelf && !lid.activeSelf && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand && !isSouffleBoardInHand && !isSouffleInHand)
            {
                // The lid is shown for the whole 5-second cook, so it doubles as a busy marker
                // that stops a second rat starting another cook.
                StartCoroutine(startMakingSoup());
                return;
            }
            else if (collider.gameObject == soupStove && isSoupFinished && !isRatInHand && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand && soupServingsLeft > 0 && !isSoupInHand && !isSouffleBoardInHand && !isSouffleInHand)
            {
                // Serves only while portions remain; a finished pot gives 3 presses of this
                // branch.
                TakeSoupFromStove();
                return;
            }

            // Souffle logic
            else if (collider.gameObject == souffleCounter && isRatInHand && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand && !isSoupInHand && !isWaterPotInHand && !isEmptyPotInHand && !isSouffleReadyForOven)
            {
                // The counter takes rats until both cups are filled; isSouffleReadyForOven then
                // closes this branch.
                PutRatOnSouffleBoard();
                return;
            }
            else if (collider.gameObject == souffleCounter && leftSuffleCupDeadRat.activeSelf && isSouffleReadyForOven && !isRatInHand && !isSouffleBoardInHand && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand && !isSoupInHand && !isWaterPotInHand && !isEmptyPotInHand)
            {
                // The left cup is filled first, so its raw rat being shown, together with the
                // ready flag, means the board can be lifted.
                PickUpSouffleBoard();
                return;
            }
            else if (collider.gameObject == oven && isSouffleReadyForOven && isSouffleBoardInHand && suffleBoardwithLeftCupDeadRatInHand.activeSelf && !isRatInHand && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand && !isSoupInHand && !isWaterPotInHand && !isEmptyPotInHand)
            {
                // The oven accepts only the carried board showing the raw cups.
                StartCoroutine(StartMakingSouffle());
                return;
            }
            else if (collider.gameObject == oven && souffleCheckmark.activeSelf && !isSouffleBoardInHand && !isRatInHand && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand && !isSoupInHand && !isWaterPotInHand && !isEmptyPotInHand)
            {
                // souffleCheckmark appears only when the 5-second bake ends, so the board cannot
                // be taken out early.
                PickUpSouffleBoardFromOven();
                return;
            }
            else if (collider.gameObject == souffleCounter && suffleBoardwithLeftCupBakedInHand.activeSelf && isSouffleBoardInHand && !isRatInHand && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand && !isSoupInHand && !isWaterPotInHand && !isEmptyPotInHand)
            {
                // The counter accepts the board only when it carries the baked cups.
                PutDownSouffleBoard();
                return;
            }
            else if (collider.gameObject == souffleCounter && (leftSouffleBaked.activeSelf || rightSouffleBaked.activeSelf) && !isSouffleBoardInHand && !isRatInHand && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand && !isSoupInHand && !isWaterPotInHand && !isEmptyPotInHand && !isSouffleInHand)
            {
                // Baked souffles are taken one per press, and only with empty hands.
                PickUpBakedSouffle();
                return;
            }

            // Tried last, so a nearby station action always wins over killing a rat on the same
            // collider.
            if (rat != null && !isRatInHand && !isWineInHand && !isSteakInHand && !isSushiInHand && !isSorbetInHand && !isSoupInHand && !isWaterPotInHand && !isEmptyPotInHand && !isSouffleBoardInHand && !isSouffleInHand)
            {
                killRat(collider);
                return;
            }
        }
    }

    /// <summary>
    /// Takes the left souffle first and the right on the next press; the TryInteract guard makes
    /// sure at least one of them is shown.
    /// </summary>
    private void PickUpBakedSouffle()
    {
        if (leftSouffleBaked.activeSelf)
        {
            leftSouffleBaked.SetActive(false);
            souffleInHand.SetActive(true);
        }
        else if (rightSouffleBaked.activeSelf)
        {
            rightSouffleBaked.SetActive(false);
            souffleInHand.SetActive(true);
        }

        isSouffleInHand = true;
    }

    /// <summary>
    /// Returns the baked board to the counter: hides every carried board object, shows the counter
    /// board with both baked souffles, and clears the raw-rat cups so the counter can be filled
    /// again later.
    /// </summary>
    private void PutDownSouffleBoard()
    {
        suffleBoardInHand.SetActive(false);
        suffleBoardwithLeftCupBakedInHand.SetActive(false);
        suffleBoardwithRightCupBakedInHand.SetActive(false);
        souffleBoard.SetActive(true);
        leftSuffleCupDeadRat.SetActive(false);
        rightSuffleCupDeadRat.SetActive(false);
        leftSouffleBaked.SetActive(true);
        rightSouffleBaked.SetActive(true);

        isSouffleBoardInHand = false;
    }

    /// <summary>
    /// Swaps the carried cups from raw to baked and clears isSouffleReadyForOven, which reopens the
    /// counter's rat branch once the board is put down.
    /// </summary>
    private void PickUpSouffleBoardFromOven()
    {
        ovenSound.Play();
        souffleCheckmark.SetActive(false);
        suffleBoardwithLeftCupDeadRatInHand.SetActive(false);
        suffleBoardwithRightCupDeadRatInHand.SetActive(false);
        suffleBoardwithLeftCupBakedInHand.SetActive(true);
        suffleBoardwithRightCupBakedInHand.SetActive(true);
        suffleBoardInHand.SetActive(true);

        isSouffleBoardInHand = true;
        isSouffleReadyForOven = false;
    }

    /// <summary>
    /// The board leaves the hand at once and the checkmark appears after 5 seconds; no separate
    /// flag marks the oven as busy, only the missing board and the checkmark.
    /// </summary>
    private IEnumerator StartMakingSouffle()
    {
        suffleBoardInHand.SetActive(false);
        isSouffleBoardInHand = false;
        ovenSound.Play();
        yield return new WaitForSeconds(5f);
        souffleCheckmark.SetActive(true);
    }

    /// <summary>
    /// Hides the counter board and shows the carried board with both raw cups; the counter cup
    /// objects themselves are left as they are.
    /// </summary>
    private void PickUpSouffleBoard()
    {
        souffleBoard.SetActive(false);
        suffleBoardInHand.SetActive(true);
        suffleBoardwithLeftCupDeadRatInHand.SetActive(true);
        suffleBoardwithRightCupDeadRatInHand.SetActive(true);

        isSouffleBoardInHand = true;
    }

    private void PutRatOnSouffleBoard()
    {
        ratInHand.SetActive(false);
        isRatInHand = false;
        // Fills the left cup first; with the left already shown the right is filled, and with both
        // shown the counter branch is already closed.
        if (!leftSuffleCupDeadRat.activeSelf)
        {
            leftSuffleCupDeadRat.SetActive(true);
        }
        else if (!rightSuffleCupDeadRat.activeSelf)
        {
            rightSuffleCupDeadRat.SetActive(true);
        }
        // Example: the first rat fills the left cup, the second fills the right, and only then is
        // the board ready for the oven.
        if (leftSuffleCupDeadRat.activeSelf && rightSuffleCupDeadRat.activeSelf)
        {
            isSouffleReadyForOven = true;
        }
    }

    private void TakeSoupFromStove()
    {
        // Example: a fresh pot has 3; three presses take it 3 to 2 to 1 to 0, and the last one
        // resets the stove.
        soupServingsLeft--;
        soupInHand.SetActive(true);
        isSoupInHand = true;
        // On the last portion the soup and water pots are hidden but the empty pot stays shown, so
        // TakePotFromStove can start the cycle again.
        if (soupServingsLeft == 0)
        {
            isSoupFinished = false;
            soupPot.SetActive(false);
            waterPot.SetActive(false);
            soupCheckmark.SetActive(false);
        }
    }

    private IEnumerator startMakingSoup()
    {
        ratInHand.SetActive(false);
        isRatInHand = false;
        // The lid marks cooking; the rat is used up at once, before the wait.
        lid.SetActive(true);
        yield return new WaitForSeconds(5f);
        soupPot.SetActive(true);
        lid.SetActive(false);
        soupCheckmark.SetActive(true);
        isSoupFinished = true;
        // Servings are set only when cooking ends, so the serve branch stays closed during the 5
        // seconds.
        soupServingsLeft = 3;
    }

    private void PutPotOnStove()
    {
        waterPotInHand.SetActive(false);
        emptyPotInHand.SetActive(false);
        // Shows both the empty and the water pot, which the empty-pot and soup branches read;
        // isEmptyPotInHand was already cleared when the fill ended.
        emptyPot.SetActive(true);
        waterPot.SetActive(true);
        isWaterPotInHand = false;
    }

    private IEnumerator FillPotWithWater()
    {
        water.SetActive(true);
        ChefMovement chefMovement = GetComponent<ChefMovement>();
        // Chef movement is switched off for the 2-second fill and switched back on when it ends.
        chefMovement.enabled = false;
        waterSound.Play();
        yield return new WaitForSeconds(2);
        water.SetActive(false);
        waterPotInHand.SetActive(true);
        chefMovement.enabled = true;
        isWaterPotInHand = true;
        isEmptyPotInHand = false;
    }

    /// <summary>
    /// Moves the empty pot from the stove to the hand; the sink branch then needs isEmptyPotInHand.
    /// </summary>
    private void TakePotFromStove()
    {
        emptyPot.SetActive(false);
        isEmptyPotInHand = true;
        emptyPotInHand.SetActive(true);
    }

    private void TakeSorbetFromFridge()
    {
        sorbetInHand.SetActive(true);
        // Clearing both flags reopens the fridge to another wine.
        isFridgeFull = false;
        isSorbetDone = false;
        isSorbetInHand = true;
        fridgeCheckmark.SetActive(false);
        fridgeSound.Play();

    }

    private IEnumerator MakeSorbet()
    {
        wineInHand.SetActive(false);
        isWineInHand = false;
        // The wine is used at once; the sorbet becomes ready 5 seconds later.
        isFridgeFull = true;
        fridgeSound.Play();
        yield return new WaitForSeconds(5f);
        isSorbetDone = true;
        fridgeCheckmark.SetActive(true);
    }

    private IEnumerator MakeSushi()
    {
        ratInHand.SetActive(false);
        isRatInHand = false;
        ChefMovement chefMovement = GetComponent<ChefMovement>();
        // The rat is used at the start and the chef cannot move during the 3-second cut; the sushi
        // appears in hand only afterwards.
        chefMovement.enabled = false;
        cuttingBoardSound.Play();
        yield return new WaitForSeconds(3f);
        sushiInHand.SetActive(true);
        chefMovement.enabled = true;
        isSushiInHand = true;
    }

    /// <summary>
    /// Cooking takes 5 seconds, then the steak has 15 seconds before it burns. Taking the steak
    /// stops this coroutine, so the burn step never runs for it.
    /// </summary>
    private IEnumerator startMakingSteakUp()
    {
        ratInHand.SetActive(false);
        isRatInHand = false;
        stoveUpRawRat.SetActive(true);
        // While active, both loading and taking at this stove are blocked.
        isStoveUpActive = true;
        stoveUpSmoke.SetActive(true);
        panUpSound.Play();
        // Timeline: rat on at 0 s, cooked at 5 s, burned at 20 s unless taken before then.
        yield return new WaitForSeconds(5f);
        stoveUpCheckmark.SetActive(true);
        stoveUpRawRat.SetActive(false);
        stoveUpCookedRat.SetActive(true);
        isStoveUpActive = false;
        isStoveUpFinished = true;
        // From here the take branch in TryInteract is open.
        isStoveUpFull = true;
        // Taking the steak stops this coroutine, so a new rat put on during this wait keeps its
        // own timing.
        yield return new WaitForSeconds(15f);
        // After the 15-second wait the cooked steak and its markers go away in any case; the
        // burned steak replaces them only if the stove is still full.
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
    /// Same timeline as the upper stove: cooked 5 seconds after loading, burned 15 seconds after
    /// that unless taken, using the lower stove's objects and sound.
    /// </summary>
    private IEnumerator startMakingSteakDown()
    {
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
        if (isStoveDownFull)
        {
            stoveDownBurnedRat.SetActive(true);
            stoveDownFire.SetActive(true);
            stoveDownExclamationMark.SetActive(true);
        }
    }

    private void TakeSteakFromStoveUp()
    {
        // A burned steak clears the fire and warning markers; a cooked one clears the smoke and
        // checkmark.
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
        // Stopping the coroutine keeps the burn step from firing on a steak already taken;
        // clearing isStoveUpFull reopens the stove to a new rat.
        StopCoroutine(stoveUpRoutine);
        isStoveUpFull = false;
    }

    /// <summary>
    /// Mirrors TakeSteakFromStoveUp for the lower stove, including stopping its coroutine so no
    /// burn step follows.
    /// </summary>
    private void TakeSteakFromStoveDown()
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
    /// The blender mesh was hidden while the full model showed, so it is turned back on before the
    /// full model is hidden.
    /// </summary>
    private void TakeWineFromBlenderRight()
    {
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

    /// <summary>
    /// Mirrors TakeWineFromBlenderRight for the left blender.
    /// </summary>
    private void TakeWineFromBlenderLeft()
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
    /// Uses the rat at once, blends for 5 seconds, then hides the blender mesh and shows the full
    /// model with its checkmark.
    /// </summary>
    private IEnumerator startMakingWineRight()
    {
        ratInHand.SetActive(false);
        isRatInHand = false;
        isBlenderRightActive = true;
        MeshRenderer rightBlenderRenderer = blenderRight.GetComponent<MeshRenderer>();
        blenderRightSound.Play();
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

    /// <summary>
    /// Mirrors startMakingWineRight for the left blender.
    /// </summary>
    private IEnumerator startMakingWineLeft()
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
    /// Drops exactly one item per press, checked in the order rat, wine, steak, sushi, sorbet,
    /// soup, souffle.
    /// </summary>
    private void throwIntoTrash()
    {
        if (isRatInHand)
        {
            ratInHand.SetActive(false);
            isRatInHand = false;
            trashCanSound.Play();
            return;
        }
        else if (isWineInHand)
        {
            wineInHand.SetActive(false);
            isWineInHand = false;
            trashCanSound.Play();
            return;
        }
        else if (isSteakInHand)
        {
            // A burned steak is told apart from a cooked one only by which hand object is shown.
            if (burnedSteakInHand.activeSelf)
            {
                burnedSteakInHand.SetActive(false);
                isSteakInHand = false;
                trashCanSound.Play();
                return;
            }
            steakInHand.SetActive(false);
            isSteakInHand = false;
            trashCanSound.Play();
            return;
        }
        else if (isSushiInHand)
        {
            sushiInHand.SetActive(false);
            isSushiInHand = false;
            trashCanSound.Play();
            return;
        }
        else if (sorbetInHand.activeSelf)
        {
            sorbetInHand.SetActive(false);
            isSorbetInHand = false;
            trashCanSound.Play();
            return;
        }
        else if (soupInHand.activeSelf)
        {
            soupInHand.SetActive(false);
            isSoupInHand = false;
            trashCanSound.Play();
            return;
        }
        else if (souffleInHand.activeSelf)
        {
            souffleInHand.SetActive(false);
            isSouffleInHand = false;
            trashCanSound.Play();
            return;
        }

    }
    /// <summary>
    /// Destroys the whole GameObject that owns the rat's collider, puts a rat in hand and adds to
    /// the GameManager's kill count.
    /// </summary>
    private void killRat(Collider collider)
    {
        Destroy(collider.gameObject);
        ratInHand.SetActive(true);
        isRatInHand = true;
        GameManager gameManager = FindObjectOfType<GameManager>();
        gameManager.incrementRatsKilled();
        ratKilledSound.Play();
    }

    /// <summary>
    /// Looks up the GameManager on each delivery and finds the first order whose orderId matches
    /// the held dish: 0 wine, 1 steak, 2 sushi, 3 sorbet, 4 soup, 5 souffle.
    /// </summary>
    private void throwThroughWindow()
    {
        GameManager gameManager = FindObjectOfType<GameManager>();
        GameManager.Order[] orders = gameManager.orders;

        if (isWineInHand)
        {
            // Example: with orders [null, soup, wine], holding wine skips index 0, skips 1
            // (orderId 4) and completes index 2.
            int foundIndex = -1;
            for (int i = 0; i < orders.Length; i++)
            {
                if (orders[i] != null && orders[i].orderId == 0)
                {
                    foundIndex = i;
                    break;
                }
            }

            // With no matching order the dish stays in hand and no sound plays.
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
            int foundIndex = -1;
            for (int i = 0; i < orders.Length; i++)
            {
                if (orders[i] != null && orders[i].orderId == 1)
                {
                    foundIndex = i;
                    break;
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
            int foundIndex = -1;
            for (int i = 0; i < orders.Length; i++)
            {
                if (orders[i] != null && orders[i].orderId == 2)
                {
                    foundIndex = i;
                    break;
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
        else if (sorbetInHand.activeSelf)
        {
            int foundIndex = -1;
            for (int i = 0; i < orders.Length; i++)
            {
                if (orders[i] != null && orders[i].orderId == 3)
                {
                    foundIndex = i;
                    break;
                }
            }
            if (foundIndex != -1)
            {
                orders[foundIndex].orderCompleted();
                sorbetInHand.SetActive(false);
                isSorbetInHand = false;
                orderCompletedSound.Play();
            }
        }
        else if (soupInHand.activeSelf)
        {
            int foundIndex = -1;
            for (int i = 0; i < orders.Length; i++)
            {
                if (orders[i] != null && orders[i].orderId == 4)
                {
                    foundIndex = i;
                    break;
                }
            }
            if (foundIndex != -1)
            {
                orders[foundIndex].orderCompleted();
                soupInHand.SetActive(false);
                isSoupInHand = false;
                orderCompletedSound.Play();
            }
        }
        else if (souffleInHand.activeSelf)
        {
            int foundIndex = -1;
            for (int i = 0; i < orders.Length; i++)
            {
                if (orders[i] != null && orders[i].orderId == 5)
                {
                    foundIndex = i;
                    break;
                }
            }
            if (foundIndex != -1)
            {
                orders[foundIndex].orderCompleted();
                souffleInHand.SetActive(false);
                isSouffleInHand = false;
                orderCompletedSound.Play();
            }
        }
    }
}
