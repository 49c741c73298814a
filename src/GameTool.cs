/*
 * Static helpers for DOTween UI animations, digit-only validation, clipboard and photo-album calls
 * into Android Java code or native iOS entry points, and a texture copy. Most tween helpers store
 * the tweener they start in the shared static tw, so tw refers to the latest of those tweens
 * whichever helper started it. Many of them use the shared AnimTimer duration. The Android calls
 * each fetch a Java helper object and the current Unity activity, and they do nothing when no
 * activity is available.
 */
using System;
using System.Text.RegularExpressions;
using DG.Tweening;
using DG.Tweening.Plugins.Core.PathCore;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 游戏工具类
/// </summary>
public class GameTool : MonoBehaviour
{

    /// <summary>
    /// Shared duration in seconds for panel, background and one-shot move tweens; changing it
    /// changes all of them at once.
    /// </summary>
    public static float AnimTimer = .5f;
    public static Tweener tw; //动画声明

    #region 按钮动画

    /// <summary>
    /// 按钮动画
    /// </summary>
    /// <param name="btn">按钮</param>
    public static void Button_AnimScale(Button btn)
    {
        // From() makes the button start at 1.2 scale and settle back to its current scale with an
        // elastic ease. The completion handler then sets scale 1 exactly, whatever scale the tween
        // started from.
        tw = btn.GetComponent<RectTransform>().DOScale(new Vector3(1.2f, 1.2f, 1), .3f).From();
        tw.SetEase(Ease.OutElastic);
        

        tw.OnComplete(() =>
        {
            btn.GetComponent<RectTransform>().transform.localScale = Vector3.one;
        });
    }

    /// <summary>
    /// 面板打开与关闭动画
    /// </summary>
    /// <param name="rect">面板</param>
    /// <param name="state">为true打开 false关闭</param>
    public static void Panel_AnimScale(RectTransform rect, bool state)
    {
        if (state)
        {
            // Opening grows the panel to full size with a back ease that overshoots slightly.
            // Closing shrinks it to zero with DOTween's default ease and leaves the object active.
            tw = rect.DOScale(Vector3.one, AnimTimer);
            tw.SetEase(Ease.InOutBack);
        }
        else
        {
            tw = rect.DOScale(Vector3.zero, AnimTimer);
        }
    }

    /// <summary>
    /// 背景图动画(透明渐变)
    /// </summary>
    /// <param name="image">背景图</param>
    public static void BG_AnimColor(Image image, bool state)
    {
        if (state)
        {
            // A fade-out still running is stopped, so its end does not switch the image off.
            image.DOKill();
            image.enabled = true;
            // Fades to black at 80% opacity.
            image.DOColor(new Color(0, 0, 0, 0.8f), AnimTimer);
        }
        else
        {
            // The image is switched off once the fade has ended.
            image.DOColor(new Color(0, 0, 0, 0), AnimTimer).OnComplete(() => image.enabled = false);
        }
    }
    /// <summary>
    /// 背景图动画
    /// </summary>
    /// <param name="image">背景图</param>
    public static void BG_AnimColor(Image image,Color trueColor,Color falseColor, bool state)
    {
        if (state)
        {
            // Unlike the overload above, this one never enables or disables the image; it only
            // tweens toward one of the two given colors.
            image.DOColor(trueColor, AnimTimer);
        }
        else
        {
            image.DOColor(falseColor, AnimTimer);
        }
    }

    #endregion

    #region 组件延时动画



    /// <summary>
    /// 连招动画
    /// </summary>
    /// <param name="curent">移动的物体</param>
    /// <param name="target">目标</param>
    /// <param name="time">时长</param>
    public static void transfrom_Move(Transform curent, Transform target, float time)
    {

        // The object is shown before it moves toward the target's world position as read now, and
        // it is hidden again on arrival. Later moves of the target are not followed.
        curent.gameObject.SetActive(true);
        tw = curent.DOMove(target.position, time);
        tw.SetEase(Ease.OutCirc); //动画过度
        tw.OnComplete(() =>
        {
            curent.gameObject.SetActive(false);
        });
    }

