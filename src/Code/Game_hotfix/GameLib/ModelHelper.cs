/*
 * Holds the shared network setup that BaseModel requests read: the base URL, extra fields merged
 * into every request, send hooks and error callbacks. initModelBase must run before any request or
 * setExtHash call, because both read _extHash and requests read baseUrl. initModeListen creates
 * every listed model singleton, so each one registers its server listeners before responses
 * arrive. CheckErrorBreak handles error_msg entries by pausing server updates behind an alert.
 */
using System.Collections;
using LitJson;
using BDFramework.UI;
using System;
using Game.GameCore;
using Code.Game_hotfix.Module;
using System.Collections.Generic;
using Code.Game_hotfix.Module.Model.GameSys;
using Code.Game_hotfix.Module.Model.User;
using Code.Game_hotfix.Module.Model.ConfigAd;

namespace Code.Game_hotfix.GameLib
{
    public class ModelHelper
    {
        private string _secret_key = "YOUR_SECRET_KEY";
        private static ModelHelper instance;
        public static ModelHelper getInstance()
        {
            if (instance == null)
            {
                instance = new ModelHelper();
            }
            return instance;
        }

        /// <summary>
        /// 外部扩展数据, 存储玩家的id之类的
        /// </summary>
        public Hashtable _extHash;
        /// <summary>
        /// BaseModel appends "api" directly to this value to form the post URL, so any separator
        /// before it must already be part of baseUrl.
        /// </summary>
        public string baseUrl;
        /// <summary>
        /// request 发送的前置动作, 一般用来锁屏幕
        /// </summary>
        public Action _sendBeforeAction;
        /// <summary>
        /// request 发送的后置动作
        /// </summary>
        public Action<string> _sendAfterAction;
        /// <summary>
        /// 校验函数
        /// </summary>
        Action<string, LitJson.JsonData> _CheckErrorBreakFunc;
        Action CallNetErrorCallbackIFunc;

        public Dictionary<string, bool> modalWhiteList = new Dictionary<string, bool>();

        public void initModeListen()
        {

            // Each getInstance call runs the model's init, initDataListener and initDataVo once,
            // so this is where the models subscribe to server keys; later calls return the same
            // instances.
            BaseModel<UserModel>.getInstance();
            BaseModel<GameSysModel>.getInstance();
            BaseModel<UserSessionModel>.getInstance();
            BaseModel<UserBuildingsModel>.getInstance();
            BaseModel<Module.Model.Enemy.UserEnemyResultModel>.getInstance();
            BaseModel<Module.Model.Rank.RankModel>.getInstance();
            BaseModel<Module.Model.User.UserActionCountModel>.getInstance();
            BaseModel<Module.Model.ConfigAd.ConfigModelConfigAdSplashModel>.getInstance();
            BaseModel<Module.Model.ConfigAd.ConfigAdHalfNewNativeModel>.getInstance();
            BaseModel<Module.Model.ConfigAd.ConfigAdBottomModel>.getInstance();
            BaseModel<Module.Model.ConfigAd.ConfigModelConfigAdNormalVideoModel>.getInstance();
            BaseModel<Module.Model.ConfigAd.ConfigModelConfigAdRewardVideoModel>.getInstance();

            BaseModel<Module.Model.ConfigMapModel>.getInstance();
            BaseModel<Module.Model.ConfigActivityRankModel>.getInstance();
            BaseModel<Module.Model.ConfigActivityTimeModel>.getInstance();
            BaseModel<Module.Model.ConfigDailyRewardModel>.getInstance();
            BaseModel<Module.Model.ConfigGameModel>.getInstance();
            BaseModel<Module.Model.ConfigSlotTimerModel>.getInstance();
            BaseModel<Module.Model.ConfigTaskModel>.getInstance();
            BaseModel<Module.Model.ConfigWheelRewardModel>.getInstance();
            BaseModel<Module.Model.Slot.SlotResultModel>.getInstance();
            BaseModel<Module.Model.Slot.UserSlotModel>.getInstance();
            BaseModel<Module.Model.Wheel.UserWheelModel>.getInstance();
        }

        /// <summary>
        /// Only the two slot models are cleared.
        /// </summary>
        public void clearData()
        {
            BaseModel<Module.Model.Slot.SlotResultModel>.getInstance().clear();
            BaseModel<Module.Model.Slot.UserSlotModel>.getInstance().clear();
        }

        /// <summary>
        /// Overwrites an existing key or adds a new one, and throws if initModelBase has not
        /// supplied a table. BaseModel adds these entries to each request with Hashtable.Add, so a
        /// key the request already carries, such as module or action, makes that request throw.
        /// </summary>
        public void setExtHash(string key_name, string val)
        {
            if (_extHash.ContainsKey(key_name))
            {
                _extHash[key_name] = val;
            }
            else
            {
                _extHash.Add(key_name, val);
            }
        }

        public void setExtHash(string key_name, long val)
        {
            if (_extHash.ContainsKey(key_name))
            {
                _extHash[key_name] = val;
            }
            else
            {
                _extHash.Add(key_name, val);
            }
        }

        public string getSecretKey()
        {
            return _secret_key;
        }

        /// <summary>
        /// The table is kept by reference, so setExtHash also changes the caller's Hashtable.
        /// _sendAfterAction is not set here and keeps whatever was assigned through its public
        /// field.
        /// </summary>
        public void initModelBase(string url, Hashtable extHash, Action sendBeforeAction, Action netErrorCallbackIFunc, Action<string, LitJson.JsonData> CheckErrorBreakFunc)
        {
            baseUrl = url;
            _extHash = extHash;
            _sendBeforeAction = sendBeforeAction;
            CallNetErrorCallbackIFunc = netErrorCallbackIFunc;
            _CheckErrorBreakFunc = CheckErrorBreakFunc;

        }

        public void addModalWhiteList()
        {
            // Dictionary.Add throws on a duplicate key, so calling this a second time throws
            // ArgumentException.
            modalWhiteList.Add("Service/update", true);
            modalWhiteList.Add("index/user/login", true);
            modalWhiteList.Add("user/login", true);
        }

        /// <summary>
        /// 调用I的网络err回调
        /// </summary>
        public void NetErrorCallbackI()
        {
            if (CallNetErrorCallbackIFunc != null)
            {
                CallNetErrorCallbackIFunc.Invoke();
            }
        }

        /// <summary>
        /// 需要中断message队列运行的错误函数
        /// </summary>
        public bool CheckErrorBreak(string command_key, LitJson.JsonData rowData)
        {
            // The custom check runs first but returns nothing, so it cannot change the outcome.
            // The method always returns true, which makes BaseModel stop processing the response
            // at the first error_msg entry and skip its completion callback.
            if (_CheckErrorBreakFunc != null)
            {
                _CheckErrorBreakFunc(command_key, rowData);
            }

            BaseModel<GameSysModel>.getInstance().PauseServerUpdate();
            // Server updates stay paused until the callback given to ShowAlertWindow runs and
            // resumes them. rowData must hold an action_data field.
            ModuleHelper.ShowAlertWindow(rowData["action_data"].ToString(), () =>
            {
                BaseModel<GameSysModel>.getInstance().ContinueServerUpdate();
            });

            return true;


        }
    }
}
