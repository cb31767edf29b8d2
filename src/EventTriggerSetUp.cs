/*
 * Wires four on-screen UI graphics to the driving controls of whichever bus is in play. Start
 * reads the stored MyBus index to find the bus object by name, then gives each graphic an
 * EventTrigger with one press entry and one release entry. Each press or release callback looks up
 * CarDriver on that bus and calls the matching touch-down or touch-up method, so a control stays
 * active from PointerDown until PointerUp. Because every callback reads go, the bus chosen in
 * Start decides which vehicle all four controls steer.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

public class EventTriggerSetUp : MonoBehaviour
{
    /// <summary>
    /// Gets the accelerate pair, pointerClickAcc on press and pointerClickOffAcc on release, in
    /// InitEventsSystem.
    /// </summary>
    public Graphic UI_Element;
    /// <summary>
    /// Gets the back pair, pointerClickBrack and pointerClickOffBrack, in InitEventsSystem1.
    /// </summary>
    public Graphic UI_Element1;
    /// <summary>
    /// Gets the left pair, pointerClickLeft and pointerClickOffLeft, in InitEventsSystem2.
    /// </summary>
    public Graphic UI_Element2;
    /// <summary>
    /// Gets the right pair, pointerClickRight and pointerClickOffRight, in InitEventsSystem3.
    /// </summary>
    public Graphic UI_Element3;
    /// <summary>
    /// Bus whose CarDriver receives every control call; Start overwrites it for MyBus 0, 1 or 2,
    /// and for any other stored value it keeps whatever object was assigned in the Inspector.
    /// </summary>
    public GameObject go;

    // Use this for initialization
    [SerializeField]
    void Start()
    {
        // PlayerPrefs.GetInt returns 0 when MyBus was never saved, so a fresh install selects
        // Bus_1.
        int myBusMain = PlayerPrefs.GetInt("MyBus");
        if(myBusMain == 0)
        {
            go = GameObject.Find("Bus_1");
        }
        else if(myBusMain == 1)
        {
            go = GameObject.Find("Bus_2");
        }
        else if (myBusMain == 2)
        {
            go = GameObject.Find("Bus_3");
        }
        // The four setups are independent; each one touches only its own graphic.
        InitEventsSystem();
        InitEventsSystem1();
        InitEventsSystem2();
        InitEventsSystem3();
    }


    void InitEventsSystem()
    {

        // Reuses an EventTrigger already on the graphic, so entries set in the Inspector are kept
        // and the new ones are appended after them.
        EventTrigger trigger = UI_Element.gameObject.GetComponent<EventTrigger>();
        if (trigger == null)
            trigger = UI_Element.gameObject.AddComponent<EventTrigger>();

        if (trigger.triggers == null)
            trigger.triggers = new List<EventTrigger.Entry>();

        // Press entry: PointerDown starts accelerating, and the separate PointerUp entry below
        // stops it, so holding the button keeps the bus driving.
        EventTrigger.Entry entry = new EventTrigger.Entry();
        EventTrigger.TriggerEvent callback = new EventTrigger.TriggerEvent();
        UnityEngine.Events.UnityAction<BaseEventData> callbackAction = new UnityEngine.Events.UnityAction<BaseEventData>(pointerClickAcc);
        callback.AddListener(callbackAction);

        entry.eventID = EventTriggerType.PointerDown;
        entry.callback = callback;
        // Each call appends two entries, so running this method a second time would fire each
        // handler twice per press.
        trigger.triggers.Add(entry);


        entry = new EventTrigger.Entry();
        callback = new EventTrigger.TriggerEvent();
        callbackAction = new UnityEngine.Events.UnityAction<BaseEventData>(pointerClickOffAcc);
        callback.AddListener(callbackAction);

        entry.eventID = EventTriggerType.PointerUp;
        entry.callback = callback;
        trigger.triggers.Add(entry);
    }

    void InitEventsSystem1()
    {

        // Same pattern as InitEventsSystem, bound to the back handlers.
        EventTrigger trigger = UI_Element1.gameObject.GetComponent<EventTrigger>();
        if (trigger == null)
            trigger = UI_Element1.gameObject.AddComponent<EventTrigger>();

        if (trigger.triggers == null)
            trigger.triggers = new List<EventTrigger.Entry>();

        EventTrigger.Entry entry = new EventTrigger.Entry();
        EventTrigger.TriggerEvent callback = new EventTrigger.TriggerEvent();
        UnityEngine.Events.UnityAction<BaseEventData> callbackAction = new UnityEngine.Events.UnityAction<BaseEventData>(pointerClickBrack);
        callback.AddListener(callbackAction);

        entry.eventID = EventTriggerType.PointerDown;
        entry.callback = callback;
        trigger.triggers.Add(entry);

        entry = new EventTrigger.Entry();
        callback = new EventTrigger.TriggerEvent();
        callbackAction = new UnityEngine.Events.UnityAction<BaseEventData>(pointerClickOffBrack);
        callback.AddListener(callbackAction);

        entry.eventID = EventTriggerType.PointerUp;
        entry.callback = callback;
        trigger.triggers.Add(entry);
    }

    void InitEventsSystem2()
    {

        // Same pattern, bound to the left-turn handlers.
        EventTrigger trigger = UI_Element2.gameObject.GetComponent<EventTrigger>();
        if (trigger == null)
            trigger = UI_Element2.gameObject.AddComponent<EventTrigger>();

        if (trigger.triggers == null)
            trigger.triggers = new List<EventTrigger.Entry>();

        EventTrigger.Entry entry = new EventTrigger.Entry();
        EventTrigger.TriggerEvent callback = new EventTrigger.TriggerEvent();
        UnityEngine.Events.UnityAction<BaseEventData> callbackAction = new UnityEngine.Events.UnityAction<BaseEventData>(pointerClickLeft);
        callback.AddListener(callbackAction);

        entry.eventID = EventTriggerType.PointerDown;
        entry.callback = callback;
        trigger.triggers.Add(entry);

        entry = new EventTrigger.Entry();
        callback = new EventTrigger.TriggerEvent();
        callbackAction = new UnityEngine.Events.UnityAction<BaseEventData>(pointerClickOffLeft);
        callback.AddListener(callbackAction);

        entry.eventID = EventTriggerType.PointerUp;
        entry.callback = callback;
        trigger.triggers.Add(entry);
    }

    void InitEventsSystem3()
    {

        // Same pattern, bound to the right-turn handlers.
        EventTrigger trigger = UI_Element3.gameObject.GetComponent<EventTrigger>();
        if (trigger == null)
            trigger = UI_Element3.gameObject.AddComponent<EventTrigger>();

        if (trigger.triggers == null)
            trigger.triggers = new List<EventTrigger.Entry>();

        EventTrigger.Entry entry = new EventTrigger.Entry();
        EventTrigger.TriggerEvent callback = new EventTrigger.TriggerEvent();
        UnityEngine.Events.UnityAction<BaseEventData> callbackAction = new UnityEngine.Events.UnityAction<BaseEventData>(pointerClickRight);
        callback.AddListener(callbackAction);

        entry.eventID = EventTriggerType.PointerDown;
        entry.callback = callback;
        trigger.triggers.Add(entry);

        entry = new EventTrigger.Entry();
        callback = new EventTrigger.TriggerEvent();
        callbackAction = new UnityEngine.Events.UnityAction<BaseEventData>(pointerClickOffRight);
        callback.AddListener(callbackAction);

        entry.eventID = EventTriggerType.PointerUp;
        entry.callback = callback;
        trigger.triggers.Add(entry);
    }

    public void pointerClickBrack(BaseEventData eventData)
    {
        // CarDriver is fetched from go on every event rather than cached, so a reassigned go takes
        // effect on the next press.
        CarDriver driver = go.GetComponent<CarDriver>();
        driver.touchDownBack();
    }

    public void pointerClickOffBrack(BaseEventData eventData)
    {
        // Release counterpart of pointerClickBrack; without this call the back input would stay
        // active after the finger lifts.
        CarDriver driver = go.GetComponent<CarDriver>();
        driver.touchUpBack();
    }

    public void pointerClickAcc(BaseEventData eventData)
    {
        CarDriver driver = go.GetComponent<CarDriver>();
        driver.touchDownForword();
    }

    public void pointerClickOffAcc(BaseEventData eventData)
    {
        CarDriver driver = go.GetComponent<CarDriver>();
        driver.touchUpForword();
    }

    public void pointerClickLeft(BaseEventData eventData)
    {
        CarDriver driver = go.GetComponent<CarDriver>();
        driver.touchDownLeft();
    }

    public void pointerClickOffLeft(BaseEventData eventData)
    {
        CarDriver driver = go.GetComponent<CarDriver>();
        driver.touchUpLeft();
    }

    public void pointerClickRight(BaseEventData eventData)
    {
        CarDriver driver = go.GetComponent<CarDriver>();
        driver.touchDownRight();
    }

    public void pointerClickOffRight(BaseEventData eventData)
    {
        CarDriver driver = go.GetComponent<CarDriver>();
        driver.touchUpRight();
    }
}
