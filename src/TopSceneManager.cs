/*
 * Counts down once per second on screen and activates the web view object when the count reaches
 * zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class TopSceneManager : MonoBehaviour
{
    public GameObject webview;
    public Text countDownText;

    private int countDown = 10;

    void Start()
    {
        InvokeRepeating("Show", 1, 1);
    }

    void Show()
    {
        // The count is decremented before it is shown, so the first tick after one second shows 9
        // and the tenth shows 0 and activates the view.
        countDown -- ;
        countDownText.text = "Show web view in " + countDown + "s";

        if (countDown == 0)
        {
            webview.SetActive(true);

            // Cancel timer.
            CancelInvoke();
        }
        
    }
}
