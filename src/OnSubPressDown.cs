/*
 * Decrements the integer in textCount while the pointer is held, one step every 0.15 seconds, and
 * never below the value the text had when the component was enabled. OnPointerDown starts the
 * repeat, Update drives it and OnPointerUp stops it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OnSubPressDown : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Text textCount;
    private int count;
    private bool isdown = false;
    private float lastInvokeTime = 0;
    private float interval = 0.15f;
    private int initNum;

    void OnEnable()
    {
        // The floor is captured here. With text 2 at enable, holding from 5 counts 5, 4, 3, 2 and
        // then stops. int.Parse throws if the text is not an integer.
        initNum = int.Parse(textCount.text);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (int.Parse(textCount.text) <= initNum)
        {
            return;
        }
        int.TryParse(textCount.text, out count);
        isdown = true;
    }

    public void OnPressdown()
    {
        if (int.Parse(textCount.text) <= initNum)
        {
            return;
        }
        count--;
        textCount.text = count.ToString();
    }

    void Update()
    {
        if (isdown && Time.time - lastInvokeTime > interval )
        {
            // Update also halts once count reaches 1, even when the floor is lower.
            if (count>1)
            {
            int.TryParse(textCount.text, out count);
            OnPressdown();
            
            lastInvokeTime = Time.time;
            }

        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isdown = false;
        int.TryParse(textCount.text, out count);
    }
}