    private void move_Over(TweenCallback callback)
    {

    }





    /// <summary>
    /// 组件过度动画
    /// </summary>
    /// <param name="rect">组件</param>
    /// <param name="target">目标位置</param>
    public static void Rect_AnimMove(RectTransform rect, Vector3 target)
    {
        // DOAnchorPos uses only the x and y of target, as the anchored position.
        tw = rect.DOAnchorPos(target, AnimTimer);
    }

    /// <summary>
    /// 组件过渡动画 带缩放
    /// </summary>
    /// <param name="rect">组件</param>
    /// <param name="target">目标位置</param>
    /// <param name="scale">完成后的缩放</param>
    public static void Rect_AnimMove(RectTransform rect, Vector3 target, Vector3 scale)
    {
        tw = rect.DOAnchorPos(target, AnimTimer);
        tw.OnComplete(() =>
        {
            // The scale is applied in one step after the move ends, not tweened.
            rect.transform.localScale = scale;
        });
    }

    /// <summary>
    /// 组件无线循环动画
    /// </summary>
    /// <param name="rect">组件</param>
    /// <param name="target">目标位置</param>
    /// <param name="timer">时长</param>
    public static void Rect_AnimMove_Circulation(RectTransform rect, Vector3 target, float timer)
    {
        tw = rect.DOAnchorPos(target, timer);
        tw.SetEase(Ease.InOutQuad);
        // A loop count of -1 repeats forever, and Yoyo plays every other loop backward, so the
        // element swings between its start and the target until the tween is killed.
        tw.SetLoops(-1, LoopType.Yoyo);
    }
    /// <summary>
    /// 缩放循环
    /// </summary>
    /// <param name="rect">组件</param>
    /// <param name="target">目标缩放</param>
    /// <param name="timer">时长</param>
    public static void Rect_AnimScale_Circulation(RectTransform rect, Vector3 target, float timer)
    {
        tw = rect.DOScale(target, timer);
        tw.SetEase(Ease.InOutQuad);
        // Same endless back-and-forth as the move loop, applied to scale.
        tw.SetLoops(-1, LoopType.Yoyo);
    }

    /// <summary>
    /// Rect组件自转
    /// </summary>
    /// <param name="rect">组件</param>
    public static void Rect_AnimRotation(RectTransform rect)
    {
        // FastBeyond360 lets the -360 end value make a full turn over 3 seconds instead of no turn
        // at all. Incremental loops add another full turn each time, without end.
        tw = rect.DOLocalRotate(new Vector3(0, 0, -360), 3, RotateMode.FastBeyond360);
        tw.SetLoops(-1, LoopType.Incremental);
    }
    /// <summary>
    /// 以Y轴为中心旋转
    /// </summary>
    /// <param name="rect">组件</param>
    public static void Rect_AnimRotate(RectTransform rect)
    {
        tw = rect.DOLocalRotate(new Vector3(0, -360, 0), 1, RotateMode.FastBeyond360);
        // One full turn about Y per second for 3 incremental loops, so the element spins three
        // times and stops after about 3 seconds.
        tw.SetLoops(3, LoopType.Incremental);
    }
    #endregion


    #region 正则验证
    /// <summary>
    /// 正则验证是否为数字
    /// </summary>
    /// <param name="s">字符串</param>
    public static bool IsNumber(string s)
    {
        // The guard matters because the pattern's * also matches an empty string. Only the digits
        // 0 to 9 pass, so "-5", "1.5" and "12a" return false.
        if (string.IsNullOrEmpty(s))
            return false;

        Regex reg = new Regex(@"^[0-9]*$");
        return reg.IsMatch(s);

    }

    #endregion

