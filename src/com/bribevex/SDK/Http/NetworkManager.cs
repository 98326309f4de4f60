/*
 * Sends POST requests with UnityWebRequest and routes each reply one of two ways: into a shared
 * queue that game code drains with HasBufferedMessage and GetBufferedMessage, or, when a handler
 * is given, to that handler through UnityMainThreadDispatcher. Failures reach neither path and
 * only trigger errorHandlerAction through the dispatcher. Every send calls Init first so the
 * dispatcher exists before any completion needs it.
 */
using System;
using System.Collections.Concurrent;
using UnityEngine;
using UnityEngine.Networking;

namespace com.bribevex.SDK.Http
{
    /// <summary>
    /// HTTP消息网络层：把消息体用 POST 发往服务器（请求在后台进行，不阻塞游戏），
    /// 服务器的回复按请求的类型缓存起来，由游戏自己的循环每帧取出处理（或交给发送时指定的回调）；
    /// 请求失败（连不上服务器、超时、服务器出错）时经主线程派发器调用 errorHandlerAction
    /// </summary>
    public static class NetworkManager
    {
        /// <summary>
        /// 消息体的格式
        /// </summary>
        private const string ContentType = "application/json; charset=utf-8";

        /// <summary>
        /// 已收到、还没被取走的回复
        /// </summary>
        private static readonly ConcurrentQueue<Message> s_bufferedMessages = new ConcurrentQueue<Message>();

        /// <summary>
        /// 请求失败时的回调（在主线程调用）
        /// </summary>
        public static Action errorHandlerAction;

        /// <summary>
        /// 初始化：在主线程创建主线程派发器，可重复调用
        /// </summary>
        public static void Init()
        {
            // Reading Instance creates the dispatcher on first access, so later Init calls only
            // repeat a lookup. It must first run on the main thread because it may create a
            // GameObject.
            if (null == SingletonMonoBehaviour<UnityMainThreadDispatcher>.Instance)
            {
                Debug.LogError("NetworkManager: 主线程派发器创建失败");
            }
        }

        /// <summary>
        /// 发送一条消息：把 body 用 POST 发到 url，回复以 type 为类型缓存
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="type">消息类型，回复的 Message.Type</param>
        /// <param name="body">消息体</param>
        /// <param name="timeout">超时（毫秒）</param>
        public static void SendMessage(string url, string type, byte[] body, int timeout)
        {
            SendMessage(url, type, body, timeout, null);
        }

        /// <summary>
        /// 发送一条消息：把 body 用 POST 发到 url；replyHandler 为空时回复以 type 为类型缓存，
        /// 不为空时回复不进缓存，在主线程交给 replyHandler
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="type">消息类型，回复的 Message.Type</param>
        /// <param name="body">消息体</param>
        /// <param name="timeout">超时（毫秒）</param>
        /// <param name="replyHandler">处理回复的回调</param>
        public static void SendMessage(string url, string type, byte[] body, int timeout, Action<Message> replyHandler)
        {
            Init();
            // The body is sent as raw bytes with the JSON content type, and the reply is collected
            // in memory by DownloadHandlerBuffer.
            UnityWebRequest request = new UnityWebRequest(url, "POST", new DownloadHandlerBuffer(), new UploadHandlerRaw(body) { contentType = ContentType });
            // UnityWebRequest.timeout is in whole seconds, so milliseconds are rounded up with a
            // floor of one: 5000 gives 5, 1500 gives 2, 200 gives 1. Zero or a negative value
            // gives 0, which means no timeout.
            request.timeout = timeout > 0 ? Mathf.Max(1, Mathf.CeilToInt(timeout / 1000f)) : 0;
            UnityWebRequestAsyncOperation operation = request.SendWebRequest();
            // The lambda captures request, type and replyHandler so the shared completion method
            // knows which type to stamp and where to send the reply.
            operation.completed += _ => OnRequestCompleted(request, type, replyHandler);
        }

        /// <summary>
        /// 请求结束：成功时缓存回复（或交给 replyHandler），失败时通知 errorHandlerAction
        /// </summary>
        private static void OnRequestCompleted(UnityWebRequest request, string type, Action<Message> replyHandler)
        {
            try
            {
                // A network or HTTP error status ends here without creating a Message.
                if (request.isNetworkError || request.isHttpError)
                {
                    Debug.LogWarning("NetworkManager: " + type + " 请求失败 " + request.url + " " + request.error);
                    SingletonMonoBehaviour<UnityMainThreadDispatcher>.Instance.Enqueue(() =>
                    {
                        if (errorHandlerAction != null)
                        {
                            errorHandlerAction();
                        }
                    });
                    return;
                }

                // A null body from the download handler becomes an empty array inside Message.
                Message message = new Message(type, request.downloadHandler.data);
                if (replyHandler != null)
                {
                    SingletonMonoBehaviour<UnityMainThreadDispatcher>.Instance.Enqueue(() => replyHandler(message));
                    return;
                }

                // One queue holds replies of every type, so callers tell them apart by
                // Message.Type.
                s_bufferedMessages.Enqueue(message);
            }
            finally
            {
                // Runs on every path, the early returns included, so each request is disposed once
                // it has been read.
                request.Dispose();
            }
        }

        /// <summary>
        /// 是否有还没取走的回复
        /// </summary>
        public static bool HasBufferedMessage()
        {
            return !s_bufferedMessages.IsEmpty;
        }

        /// <summary>
        /// 取出最早收到的一条回复，没有时返回 null
        /// </summary>
        public static Message GetBufferedMessage()
        {
            Message message;
            // Hands out replies in arrival order, one per call; null means the queue was empty at
            // that moment.
            return s_bufferedMessages.TryDequeue(out message) ? message : null;
        }

        /// <summary>
        /// 设备唯一标识
        /// </summary>
        public static string GetUDID()
        {
            return SystemInfo.deviceUniqueIdentifier;
        }
    }
}
