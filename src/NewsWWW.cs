/*
 * Requests one page of news from the server and dispatches it to NewsPanel as NewsPre items. Page
 * 1 is requested whenever the object is enabled. Later pages come through GetNewsList, whose
 * message is the page number sent by the panel's load-more button.
 */
using LitJson;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class NewsWWW : WWWBase
{

    private void Awake()
    {
        Bind(WWWEvent.GetNewsList);
    }

    private void OnEnable()
    {
        StartCoroutine(GetNews("1"));
    }

    public override void Execute(int eventCode, object message)
    {
        switch (eventCode)
        {
            case WWWEvent.GetNewsList:
                StartCoroutine(GetNews(message.ToString()));
                break;
        }
    }
    IEnumerator GetNews(string page)
    {
        WWWForm wwwform = new WWWForm();
        // Unlike the other requests here, no token is posted. The page text must be a valid
        // integer, otherwise int.Parse throws and the coroutine stops.
        wwwform.AddField("page", int.Parse(page));

        WWW www = new WWW("https://t.appserver.example/api.php/base/get_news.html", wwwform);
        yield return www;

        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            JsonReader reader = new JsonReader(www.text);
            JsonData data = JsonMapper.ToObject(reader);

            // Only a status of 1 dispatches a page; any other reply, like a network error, leaves
            // the panel without new rows.
            if (data["status"].ToString().Equals("1"))
            {
                List<NewsPre> list = new List<NewsPre>();

                for (int i = 0; i < data["result"].Count; i++)
                {
                    NewsPre item = new NewsPre();
                    item.Id = data["result"][i]["id"].ToString();
                    item.CreateTime = data["result"][i]["createtime"].ToString();
                    item.CoverPath = data["result"][i]["cover_path"].ToString();
                    item.Title = data["result"][i]["title"].ToString();

                    list.Add(item);
                }
                Dispatch(AreaCode.UI, UIEvent.GetNewsList, list);
            }
        }
    }
}
