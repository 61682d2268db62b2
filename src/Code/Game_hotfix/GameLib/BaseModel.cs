using System;
using System.Collections;
using BDFramework.UI;
using Game.GameCore;
using LitJson;
using UnityEngine;

namespace Code.Game_hotfix.GameLib
{
    public class BaseModel<T> where T : class, IBaseModel, new()
    {
        private static readonly object syslock = new object();
        private static T _instance;
        public static T getInstance()
        {
            if (_instance == null)
            {
                lock (syslock)
                {
                    if (_instance == null)
                    {
                        _instance = new T();
                        _instance.init();
                        _instance.initDataListener();
                        _instance.initDataVo();
                    }
                }
            }

            return _instance;
        }

        public virtual void init()
        {

        }

        /// <summary>
        /// 初始化数据vo
        /// </summary>
        public virtual void initDataVo()
        {

        }

        /// <summary>
        /// 初始化数据监听
        /// </summary>
        public virtual void initDataListener()
        {

        }
        /// <summary>
        /// 数据added
        /// </summary>
        /// <param name="listenKey">Listen key. 监听的服务器标记</param>
        public void setDataListen(string listenKey, bool isBothOnBeforeListen = false, bool isBothOnAfterListen = false)
        {
            ModelEventManager.AddEventListener(listenKey, updateCommandData);



            if (isBothOnBeforeListen)
            {
                ModelEventManager.AddEventListenerOnBefore(listenKey, updateCommandDataOnBefore);
            }

            if (isBothOnAfterListen)
            {
                ModelEventManager.AddEventListenerOnAfter(listenKey, updateCommandDataOnAfter);
            }

        }

        protected virtual void updateCommandDataOnAfter()
        {

        }

        protected virtual void updateCommandDataOnBefore()
        {

        }

        public virtual void updateCommandData(LitJson.JsonData obj)
        {
        }

        protected void updateData(string common_key, LitJson.JsonData data)
        {

        }


        /// <summary>
        /// 请求封装
        /// </summary>
        /// <param name="key"></param>
        /// <param name="datas"></param>
        /// <param name="cb"></param>
        /// <param name="beforeAction"></param>
        /// <param name="isShowModalRun"></param>
        protected void request(string key, Hashtable datas, Action cb, Action beforeAction = null, bool isShowModalRun = true)
        {


            this._request(key, datas, () =>
            {
                cb();
            }, beforeAction, isShowModalRun);
        }

        protected Hashtable addExtServerData(Hashtable datas)
        {
            if (ModelHelper.getInstance()._extHash != null)
            {
                foreach (DictionaryEntry entry in ModelHelper.getInstance()._extHash)
                {
                    datas.Add(entry.Key, entry.Value);
                }
            }

            return datas;
        }

        /// <summary>
        /// 请求
        /// </summary>
        /// <param name="key"></param>
        /// <param name="datas"></param>
        /// <param name="cb"></param>
        /// <param name="beforeAction"></param>
        /// <param name="isShowModalRun"></param>
        /// <param name="isResendData"></param>
        private void _request(string key, Hashtable datas, Action cb, Action beforeAction = null, bool isShowModalRun = true, bool isResendData = false)
        {
            if (ModelHelper.getInstance()._sendBeforeAction != null)
            {
                ModelHelper.getInstance()._sendBeforeAction();
            }

            String url = ModelHelper.getInstance().baseUrl;
            string[] keys = key.Split('/');

            if (!isResendData)
            {
                if (keys.Length == 3)
                {
                    datas.Add("module", keys[1]);
                    datas.Add("action", keys[2]);
                }
                else if (keys.Length == 2)
                {
                    datas.Add("module", keys[0]);
                    datas.Add("action", keys[1]);
                }

                //添加默认参数信息
                datas = addExtServerData(datas);
            }
            //加密


            String secretKey = ModelHelper.getInstance().getSecretKey() + "YOUR_SECRET_SUFFIX";
            String server_time = CommonsFunc.uuid();
            String server_imei = CommonsFunc.MD5P(
                                     CommonsFunc.MD5P(secretKey + server_time).Substring(0, 10) + server_time
                                 );

            datas.Add("server_time", server_time);
            datas.Add("server_imei", server_imei);
            datas.Add("version", GameConfig.version);


            if (ModelHelper.getInstance()._sendAfterAction != null)
            {
                ModelHelper.getInstance()._sendAfterAction(key);
            }

            url += "api";

            MainBaseClass<HttpClient>.getInstance().post(url, datas, (bool issucc, String result) =>
            {
                BaseClass<ModuleManager>.getInstance().closeModule(WinEnum.Game_Public_HttpModal_view);
                if (issucc)
                {
                    if (beforeAction != null)
                    {
                        beforeAction();
                    }

                    if (GameConfig.isDebug)
                    {
                        Debug.Log("http url=>" + url);
                        Debug.Log("http result=>" + result);
                    }

                    JsonData rowData = JsonMapper.ToObject(result);
                    for (int i = 0; i < rowData.Count; i++)
                    {
                        JsonData data = rowData[i];
                        string action_key = data["action_key"].ToString();
                        JsonData action_data = data["action_data"];

                        if (action_key == "error_msg")
                        {
                            bool isInErrorCheckHandle = ModelHelper.getInstance().CheckErrorBreak(action_key, data);

                            if (isInErrorCheckHandle)
                            {
                                return;
                            }
                        }
                        else if (action_key == "command_key" )
                        {
                            #if UNITY_EDITOR
                            Debug.LogError(JsonMapper.ToJson(data,false));
                            Debug.LogError("errorcode="+action_data);
                            #endif
                        }

                        try
                        {
                            ModelEventManager.DispatchEvent(action_key, action_data);
                        }
                        catch (Exception e)
                        {
                            #if UNITY_EDITOR
                            Debug.LogError(e.Message);
                            Debug.Log(action_key + "=============error:" + JsonMapper.ToJson(action_data, false));
                            #endif
                        }

                    }

                    cb();
                }
                else
                {
                    if (GameConfig.isDebug)
                    {
                        Debug.Log("http url=>" + url);
                        Debug.Log("http result=>" + result);
                    }

                    ModelHelper.getInstance().NetErrorCallbackI();
                    Debug.LogError("请求失败。。。。。返回");
                }
            });
        }
    }
}
