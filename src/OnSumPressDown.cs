/*
 * Increments the integer in textCount every 0.15 seconds while the pointer is held, with no upper
 * bound. OnPointerDown starts the repeat and OnPointerUp stops it.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OnSumPressDown : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public Text textCount;
    private int count;
    private bool isdown = false;

    private float lastInvokeTime = 0;
    private float interval = 0.15f;

    public void OnPointerDown(PointerEventData eventData)
    {
        int.TryParse(textCount.text, out count);
        isdown = true;
    }

    public void OnPressdown()
    {
        count++;
        textCount.text = count.ToString();
    }

    void Update()
    {

        if (isdown && Time.time - lastInvokeTime > interval)
        {
            // Re-reading the text on each step picks up edits made elsewhere. Text that isn't an
            // integer makes TryParse give 0, so the next value shown is 1.
            int.TryParse(textCount.text, out count);
            OnPressdown();

            lastInvokeTime = Time.time;

        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isdown = false;
        int.TryParse(textCount.text, out count);
    }

    }
