/*
 * Decides at start-up whether an update package has to be downloaded; if not, it chooses login,
 * character creation or home from saved PlayerPrefs keys. Execute receives an UpdateCode. A
 * UpdateUrl of "0" routes straight on, and any other URL hides the spinning logo, shows the
 * progress panel with UpdateStr and starts load. load streams the file with WWW and moves the
 * progress bar. It then waits for createFile to write the bytes to a fixed external-storage path
 * and hands that path to APKInstall. fileWritten is the state the two coroutines share: createFile
 * sets it and load reads it after waiting on createFile. The confirm button opens the same URL
 * with Application.OpenURL.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Cn.Sharesdk.Unity3d.Wechatapp;
using Unity.Collections;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using UnityEngine.Windows;
using Image = UnityEngine.UI.Image;

public class LoadPanel : UIBase
{
    private Button sureBtn;                    //确定
    private Button cancelBtn;                  //取消
    private RectTransform logo;                //图片
    private GameObject imageGo;
    private RectTransform bgPanel;             //下载进度条背景
    private Text gonggaoText;
    private Text valueText;
    private Image slider;
    private string url;
    private bool fileWritten;                  //安装包已写入
    

    void Awake()
    {
        //添加到观察
        Bind(UIEvent.VerfyVersion);
        sureBtn = transform.Find("BgPanel/SureBtn").GetComponent<Button>();
        cancelBtn = transform.Find("BgPanel/CancelBtn").GetComponent<Button>();
        logo = transform.Find("Image/logo").GetComponent<RectTransform>();
        imageGo = transform.Find("Image").gameObject;
        bgPanel = transform.Find("SliderBg").GetComponent<RectTransform>();
        gonggaoText = transform.Find("SliderBg/gonggao").GetComponent<Text>();
        valueText = transform.Find("SliderBg/ValueText").GetComponent<Text>();
        slider = transform.Find("SliderBg/Slider").GetComponent<Image>();
    }

    void Start()
    {
        addListener();
        GameTool.Rect_AnimRotation(logo);
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case UIEvent.VerfyVersion:
                UpdateCode up = message as UpdateCode;
                // up must be non-null with a non-null UpdateUrl, since both are read without a
                // check.
                if (up.UpdateUrl.Equals("0"))
                {
                    pushPanel();
                }
                else
                {
                    // url is stored before the download starts, so the confirm button can open it
                    // while the progress bar is still running.
                    url = up.UpdateUrl;
                    imageGo.SetActive(false);
                    GameTool.Panel_AnimScale(bgPanel, true);
                    gonggaoText.text = up.UpdateStr;
                    StartCoroutine(load(url));
                }
                break;
        }
    }

    void addListener()
    {
        sureBtn.onClick.AddListener(click_SureBtn);
    }

    void removeListener()
    {
        sureBtn.onClick.RemoveListener(click_SureBtn);
    }


    void click_SureBtn()
    {
        ClickAnim(sureBtn);
        //打开下载地址
        if (url != null)
        {
            Application.OpenURL(url);
        }
    }

    void click_CancelBtn()
    {
        ClickAnim(cancelBtn);
        pushPanel();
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

    // 界面渐进式播放
    void playForward()
    {
        this.gameObject.SetActive(true);
    }

    void playBack()
    {
        Invoke("active", Duration);
    }

    void pushPanel()
    {
        // The checks run in order, and the first match wins. A missing token goes to login, and a
        // Gender key that is missing or equal to "0" goes to character creation. Example: a token
        // is saved and Gender is "1", so HomePanel is pushed.
        if (!PlayerPrefs.HasKey("LocalToken") || PlayerPrefs.GetString("LocalToken") == null)
        {
            UIManager.Instance.PushPanel(UIPanelType.LoginPanel);
        }
        else if (!PlayerPrefs.HasKey("Gender"))
        {
            UIManager.Instance.PushPanel(UIPanelType.CreateCharacterPanel);
        }
        else if (PlayerPrefs.GetString("Gender").Equals("0"))
        {
            UIManager.Instance.PushPanel(UIPanelType.CreateCharacterPanel);
        }
        else
        {
            UIManager.Instance.PushPanel(UIPanelType.HomePanel);
        }
    }


    IEnumerator load(string url)
    {
        Debug.Log(url);

        WWW www = new WWW(url);
       
        while (!www.isDone)
        {
            valueText.text = (int) ((www.progress * 100) % 100) + "%";
            slider.fillAmount = www.progress;
            // A plain value like 1 makes the coroutine resume on the next frame, so the bar
            // refreshes once per frame.
            yield return 1;
        }

        valueText.text = "100%";
        
        if (www.error != null)
        {
            valueText.text = "下载失败"; 
            Debug.LogError("下载失败：" + www.error);
        }
        else
        {
             string apkPath = "/storage/emulated/0/com.air.landtianxiadao.apk";
             // Waits for createFile to finish completely, which is what makes fileWritten reliable
             // on the next line.
             yield return StartCoroutine(createFile(apkPath, www.bytes));
             // A package that could not be written is not installed; createFile's error stays shown.
             if (!fileWritten) yield break;
             valueText.text = "读取完毕";                  

                APKInstall.GetInstance().installAPP(apkPath);
        }
        
        
    }

    IEnumerator createFile(string path, byte[] bytes)
    {
        valueText.text = "正在读取文件"; 
        // Reset on every attempt, so an earlier successful write cannot make load install after a
        // failed one.
        fileWritten = false;
        // The two-second wait keeps the status text visible before the write begins.
        yield return new WaitForSeconds(2);
        try
        {
            // Create truncates an earlier, larger download at the same path.
            FileStream fs = new FileStream(path,FileMode.Create,FileAccess.ReadWrite);
            fs.Write(bytes,0,bytes.Length);
            fs.Close();
            fs.Dispose();
            // Set only after the whole array has been written and the stream closed. Any exception
            // skips it and leaves it false.
            fileWritten = true;
            valueText.text = "读取成功"; 
        }
        catch (System.Exception ex)
        {
            //文件操作出错（比如磁盘读写错误）                    
            valueText.text = "更新出错，请退出游戏重新进入";
            Debug.LogError("写入文件出错" + ex.Message); 
        }
    }
}
