using LitJson;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Text;
using UnityEngine;

//客户端连接对象
public class ClientPeer
{
    /// <summary>
    /// Holds one TCP socket to the game server. Received bytes are split on '#' into JSON messages,
    /// and each message is queued in SocketMsgQueue for the caller to drain.
    /// </summary>
    private Socket socket;

    private string ip;
    private int port;

    /// <summary>
    /// Each BeginReceive reads at most 1024 bytes, so a long message can arrive over several
    /// callbacks.
    /// </summary>
    private byte[] receiveBuffer = new byte[1024];

    private List<byte> dataCache = new List<byte>();

    private bool isProcessReceive = false;

    public Queue<SocketMsg> SocketMsgQueue = new Queue<SocketMsg>();

    public ClientPeer(string ip,int port)
    {
        try
        {
            socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            this.ip = ip;
            this.port = port;
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError(e.Message);
        }
    }

    /// <summary>
    /// 返回连接状态
    /// </summary>
    /// <returns></returns>
    public bool Connected()
    {
        //客户端套接字为空，或者socket没有连接
        if (socket == null)
        {
            return false;
        }
        if (!socket.Connected)
        {
            return false;
        }
        return true;
    }

    //断开连接 主动 被动
    public void DisConect()
    {
        //客户端套接字为空
        if (socket == null )
        {
            return;
        }

        try
        {
            //清空消息
            dataCache.Clear();
            SocketMsgQueue.Clear();
            //客户端主动关闭
            socket.Shutdown(SocketShutdown.Both);
            // After this the reference is set to null, so Connected() returns false and DisConect
            // returns early on a second call.
            socket.Disconnect(true);
            socket.Close();
            socket = null;
            Debug.LogError("主动与服务器断开连接！");
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError(e.Message + "*****主动断开连接失败*****");
        }
    }

    /// <summary>
    /// This variant only clears the caches and drops the socket reference, without Shutdown or
    /// Close. Connected() then returns false.
    /// </summary>
    public void disConect()
    {
        if (socket == null)
        {
            return;
        }

        try
        {
            dataCache.Clear();
            SocketMsgQueue.Clear();

            socket = null;
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError(e.Message);
        }
    }

    /// <summary>
    /// 连接服务器
    /// </summary>
    public void Conect()
    {
        try
        {
            socket.Connect(ip, port);
            UnityEngine.Debug.Log("连接服务器成功！");
            // Receiving starts only after Connect succeeds. A failed Connect goes to the catch,
            // and no receive is posted.
            startReveive();
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError(e.Message);
        }
    }

    //手动启动接收
    private void startReveive()
    {
        if (socket == null || socket.Connected == false)
        {
            UnityEngine.Debug.LogError("没有连接成功，无法接收数据...");
            return;
        }
        //参1：从指定的服务器程序中接收数据的数组    参2：从数组的哪个位置开始接收   参3：表示最大可以接受的数据的大小（总长度/接受数据的上限）
        //参4：SocketFlags 一般传None    参5：只要接收到数据，就会执行该方法     参6：缓存
        socket.BeginReceive(receiveBuffer, 0, 1024, SocketFlags.None, receiveCallBack, socket);
    }

    //只要接收到数据，就会执行该方法
    private void receiveCallBack(IAsyncResult ar)
    {
        try
        {
            //ar.AsyncState 参6
            int len = socket.EndReceive(ar);
            // 0 bytes: the server closed the connection, or DisConect shut it down. Shutdown (not
            // Close, which would break DisConect's own calls) lets Connected() report it.
            if (len == 0)
            {
                socket.Shutdown(SocketShutdown.Both);
                return;
            }

            // Copy only the len bytes read. The rest of receiveBuffer still holds bytes from
            // earlier reads.
            byte[] data = new byte[len];

            //将receiveBuffer中接收到的数据拷贝到data中
            //参1：源数组     参2：源数组的偏移量     参3：目标数组   参4：从data的哪个下标开始存放   参5：拷贝的长度
            Buffer.BlockCopy(receiveBuffer, 0, data, 0, len);

            //缓存数据
            dataCache.AddRange(data);

            // This flag stops a second parse from starting while one is already running.
            if (isProcessReceive==false)
            {
                processReceive();
            }
            //启动接收
            startReveive();
        }
        catch (Exception e)
        {
            // The socket is no longer connected (DisConect shut or closed it under this receive, or the
            // link is gone, which the reconnect loop reports): nothing to log.
            if (socket?.Connected != true) return;
            UnityEngine.Debug.LogError(e.Message);
        }
    }

    private void processReceive()
    {
        //解析缓存数据
        isProcessReceive =true;
        byte[] data = dataCache.ToArray();
        dataCache.Clear();
        if (data == null || data.Length == 0)
        {
            //解析完毕
            isProcessReceive = false;
            return;
        }

        // Only the bytes up to the last '#' are whole messages; the rest (a message cut by the
        // 1024-byte read) stays cached until the next read brings its end.
        int end = Array.LastIndexOf(data, (byte)'#') + 1;
        dataCache.AddRange(new ArraySegment<byte>(data, end, data.Length - end));
        if (end == 0)
        {
            isProcessReceive = false;
            return;
        }

        //解析缓存数据
        string dataStr = Encoding.UTF8.GetString(data, 0, end);
        // Every message ends with '#', so an empty piece follows the last one. "a#b#" gives
        // ["a","b",""], so the loop stops at Length-1. "a#" gives ["a",""] and goes to the else
        // branch.
        string[] rq = dataStr.Split('#');
        if (rq.Length>2)
        {
            for (int i = 0; i < rq.Length-1; i++)
            {
               JsonData jsonData = JsonMapper.ToObject(rq[i]);
                
               SocketMsg socketMsg = new SocketMsg();
      
                // Every parsed message gets OpCode 4. SubCode comes from the JSON "code" field,
                // which must parse as an int, or the exception is logged by receiveCallBack's
                // catch.
                socketMsg.OpCode = OpCode.FIGHT;
                socketMsg.SubCode = (int.Parse((jsonData["code"]).ToString()));
                socketMsg.Value = rq[i];
                
               SocketMsgQueue.Enqueue(socketMsg);
            }
        }
        else
        {
            JsonData jsonData = JsonMapper.ToObject(rq[0]);
      
            SocketMsg socketMsg = new SocketMsg();
            socketMsg.OpCode = OpCode.FIGHT;
            socketMsg.SubCode = (int.Parse((jsonData["code"]).ToString()));
            socketMsg.Value = rq[0];
    
            SocketMsgQueue.Enqueue(socketMsg);
        }
        // Recurse to pick up bytes cached in the meantime. Recursion stops once the cache holds no
        // whole message, and that is where isProcessReceive is reset.
        processReceive();
    }
    
    public void Send(string str)
    {
        SendStr(str);
    }

    public void SendStr(string str)
    {
        byte[] data = Encoding.UTF8.GetBytes(str);
        try
        {
            socket.Send(data);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }

}
