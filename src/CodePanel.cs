using System.Collections;
using ZXing;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Camera QR scanner. The panel closes on the first decoded text, which is then sent as the wallet
/// address through GetCodeAddress.
/// </summary>
public class CodePanel : UIBase
{
    private RectTransform upBg;
    private Button backBtn;
    public Color32[] data;

    bool isScan = false;
    public RawImage cameraTexture;
    public Text txtQRcode;
    WebCamTexture webCameraTexture;
    BarcodeReader barcodeReader;
    float timer;

    private void Awake()
    {
        upBg = transform.Find("UpBg").GetComponent<RectTransform>();
        backBtn = transform.Find("UpBg/BackBtn").GetComponent<Button>();
        backBtn.onClick.AddListener(click_BackBtn);
    }
    /// <summary>
    /// Scanning starts only when camera permission is granted, using the first listed device. The
    /// preview is turned -90 degrees around z.
    /// </summary>
    IEnumerator Start()
    {
        barcodeReader = new BarcodeReader();
        yield return Application.RequestUserAuthorization(UserAuthorization.WebCam);
        if (Application.HasUserAuthorization(UserAuthorization.WebCam))
        {
            WebCamDevice[] devices = WebCamTexture.devices;
            var deviceName = devices[0].name;
            // 打开摄像头开始扫描
            if (webCameraTexture == null)
                webCameraTexture = new WebCamTexture(deviceName, Screen.width, Screen.height);
            cameraTexture.texture = webCameraTexture;
            cameraTexture.transform.localEulerAngles = new Vector3(0, 0, -90);
            webCameraTexture.Play();
            isScan = true;
        }
    }
    private void OnEnable()
    {
        // Runs Start again on every enable, which asks for permission and plays the one camera
        // texture again.
        StartCoroutine(Start());
    }
    void Update()
    {
        if (!isScan)
        {
            return;
        }
        timer += Time.deltaTime;
        // Decoding runs at most once every 0.5 s, about two attempts per second, instead of on
        // every frame.
        if (timer > 0.5f)
        {
            StartCoroutine(ScanQRcode());
            timer = 0;
        }
    }

    IEnumerator ScanQRcode()
    {
        data = webCameraTexture.GetPixels32();
        DecodeQR(webCameraTexture.width, webCameraTexture.height);
        yield return new WaitForEndOfFrame();//协同
    }

    void DecodeQR(int width, int height)
    {
        var result = barcodeReader.Decode(data, width, height);
        if (result != null)
        {
            txtQRcode.text = result.Text;
            // Scanning is switched off and the camera stopped before the panel pops, so Update
            // attempts no further decodes. The address goes out after the pop, once the screen
            // below has been shown again and has cleared its fields.
            isScan = false;
            webCameraTexture.Stop();
            UIManager.Instance.PopPanel();
            Dispatch(AreaCode.UI, UIEvent.GetCodeAddress, txtQRcode.text);
        }
    }
    private void click_BackBtn()
    {
        ClickAnim(backBtn);
        isScan = false;
        if (webCameraTexture != null) webCameraTexture.Stop();
        UIManager.Instance.PopPanel();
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
        //展示
        playForward();
    }

    public override void OnExit()
    {
        playBack();
    }

    private void playForward()
    {
        gameObject.SetActive(true);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 0, 0));
    }

    private void playBack()
    {
        Invoke("active", Duration);
        GameTool.Rect_AnimMove(upBg, new Vector3(0, 110, 0));
    }
}
