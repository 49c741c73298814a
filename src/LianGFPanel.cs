/*
 * Shows the player's nickname, neili and qubi values and head image, and sends button presses on
 * to other panels. Awake finds every child by a fixed hierarchy path, so renaming or moving a
 * child in the prefab makes Find return null and the GetComponent call throw. Start blanks the
 * texts and attaches the click handlers, and OnDestroy detaches the same ones. Player data arrives
 * later through Execute as a UserInfo, and the head image is then fetched by a coroutine. OnEnter
 * and OnResume slide the top and bottom bars into view, while OnPause and OnExit slide them out
 * and schedule "active" after Duration.
 */
using System.Collections;
using System.Collections.Generic;
using DarkTonic.MasterAudio;
using UnityEngine;
using UnityEngine.UI;

public class LianGFPanel : UIBase
{
	private RectTransform upBg;
	private RectTransform downBg;

	private Button homeBtn;
	private Button jieshaoBtn;
	private Button shopBtn;
	private Button myPropertyBtn;
	private Button myProBtn;
	private Button taskBtn;
	private Button auctionNeiliBtn;
	private Button auctionQubiBtn;
	
	private Text nickNameText;         //昵称
	private Text neiliText;
	private Text qubiText;
	private RawImage headImage;

	void Awake()
	{
		// Binds UIEvent.LGFInfo, the only code Execute acts on; other codes fall through to the
		// empty default.
		Bind(UIEvent.LGFInfo);
		upBg = transform.Find("UpBg").GetComponent<RectTransform>();
		downBg = transform.Find("DownButtonBg").GetComponent<RectTransform>();
		homeBtn = transform.Find("DownButtonBg/HomeBtn").GetComponent<Button>();
		jieshaoBtn = transform.Find("DownButtonBg/JieshaoBtn").GetComponent<Button>();
		shopBtn = transform.Find("DownButtonBg/ShopBtn").GetComponent<Button>();
		myPropertyBtn = transform.Find("DownButtonBg/MyPropertyBtn").GetComponent<Button>();
		myProBtn = transform.Find("View/Content/headBg/myPropertyBtn").GetComponent<Button>();
		taskBtn = transform.Find("View/Content/headBg/addZhenqiBtn").GetComponent<Button>();
		auctionNeiliBtn = transform.Find("View/Content/NeiLiBG/neiliBtn").GetComponent<Button>();
		auctionQubiBtn = transform.Find("View/Content/QubiBG/qubiBtn").GetComponent<Button>();
		
		nickNameText = transform.Find("View/Content/headBg/nameBg/name").GetComponent<Text>();
		neiliText = transform.Find("View/Content/NeiLiBG/neiliBtn/neiliText").GetComponent<Text>();
		qubiText = transform.Find("View/Content/QubiBG/qubiBtn/qubiText").GetComponent<Text>();
		headImage = transform.Find("View/Content/headBg/headImage").GetComponent<RawImage>();
	}

	void Start()
	{
		init();
	}

	public override void Execute(int eventCode, object message)
	{
		switch (eventCode)
		{
			case UIEvent.LGFInfo:
				// Senders must pass a UserInfo, because as gives null for any other type and
				// setValue reads its fields directly.
				setValue(message as UserInfo);
				break;
			default:
				break;
		}
	}

	private void setValue(UserInfo info)
	{
		nickNameText.text = info.Name;
		neiliText.text = info.MakiValue;
		qubiText.text = info.QubiValue;
		// The texts change at once, but the head image changes only when its download ends. If two
		// LGFInfo messages arrive, two downloads run, and whichever finishes last sets the
		// texture.
		StartCoroutine(GetTexture(info.Image));
	}

	// 初始化
	private void init()
	{
		addListener();
		// Leaves the fields blank until the first LGFInfo is handled after Start.
		nickNameText.text=null;
		neiliText.text = null;
		qubiText.text = null;

	}

	void OnDestroy()
	{
		// Removes exactly the handlers addListener attached, each of which was added once in
		// Start.
		removeListener();
	}

	void addListener()
	{
		homeBtn.onClick.AddListener(click_Home);
		jieshaoBtn.onClick.AddListener(click_JieshaoBtn);
		shopBtn.onClick.AddListener(click_ShopBtn);
		myPropertyBtn.onClick.AddListener(click_MyPropertyBtn);
		myProBtn.onClick.AddListener(click_MyProBtn);
		taskBtn.onClick.AddListener(click_TaskBtn);
		auctionNeiliBtn.onClick.AddListener(click_AuctionNeiliBtn);
		auctionQubiBtn.onClick.AddListener(click_auctionQubiBtn);
	}

