/*
 * Test panel that reads three input fields when the confirm button is pressed and shows them
 * joined in one prompt message. Entering and resuming slide the top bar to y=0; pausing and
 * exiting slide it up to y=110.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerInfoTestPanel : UIBase {

	private Button SureBtn;
	private Button BackBtn;

	private Text nameText;
	private Text phoneText;
	private Text emailText;

	private RectTransform upBg;

	private void Awake()
	{
		upBg = base.transform.Find("UpBg").GetComponent<RectTransform>();
		//点击按钮
		SureBtn=base.transform.Find("Bg/Button").GetComponent<Button>();
		//返回
		BackBtn=base.transform.Find("UpBg/BackBtn").GetComponent<Button>();

		// These are the Text children of the input fields, so the values read are the displayed
		// text.
		nameText=base.transform.Find("Bg/UsernameInput/Text").GetComponent<Text>();
		phoneText=base.transform.Find("Bg/PhonenumInput/Text").GetComponent<Text>();
		emailText=base.transform.Find("Bg/EmailInput/Text").GetComponent<Text>();
		
		//监听点击按钮事件
		SureBtn.onClick.AddListener(SureBtnClick);
		//监听返回事件
		BackBtn.onClick.AddListener(BackBtnClick);
	}

	/// <summary>
	/// 返回事件
	/// </summary>
	private void BackBtnClick()
	{
		UIManager.Instance.PopPanel();
	}

	public void SureBtnClick()
	{
		GameTool.Button_AnimScale (SureBtn);
		PlayerInfoTestModel PlayerInfoModel=new PlayerInfoTestModel();
		PlayerInfoModel.Username = nameText.text;
		PlayerInfoModel.PhoneNum = phoneText.text;
		PlayerInfoModel.EmailAdress = emailText.text;

		// PromptMessagePanel receives this string through OpenPromptMessage and shows it for 3
		// seconds.
		Dispatch(AreaCode.UI,UIEvent.OpenPromptMessage,"用户名："+PlayerInfoModel.Username+"，电话号码："+PlayerInfoModel.PhoneNum+",邮箱地址："+PlayerInfoModel.EmailAdress);
	}

	// 事件
	public override void Execute (int eventCode, object message)
	{
		base.Execute (eventCode, message);
	}
	
	public override void OnEnter ()
	{
		playForward ();
	}
	
	public override void OnPause ()
	{
		playBack ();
	}
	
	public override void OnResume ()
	{
		playForward ();
	}
	
	public override void OnExit ()
	{
		playBack ();
	}
	
	private void playForward()
	{
		this.gameObject.SetActive (true);

		GameTool.Rect_AnimMove (this.upBg,new Vector3(0,0,0));
	}
	
	private void playBack()
	{
		// "active" is deferred by Duration while the top bar slides to y=110.
		base.Invoke ("active", base.Duration);

		GameTool.Rect_AnimMove (this.upBg,new Vector3(0,110,0));
	}

}
