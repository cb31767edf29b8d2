using UnityEngine;
using UnityEngine.EventSystems;
using System.Collections.Generic;

/// <summary>
/// The on-screen steering wheel (SteeringB, shown for Controller 0): a sideways drag turns it and
/// steers the chosen bus's CarDriver through currentsteer, leftCheck and rightCheck; letting go
/// straightens it.
/// </summary>
public class SteeringWheel : MonoBehaviour
{
    public float maxWheelAngle = 180f;
    public float maxSteer = 30f;
    public GameObject go;
    float wheelAngle;

    void Start()
    {
        go = GameObject.Find("Bus_" + (PlayerPrefs.GetInt("MyBus") + 1));
        EventTrigger trigger = gameObject.GetComponent<EventTrigger>();
        if (trigger == null)
            trigger = gameObject.AddComponent<EventTrigger>();
        if (trigger.triggers == null)
            trigger.triggers = new List<EventTrigger.Entry>();
        AddEntry(trigger, EventTriggerType.Drag, pointerDrag);
        AddEntry(trigger, EventTriggerType.PointerUp, pointerUp);
    }

    void AddEntry(EventTrigger trigger, EventTriggerType type, UnityEngine.Events.UnityAction<BaseEventData> action)
    {
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.callback = new EventTrigger.TriggerEvent();
        entry.callback.AddListener(action);
        entry.eventID = type;
        trigger.triggers.Add(entry);
    }

    /// <summary>
    /// Dragging right turns the wheel clockwise; the wheel at maxWheelAngle steers maxSteer degrees,
    /// negative to the left.
    /// </summary>
    public void pointerDrag(BaseEventData eventData)
    {
        wheelAngle = Mathf.Clamp(wheelAngle + ((PointerEventData)eventData).delta.x, -maxWheelAngle, maxWheelAngle);
        transform.rotation = Quaternion.Euler(0, 0, -wheelAngle);
        CarDriver driver = go.GetComponent<CarDriver>();
        driver.currentsteer = wheelAngle / maxWheelAngle * maxSteer;
        driver.leftCheck = wheelAngle < 0;
        driver.rightCheck = wheelAngle > 0;
    }

    public void pointerUp(BaseEventData eventData)
    {
        wheelAngle = 0;
        transform.rotation = Quaternion.identity;
        CarDriver driver = go.GetComponent<CarDriver>();
        driver.leftCheck = false;
        driver.rightCheck = false;
    }
}
