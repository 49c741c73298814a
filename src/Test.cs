/*
 * Downloads an APK with Unity's WWW when the scene starts and shows progress in a text label and a
 * fill image each frame. When the download finishes it writes the bytes to persistent storage and
 * passes the path to APKInstall for installing. Awake must find both UI children before Start runs
 * the coroutine.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using UnityEngine.UI;

public class Test : MonoBehaviour
{
    private Text valueText;
    private Image slider;
    public Text t;
    private string LoadPro;
    void Awake()
    {
        // Both children must exist under SliderBg, otherwise GetComponent is called on a missing
        // object.
        valueText = transform.Find("SliderBg/ValueText").GetComponent<Text>();
        slider = transform.Find("SliderBg/Slider").GetComponent<Image>();
    }
    void Start()
    {
        StartCoroutine(ceshi());
    }
    IEnumerator ceshi()
    {
       

        string path = Application.dataPath;

        WWW www = new WWW("https://downloads.example/uploads/apk/txcj.apk");

        while (!www.isDone)
        {
            // Progress 0.456 shows "45%". The modulo turns 1.0 into "0%", which is why "100%" is
            // set after the loop.
            valueText.text = (int)(www.progress * 100) % 100 + "%";
            slider.fillAmount = www.progress;
            // Yields once per frame until WWW reports it is done.
            yield return 1;
          
        }
        valueText.text = "100%";

        if (www.error != null)
        {
            Debug.LogError("下载失败：" + www.error);
        }
        else
        {
            //当文件下载完成，创建流文件夹存储
            string fileName =
                Application.persistentDataPath + "/txcj.apk";

           
            // FileMode.Create replaces any earlier file at the same path.
            FileStream fs = new FileStream(fileName, FileMode.Create, FileAccess.Write);
            fs.Write(www.bytes, 0, www.bytes.Length);
            fs.Close();
            //等待一帧
            yield return new WaitForEndOfFrame();
            
            APKInstall.GetInstance().installAPP(fileName);
        }
    }
  
}