    #region 复制到粘贴板
    /// <summary>
    /// The Java helper and the current activity are fetched on every call and released at the end
    /// of the method by the using declarations. With no current activity, nothing is copied.
    /// </summary>
    public static void CopyToClipboard(string input)
    {
        using AndroidJavaObject _clipboardTools = new AndroidJavaObject("com.air.land.ClipboardTools");
        using AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject context = jc.GetStatic<AndroidJavaObject>("currentActivity");

        if (context == null)
        {
            return;
        }
        _clipboardTools.Call("copyTextToClipboard", context, input);
    }

    /// <summary>
    /// 复制文本到剪切板（IOS）
    /// </summary>
    /// <param name="text">文本</param>
    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "copyTestToPasteBoard")]
    private static extern void copyTestToPasteBoard(string text);

    // url：图片地址
    [System.Runtime.InteropServices.DllImport("__Internal", EntryPoint = "saveCodeFormImagURl")]
    private static extern void saveCodeFormImagURl(string url);

    /// <summary>
    /// 保存二维码到相册（IOS）
    /// </summary>
    /// <param name="url">图片地址</param>
    public static void saveimg_IOS(string url)
    {
        // Passes the image address straight to the native iOS entry point.
        saveCodeFormImagURl(url);
    }
    /// <summary>
    /// 保存二维码到相册（Android）
    /// </summary>
    /// <param name="t">二维码图片</param>
    public static void save_img_android(Texture2D t)
    {
        byte[] btes = t.EncodeToPNG();
        // The file name joins day, hour, minute and second without padding. For example, the 5th
        // at 14:03:09 gives image51439.png.
        DateTime dateTime = new System.DateTime();
        dateTime = DateTime.Now;
        string fileName = string.Format("image{0}{1}{2}{3}.png", dateTime.Day, dateTime.Hour, dateTime.Minute, dateTime.Second);

        string path;
        // The PNG is written under the device's DCIM folder, handed by path to the Java gallery
        // saver, and deleted once that call returns.
        string dirPath = "/sdcard/DCIM/twocode";
        if (!System.IO.Directory.Exists(dirPath))
            System.IO.Directory.CreateDirectory(dirPath);
        path = dirPath + "/" + fileName;
        System.IO.File.WriteAllBytes(path, btes);
        save_img_android(path);
        System.IO.File.Delete(path);
    }
    /// <summary>
    /// This private overload of the same name takes a file path. It fetches the Java helper and
    /// activity as CopyToClipboard does and skips the call when there is no activity.
    /// </summary>
    private static void save_img_android(string srcpath)
    {
        using AndroidJavaObject _clipboardTools = new AndroidJavaObject("com.air.land.ClipboardTools");
        using AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject context = jc.GetStatic<AndroidJavaObject>("currentActivity");
        if (context == null) { return; }
        _clipboardTools.Call("SaveImageToGallery", context, srcpath);
    }

    #endregion

    /// <summary>
    /// 将Texture转换为Texture2D
    /// </summary>
    /// <param name="texture">源贴图</param>
    public static Texture2D TextureToTexture2D(Texture texture)
    {
        // ReadPixels reads from the active RenderTexture, so the source is first blitted into a
        // temporary one of the same size, which is then made active.
        Texture2D texture2D = new Texture2D(texture.width, texture.height, TextureFormat.RGBA32, false);
        RenderTexture currentRT = RenderTexture.active;
        RenderTexture renderTexture = RenderTexture.GetTemporary(texture.width, texture.height, 32);
        Graphics.Blit(texture, renderTexture);

        RenderTexture.active = renderTexture;
        texture2D.ReadPixels(new Rect(0, 0, renderTexture.width, renderTexture.height), 0, 0);
        texture2D.Apply();

        // The previously active target is restored and the temporary texture released. The
        // returned Texture2D is new and belongs to the caller.
        RenderTexture.active = currentRT;
        RenderTexture.ReleaseTemporary(renderTexture);
        return texture2D;
    }






}