	void removeListener()
	{
		homeBtn.onClick.RemoveListener(click_Home);
		jieshaoBtn.onClick.RemoveListener(click_JieshaoBtn);
		shopBtn.onClick.RemoveListener(click_ShopBtn);
		myPropertyBtn.onClick.RemoveListener(click_MyPropertyBtn);
		myProBtn.onClick.RemoveListener(click_MyProBtn);
		taskBtn.onClick.RemoveListener(click_TaskBtn);
		auctionNeiliBtn.onClick.RemoveListener(click_AuctionNeiliBtn);
		auctionQubiBtn.onClick.RemoveListener(click_auctionQubiBtn);
	}

	public override void OnEnter()
	{
		playForward();
	}

	public override void OnPause()
	{
		playBack();
	}

	public override void OnResume()
	{
		playForward();
		
	}

	public override void OnExit()
	{
		playBack();
	}
	
	//大厅按钮
	void click_Home()
	{
		// Each handler follows the same order: scale animation on the pressed button, push the
		// target panel, then dispatch the shared "Button_01" click sound to the audio area.
		GameTool.Button_AnimScale(homeBtn);
        UIManager.Instance.PushPanel(UIPanelType.HomePanel);
        Dispatch(AreaCode.AUDIO, AudioEvent.AUDIO_BUTTON,"Button_01");
    }
	//介绍按钮
	void click_JieshaoBtn()
	{
		GameTool.Button_AnimScale(jieshaoBtn);
		UIManager.Instance.PushPanel(UIPanelType.NeiliAuctionPanel);
		Dispatch(AreaCode.AUDIO, AudioEvent.AUDIO_BUTTON,"Button_01");
	}
	//商城按钮
	void click_ShopBtn()
	{
		ClickAnim(shopBtn);
		UIManager.Instance.PushPanel(UIPanelType.ShopAllPanel);
	}

	//拍卖行按钮
	void click_MyPropertyBtn()
	{
		GameTool.Button_AnimScale(myPropertyBtn);
		UIManager.Instance.PushPanel(UIPanelType.MyPropertyPanel);
		Dispatch(AreaCode.AUDIO, AudioEvent.AUDIO_BUTTON,"Button_01");

	}

	void click_MyProBtn()
	{
		GameTool.Button_AnimScale(myProBtn);
		// Opens the same MyPropertyPanel as the bottom-bar property button.
		UIManager.Instance.PushPanel(UIPanelType.MyPropertyPanel);
		Dispatch(AreaCode.AUDIO, AudioEvent.AUDIO_BUTTON,"Button_01");

	}
	
	void click_TaskBtn()
	{
		GameTool.Button_AnimScale(taskBtn);
		UIManager.Instance.PushPanel(UIPanelType.TaskPanel);
		Dispatch(AreaCode.AUDIO, AudioEvent.AUDIO_BUTTON,"Button_01");
	}
	
	void click_AuctionNeiliBtn()
	{
		GameTool.Button_AnimScale(auctionNeiliBtn);
		Dispatch(AreaCode.AUDIO, AudioEvent.AUDIO_BUTTON,"Button_01");

	}

	void click_auctionQubiBtn()
	{
		GameTool.Button_AnimScale(auctionQubiBtn);
		Dispatch(AreaCode.AUDIO, AudioEvent.AUDIO_BUTTON,"Button_01");

	}
	
	// 界面渐进式播放
	void playForward()
	{
		this.gameObject.SetActive(true);
		// Zero is the bars' resting position. playBack moves them 110 units up and down from it,
		// off the top and bottom edges.
		GameTool.Rect_AnimMove(upBg, new Vector3( 0,0,0));
		GameTool.Rect_AnimMove(downBg, new Vector3( 0,0,0));

	}

	void playBack()
	{
		// Invoke finds its target by the name string, so a method named active must exist on this
		// object. Duration sets how long the bars have to slide out before it runs.
		Invoke("active", Duration);
		GameTool.Rect_AnimMove(upBg, new Vector3( 0,110f,0));
		GameTool.Rect_AnimMove(downBg, new Vector3( 0,-110f,0));
	}
	/// 获取头像
	IEnumerator GetTexture(string url)
	{
		WWW w = new WWW(url);
		yield return w;
		
		// A non-null error means the download failed. The error is only logged and the previous
		// texture stays.
		if (w.error != null) 
		{
			Debug.LogError(w.error);
		} 
		else 
		{
			headImage.texture =  w.texture;
		}
	}


}
