using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UI基类
/// </summary>
public class UIBase : MonoBase {
    private List<int> list = new List<int>();
    protected float Duration; //变大变小的花费的时间

    /// <summary>
    /// 绑定方法
    /// </summary>
    protected void Bind(params int[] eventCodes) {
        // Codes accumulate, and each Bind call registers the whole list with UIManager again.
        list.AddRange(eventCodes);
        UIManager.Instance.Add(list.ToArray(), this);
    }

    /// <summary>
    /// 解绑方法
    /// </summary>
    protected void UnBind() {
        UIManager.Instance.Remove(list.ToArray(), this);
        list.Clear();
    }

    /// <summary>
    /// 销毁方法
    /// </summary>
    public virtual void OnDestory() {
        if (list != null) {
            UnBind();
        }
    }

    /// <summary>
    /// 派发消息
    /// </summary>
    /// <param name="areaCode">事件区域码</param>
    /// <param name="eventCode">事件码</param>
    /// <param name="message">消息</param>
    public void Dispatch(int areaCode, int eventCode, object message) {
        MsgCenter.Instance.Dispatch(areaCode, eventCode, message);
    }

    /// <summary>
    /// 停用按钮（防止多次点击）
    /// </summary>
    /// <param name="btn"></param>
    /// <returns></returns>
    IEnumerator enableBtn(Button btn) {
        // Disabling the Button component rather than the GameObject keeps the button visible while
        // clicks are ignored for 3 seconds.
        btn.enabled = false;
        yield return new WaitForSeconds(3f);
        btn.enabled = true;
    }

    /// <summary>
    /// 页面进入时执行
    /// </summary>
    public virtual void OnEnter() {

    }
    /// <summary>
    /// 页面暂停是执行
    /// </summary>
    public virtual void OnPause() {

    }
    /// <summary>
    /// 页面重新回复时执行
    /// </summary>
    public virtual void OnResume() {

    }
    /// <summary>
    /// 页面退出时执行
    /// </summary>
    public virtual void OnExit() {

    }

    /// <summary>
    /// 关闭游戏对象
    /// </summary>
    protected void active() {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// 按钮左缩放及音效
    /// </summary>
    protected void ClickAnim(Button btn)
    {
        GameTool.Button_AnimScale(btn);

        // Area 1, event 0 carries the clip name to play; the overload below lets callers pick
        // another clip.
        Dispatch(AreaCode.AUDIO, AudioEvent.AUDIO_BUTTON, "Button_01");
        
    }

    protected void ClickAnim(Button btn,string clipPath)
    {
        GameTool.Button_AnimScale(btn);

        Dispatch(AreaCode.AUDIO, AudioEvent.AUDIO_BUTTON, clipPath);
    }

    /// <summary>
    /// 按钮等待方法
    /// </summary>
    /// <param name="btn"></param>
    protected void EnableBtn(Button btn)
    {
        // The coroutine runs on this object, so deactivating it within the 3 seconds, for example
        // through active(), stops the coroutine and btn stays disabled.
        StartCoroutine(enableBtn(btn));
    }

}
