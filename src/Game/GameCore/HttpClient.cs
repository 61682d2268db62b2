/*
 * Sends a form POST on a background task and checks it from a coroutine once per frame, so the
 * callback runs where coroutines run and never inside the task. post turns the Hashtable into form
 * fields and starts both parts. waitResponse passes back either the network error message or the
 * status with the body.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace Game.GameCore
{
    /// <summary>
    /// http 请求
    /// </summary>
    public class HttpClient
    {
        /// <summary>
        /// One client per instance, reused for every post.
        /// </summary>
        private readonly System.Net.Http.HttpClient client = new System.Net.Http.HttpClient();

        /// <summary>
        /// 以表单 POST 数据, 在之后的帧里于主线程回调 (是否成功, 返回内容或错误信息)
        /// </summary>
        public void post(string url, Hashtable datas, Action<bool, string> cb)
        {
            var form = new Dictionary<string, string>();
            foreach (DictionaryEntry entry in datas)
            {
                // A null value becomes an empty string; other values use their ToString text.
                form[entry.Key.ToString()] = entry.Value + "";
            }
            var request = Task.Run(() => client.PostAsync(url, new FormUrlEncodedContent(form)));
            IEnumeratorTool.StartCoroutine(waitResponse(request, cb));
        }

        private IEnumerator waitResponse(Task<HttpResponseMessage> request, Action<bool, string> cb)
        {
            // Do-while waits at least one frame even when the task has already finished, so cb
            // never runs inside post.
            do
            {
                yield return null;
            } while (!request.IsCompleted);

            if (request.IsFaulted)
            {
                cb(false, request.Exception.GetBaseException().Message);
            }
            else
            {
                // A non-success status still passes the body text, with false.
                cb(request.Result.IsSuccessStatusCode, request.Result.Content.ReadAsStringAsync().Result);
            }
        }
    }
}
