/*
 * Queues requests and sends them one at a time. Post and PostLit wrap a request in a packet and
 * push it. The HttpRunner, created on the first push, calls OnUpdate every frame, and OnUpdate
 * starts the Send coroutine only while the status is idle. Send keeps the status busy until the
 * answer is decrypted and passed to OnRecv and the packet's callback, so each request waits behind
 * the one before it. After a failure the queue stays stopped until the player resends or cancels,
 * or it resumes at once if the packet asks for no prompt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// 网络通讯: 请求排队(CircleBuffer), 逐个以HTTP POST发出(WWW), DES加密
/// 发送: Encrypt({"sn":包编号,"op":操作码,"data":请求包}) 	应答: Encrypt(应答包) 即 op + 1 的 SC 包
/// 超时或连接错误时弹出CueWindow, 玩家可以重新发送(CSAskRequestAgain)
/// </summary>
public class UnityHttpHelper : Singleton<UnityHttpHelper>
{
    /// <summary>
    /// 驱动发送协程的组件(挂在常驻的GameObject上)
    /// </summary>
    public class HttpRunner : MonoBehaviour
    {
        void Update()
        {
            UnityHttpHelper.InStance().OnUpdate();
        }
    }

    private string m_strServer = string.Empty;
    private string m_strKeys = string.Empty;
    /// <summary>
    /// Only ENS_IDLE lets OnUpdate take the next packet; Send and OnFailed move the status between
    /// busy, error and idle.
    /// </summary>
    private ENetStatus m_Status = ENetStatus.ENS_IDLE;
    private CircleBuffer<NetPacket> m_SendQueue = new CircleBuffer<NetPacket>();
    private HashSet<int> m_MaskPackets = new HashSet<int>();     // 打开了等待遮罩的请求
    private HttpRunner m_Runner = null;

    public NetRecvHandler OnRecv = null;
    public NetSendHandler OnSend = null;
    public NetErrorHandler OnError = null;

    public UnityHttpHelper()
    {
        m_SendQueue.Init(128);
    }

    public void Initialize(string server, string keys)
    {
        m_strServer = server;
        m_strKeys = keys;
        m_Status = ENetStatus.ENS_IDLE;
    }

    /// <summary>
    /// 发送请求, 等待期间显示遮罩
    /// </summary>
    public void Post(GameAssumpsit packet, int timeout, Action<JObject> cb)
    {
        NetPacket p = CreatePacket(packet, timeout, cb, true);
        m_MaskPackets.Add(p.id);
        SmallLoading.GetInit().Open(0, false);
        Push(p);
    }

    /// <summary>
    /// 发送请求, 不显示遮罩; reFlag: 失败时是否提示重新发送
    /// </summary>
    public void PostLit(GameAssumpsit packet, int timeout, Action<JObject> cb, bool reFlag = true)
    {
        Push(CreatePacket(packet, timeout, cb, reFlag));
    }

    private NetPacket CreatePacket(GameAssumpsit packet, int timeout, Action<JObject> cb, bool reFlag)
    {
        NetPacket p = NetPacketFactory.InStance().CreatePacket();
        p.op = packet.op;
        p.request = JObject.FromObject(packet);
        p.resp_handler = cb;
        p.timeout = timeout;
        p.reFlag = reFlag;
        return p;
    }

    private void Push(NetPacket p)
    {
        // The runner is created on first use and kept across scene loads, so the queue keeps
        // draining after a scene change.
        if (m_Runner == null)
        {
            GameObject go = new GameObject("UnityHttpHelper");
            GameObject.DontDestroyOnLoad(go);
            m_Runner = go.AddComponent<HttpRunner>();
            m_Status = ENetStatus.ENS_IDLE;
        }
        m_SendQueue.In(p);
    }

    /// <summary>
    /// 空闲时取出下一个请求发送
    /// </summary>
    private void OnUpdate()
    {
        NetPacket p = null;
        if (m_Status == ENetStatus.ENS_IDLE && m_SendQueue.Out(ref p))
        {
            m_Runner.StartCoroutine(Send(p));
        }
    }

    private IEnumerator Send(NetPacket p)
    {
        m_Status = ENetStatus.ENS_BUSY;
        JObject wire = new JObject();
        wire["sn"] = p.id;
        // A reCount above zero means a resend, counted by the prompt's first button; the original
        // request travels as a string in paras.
        if (p.reCount > 0)
        {
            // 重新发送: 服务器已处理过该包时直接返回上次的应答
            CSAskRequestAgain again = new CSAskRequestAgain();
            again.paras = p.request.ToString(Formatting.None);
            wire["op"] = again.op;
            wire["data"] = JObject.FromObject(again);
        }
        else
        {
            wire["op"] = p.op;
            wire["data"] = p.request;
        }
        p.tmsend = DateTime.Now;
        p.error = string.Empty;
        if (OnSend != null)
        {
            OnSend(p);
        }
        byte[] body = Encoding.UTF8.GetBytes(Encrypt.EncryptDES(wire.ToString(Formatting.None), m_strKeys));
        WWW www = new WWW(m_strServer, body);
        while (!www.isDone)
        {
            // A timeout of zero or less waits for the WWW without limit; with a timeout of 10000,
            // waiting stops 10 seconds after tmsend.
            if (p.timeout > 0 && (DateTime.Now - p.tmsend).TotalMilliseconds > p.timeout)
            {
                p.error = "timeout";
                break;
            }
            yield return null;
        }
        if (p.error == string.Empty && !string.IsNullOrEmpty(www.error))
        {
            p.error = www.error;
        }
        if (p.error != string.Empty)
        {
            OnFailed(p);
            yield break;
        }
        p.tmrecv = DateTime.Now;
        // A body that fails to decrypt or parse is treated as a failure, the same as a network
        // error.
        try
        {
            p.response = JObject.Parse(Encrypt.DecryptDES(www.text, m_strKeys));
        }
        catch (Exception e)
        {
            p.error = "response: " + e.Message;
        }
        if (p.error != string.Empty)
        {
            OnFailed(p);
            yield break;
        }
        // Idle is restored before the callbacks run, so any request they post is picked up by a
        // later OnUpdate.
        m_Status = ENetStatus.ENS_IDLE;
        CloseMask(p);
        if (OnRecv != null)
        {
            OnRecv(p);
        }
        if (p.resp_handler != null)
        {
            p.resp_handler(p.response);
        }
    }

    /// <summary>
    /// 请求失败: 暂停队列, 让玩家选择重新发送或放弃
    /// </summary>
    private void OnFailed(NetPacket p)
    {
        Debug.Log("[NET ERROR] op:" + p.op + " " + p.error);
        m_Status = ENetStatus.ENS_ERROR;
        if (OnError != null)
        {
            OnError(p);
        }
        // Without reFlag the failed packet is dropped: the queue resumes and the packet's callback
        // is never called.
        if (!p.reFlag)
        {
            m_Status = ENetStatus.ENS_IDLE;
            CloseMask(p);
            return;
        }
        CueWindow.GetInit().Open("网络连接失败，是否重新发送？", E_CueType.TwoButton,
            () => {
                // The resend keeps the packet's id as sn, so the server can match it with the
                // earlier request.
                p.reCount += 1;
                // Only masked packets reopen the loading mask for the retry.
                if (m_MaskPackets.Contains(p.id))
                {
                    SmallLoading.GetInit().Open(0, false);
                }
                m_Runner.StartCoroutine(Send(p));
            },
            () => {
                m_Status = ENetStatus.ENS_IDLE;
                CloseMask(p);
            },
            "重新发送", "取消", p);
    }

    private void CloseMask(NetPacket p)
    {
        // Remove returns false for unmasked packets, so a PostLit request never closes a mask that
        // other requests are still showing.
        if (m_MaskPackets.Remove(p.id) && m_MaskPackets.Count == 0)
        {
            SmallLoading.GetInit().Close(E_CloseType.Small);
        }
    }
}
