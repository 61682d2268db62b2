/*
 * Posts the client version to the server's version path and, on success, fills data from the
 * returned JSON. On failure it only logs, which leaves data as it was. The answer arrives in a
 * later frame, so data stays empty until then.
 */
using System.Collections;
using Code.Game_hotfix.GameLib;
using Game.GameCore;
using LitJson;
using UnityEngine;

namespace Game.Model
{
    /// <summary>
    /// 版本信息: 用户协议和隐私政策
    /// </summary>
    public class VersionModel
    {
        public VersionVo data = new VersionVo();

        /// <summary>
        /// 向服务器获取版本信息
        /// </summary>
        public void loadVersion()
        {
            Hashtable keys = new Hashtable();
            keys.Add("version", GameConfig.version);
            // server_url is concatenated as-is, so it must end with a slash: .../api/ gives
            // .../api/version.
            MainBaseClass<HttpClient>.getInstance().post(GameConfig.server_url + "version", keys, (issucc, result) =>
            {
                if (issucc)
                {
                    data.initData(JsonMapper.ToObject(result));
                }
                else
                {
                    Debug.LogError("版本信息获取失败 " + result);
                }
            });
        }
    }

    public class VersionVo : BaseVo
    {
        public string customer_protocol_name { get; set; }
        public string customer_protocol { get; set; }
        public string customer_secret_protocol_name { get; set; }
        public string customer_secret_protocol { get; set; }
    }
}
