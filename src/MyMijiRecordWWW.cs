/*
 * Requests the user's records once, when Awake runs, by posting the saved LocalToken to
 * UrlPath.MyMijiRecord. On a success code each data element becomes a MijiInfo, and the list is
 * dispatched as UIEvent.Backpack for MyMijiRecordPanel. A network error is logged and a
 * non-success code is ignored; neither case dispatches anything.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;
using LitJson;
using System.Collections.Generic;


public class MyMijiRecordWWW : WWWBase
{

    private void Awake()
    {
        // Awake runs once per object, so showing the panel again doesn't fetch again. MWESWWW, by
        // contrast, requests on each OnEnable.
        StartCoroutine(MyMijiRecordLoad());
    }
    IEnumerator MyMijiRecordLoad()
    {
        WWWForm wwwFrom = new WWWForm();//初始化表单类
        wwwFrom.AddField("token", PlayerPrefs.GetString("LocalToken"));
        WWW www = new WWW(UrlPath.MyMijiRecord, wwwFrom);//创建WWW对象
        yield return www;//等待提交结果
        if (www.error != null)//无错误为空
        {
            Debug.LogError(www.error);
        }
        else
        {
            JsonReader read = new JsonReader(www.text);//把www.text解析成JsonData
            JsonData jsonRoot = JsonMapper.ToObject(read);
            List<MijiInfo> list = new List<MijiInfo>();
            if (jsonRoot["code"].ToString().Equals(Const.success))
            {
                for (int i = 0; i < jsonRoot["data"].Count; i++)
                {
                    MijiInfo info = new MijiInfo();
                    info.id= jsonRoot["data"][i]["id"].ToString();
                    info.name= jsonRoot["data"][i]["name"].ToString();
                    info.price= jsonRoot["data"][i]["price"].ToString();
                    info.total= jsonRoot["data"][i]["total"].ToString();
                    // Server keys differ from the field names: cover_path goes to imgpath, book_id
                    // to bookid and create_time to careatetime.
                    info.imgpath= jsonRoot["data"][i]["cover_path"].ToString();
                    info.bookid= jsonRoot["data"][i]["book_id"].ToString();
                    info.careatetime = jsonRoot["data"][i]["create_time"].ToString();
                    info.type= jsonRoot["data"][i]["type"].ToString();
                    list.Add(info);
                }
                Dispatch(AreaCode.UI,UIEvent.Backpack, list);
            }
        }
    }

}
