/*
 * Calls into Android's Java layer through Unity's JNI bridge. A lazily created shared instance
 * caches class handles for UnityPlayer, Intent and Uri, and its methods look up the current
 * activity on each call to start an install intent, run a checkPermission call or start a share.
 * Use GetInstance rather than the constructor, because only GetInstance runs initProxy. On a bare
 * instance the handles are null and installAPP throws.
 */
using System;
using UnityEngine;

    public class APKInstall
    {

        /// <summary>
        /// Stays null until the first GetInstance call, which also fills the three class handles
        /// below.
        /// </summary>
        private static APKInstall instance = null;
        //unity的主类  
        AndroidJavaClass UnityPlayer;
        //Intent类  
        AndroidJavaClass Intent;
        //Uri类  
        AndroidJavaClass Uri;
        //Activity对象  
        AndroidJavaObject currentActivity;

        public APKInstall() { }

        public static APKInstall GetInstance()
        {
            if(instance == null)
            {
                // Creates the object through the public parameterless constructor, which is the
                // same as new APKInstall().
                instance = Activator.CreateInstance<APKInstall>();
                // Must run right after creation; until initProxy runs, UnityPlayer, Intent and Uri
                // are null.
                instance.initProxy();
            }
            return instance;
        }


        void initProxy()
        {
            //初始化对象  
            UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            Intent = new AndroidJavaClass("android.content.Intent");
            Uri = new AndroidJavaClass("android.net.Uri");
        }


        /// <summary>
        /// 安装apk
        /// </summary>
        public void installAPP(string path)
        {
            // Read again on every install, so the intent goes to whichever activity Unity reports
            // now, and the field is overwritten each time.
            currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            // Builds new Intent(Intent.ACTION_VIEW) by passing the static constant to the
            // constructor.
            AndroidJavaObject intent = new AndroidJavaObject("android.content.Intent", Intent.GetStatic<AndroidJavaObject>("ACTION_VIEW"));//设置动作是打开  
            // setDataAndType gets both the file Uri built from new File(path) and the APK MIME
            // type. The path goes in unchanged, with no check that the file exists.
            intent.Call<AndroidJavaObject>("setDataAndType", Uri.CallStatic<AndroidJavaObject>
                ("fromFile", new AndroidJavaObject("java.io.File", new AndroidJavaObject("java.lang.String", path))), new AndroidJavaObject("java.lang.String",
                "application/vnd.android.package-archive"));
            currentActivity.Call("startActivity", intent);
        }

        public void GetAuthority()
        {
            // Uses local handles inside using blocks, so it doesn't depend on the cached fields;
            // disposing releases the JNI references.
            using (var UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                var currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                currentActivity.Call("checkPermission");
            }
        }

        /// <summary>
        /// 分享
        /// type 1、微信好友  2、微信朋友圈
        /// </summary>
        public void Fenxiang(string title,string content,string url,int type)
        {
            using (var UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
                // The Java side receives title, url, content, the literal 1 and then type, in that
                // order, so url comes before content.
                currentActivity.CallStatic("excuteShare", title, url, content, 1, type);
            }
        }
    }
