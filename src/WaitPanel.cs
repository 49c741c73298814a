using UnityEngine;
using UnityEngine.UI;

public class WaitPanel : MonoBehaviour
{
    private Text T;
    private Image I;
    public static WaitPanel Instance;
    public void Awake()
    {
        Instance = this;
        T = transform.Find("Text").GetComponent<Text>();
        I = transform.Find("Image").GetComponent<Image>();
    }

	public void Update()
	{
		this.I.transform.Rotate(0, 0, -80 * Time.deltaTime);
	}

	public void Close()
	{
		GetComponent<Image>().enabled = false;
		this.T.text=string.Empty;
		this.T.enabled = false;
		this.I.enabled = false;
	}

	public void Open()
	{
		GetComponent<Image>().enabled = true;
		this.T.text ="资源加载中...";
		this.T.enabled = true;
		this.I.enabled = true;
	}
	/// <summary>
	/// 网络请求过程中显示提示，防止玩家多次点击
	/// </summary>
	/// <param name="str"></param>
	public void OpensSocket(string str)
	{
        GetComponent<Image>().enabled = true;
        this.T.text = str;
		this.T.enabled = true;
		this.I.enabled = true;
	}
}
