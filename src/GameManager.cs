/*
 * Runs one timed round: it keeps a five-slot table of customer orders and adds a random order
 * every 7 seconds into the first free slot. Any order that passes its 40-second deadline is
 * failed. Order.orderCompleted pays a time-weighted reward and frees its slot, reaching this
 * manager through the static Instance. Each slot change is mirrored on the SwapIcon UI by slot
 * index. When the round timer hits zero, the end screen shows and generation stops.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Access point for Order, which holds no reference to its manager; Awake keeps only the first
    /// one.
    /// </summary>
    public static GameManager Instance;
    public int successFulOrders = 0;
    public int failedOrders = 0;
    private int ratsKilled = 0;
    public float money = 0f;
    public float timerDuration = 180f; // Timer duration in seconds
    public float timer;
    private float orderGenerationInterval = 7f; // Interval im Sekunden
    private float orderDuration = 40f; // Zeit in Sekunden, die ein Auftrag aktiv bleibt
    /// <summary>
    /// Highest order id drawn, inclusive; orderCompleted prices ids 0 to 5 only, and any other id
    /// earns nothing.
    /// </summary>
    public int maxId = 5;
    public GameObject endscreen;
    /// <summary>
    /// A slot index here is the same number SwapIcon and Healthbar use; null marks a free slot.
    /// </summary>
    public Order[] orders = new Order[5]; // Maximale 5 gleichzeitige Aufträge
    public AudioSource newCustomerSound;
    public SwapIcon swapIcon;

    public class Order
    {
        public int orderId;
        public float expirationTime;

        public Order(int id, float duration)
        {
            orderId = id;
            expirationTime = Time.time + duration;
        }

        public bool IsExpired()
        {
            return Time.time > expirationTime;
        }

        public void orderCompleted()
        {
            float money=0;
            if (orderId == 0)
            {
                money= 5f;
            }
            else if (orderId == 1)
            {
                money = 10f;
            }
            else if (orderId == 2)
            {
                money =10f;
            }
            else if (orderId == 3)
            {
                money = 10f;
            }
            else if (orderId == 4)
            {
                money= 15f;
            }
            else if (orderId == 5)
            {
                money= 15f;
            }
            // Example: base 10 with 20 of 40 seconds left gives (0.5 + 0.5) * 10 = 10; served at
            // once gives 15; at expiry gives 5.
            var moneyDependingOnTime = (0.5f + (expirationTime - Time.time) / GameManager.Instance.orderDuration) * money;
            GameManager.Instance.incrementSuccessfulOrder(moneyDependingOnTime);
            // Finds this order's slot by reference, clears its icon and frees it so GenerateOrders
            // can reuse it.
            for (int i = 0; i < GameManager.Instance.orders.Length; i++)
            {
                if (GameManager.Instance.orders[i] == this)
                {
                    GameManager.Instance.swapIcon.CloseOrder(i);
                    GameManager.Instance.orders[i] = null;
                    break;
                }
            }
        }     
    }

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
        timer = timerDuration; 
        // The first order is generated at time 0, then one per interval while a slot is free.
        InvokeRepeating("GenerateOrders", 0f, orderGenerationInterval); // Generiert im festgelegten Intervall einen neuen Auftrag
        // Needs an object tagged UIscript carrying SwapIcon; generation, expiry and completion all
        // call into it.
        swapIcon = GameObject.FindGameObjectWithTag("UIscript").GetComponent<SwapIcon>();
    }

    void Update()
    {
        timer -= Time.deltaTime;

        // Once the timer reaches zero, Endgame runs again every frame, and no order expires
        // afterwards.
        if (timer <= 0)
        {
            Endgame();
            return;
        }

        // The loop does not stop at the first expired order, so several can fail in the same
        // frame.
        for (int i = 0; i < orders.Length; i++)
        {
            if (orders[i] != null && orders[i].IsExpired())
            {
                orders[i] = null; // Lösche den Auftrag, wenn die Zeit abgelaufen ist
                swapIcon.CloseOrder(i);
                incrementFailedOrder(); // Erhöhe fehlgeschlagene Aufträge
            }
        }

    }

    void GenerateOrders()
    {
        // Integer Random.Range excludes the upper bound, so maxId+1 yields ids 0 to maxId, here 0
        // to 5.
        int randomOrderId = Random.Range(0, maxId+1);

        // Built before a slot is known; if the table is full it is dropped and no sound plays.
        Order newOrder = new Order(randomOrderId, orderDuration);

        int index = -1;

        for (int i = 0; i < orders.Length; i++)
        {
            if (orders[i] == null)
            {
                index = i;
                break; // Stoppe die Suche, wenn ein freier Slot gefunden wird
            }
        }

        if (index == -1)
        {
            return; // Falls kein Platz frei ist, neue Aufträge können eventuell auch warten
        }

        orders[index] = newOrder;

        swapIcon.ChangeIcon(index, randomOrderId);
        newCustomerSound.Play();
    }

    /// <summary>
    /// Cancelling the repeating call ends order generation; further calls only re-show the screen.
    /// </summary>
    void Endgame()
    {
        endscreen.SetActive(true);
        CancelInvoke("GenerateOrders");
    }

    public void incrementSuccessfulOrder(float money)
    {
        successFulOrders++;
        this.money = this.money + money;
    }

    public void incrementFailedOrder()
    {
        failedOrders++;
    }

    public void incrementRatsKilled()
    {
        ratsKilled++;
    }

    public int getSuccessfulOrders()
    {
        return successFulOrders;
    }

    public int getFailedOrders()
    {
        return failedOrders;
    }

    public float getMoney()
    {
        return money;
    }

    /// <summary>
    /// Clears the order and money counters only; timer, orders and the rat count keep their values.
    /// </summary>
    public void reset()
    {
        successFulOrders = 0;
        failedOrders = 0;
        money = 0;
    }
}
