/*
 * Full-screen waiting overlay. Awake stores the instance in the static Instance and finds its Text
 * and Image children, and Update spins the image. Open, OpensSocket and Close switch the root
 * Image, the text and the spinner together. Open shows a fixed loading message, while OpensSocket
 * shows the caller's text.
 */
using UnityEngine;
using UnityEngine.UI;

public class WaitPanel : MonoBehaviour
{
    private Text tipText;
    private Image loadingImage;
    public static WaitPanel Instance;
    public void Awake()
    {
        // The most recently awoken panel replaces any earlier one as Instance.
        Instance = this;
        tipText = transform.Find("Text").GetComponent<Text>();
        loadingImage = transform.Find("Image").GetComponent<Image>();
    }

	public void Update()
	{
		// Turns the image 80 degrees per second, scaled by frame time so speed does not depend on
		// frame rate.
		this.loadingImage.transform.Rotate(0, 0, -80 * Time.deltaTime);
	}

	public void Close()
	{
		GetComponent<Image>().enabled = false;
		// Clears the text so a later reopen never shows a stale message.
		this.tipText.text=string.Empty;
		this.tipText.enabled = false;
		this.loadingImage.enabled = false;
	}

	public void Open()
	{
		GetComponent<Image>().enabled = true;
		this.tipText.text ="资源加载中...";
		this.tipText.enabled = true;
		this.loadingImage.enabled = true;
	}
	/// <summary>
	/// 网络请求过程中显示提示，防止玩家多次点击
	/// </summary>
	/// <param name="str"></param>
	public void OpensSocket(string str)
	{
        GetComponent<Image>().enabled = true;
        this.tipText.text = str;
		this.tipText.enabled = true;
		this.loadingImage.enabled = true;
	}
}
