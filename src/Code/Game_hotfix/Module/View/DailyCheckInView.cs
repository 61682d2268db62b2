/*
 * Shows a seven-day check-in window. Each of the seven point images is tied to a day number,
 * filled with that day's rewards from the daily reward config, and then lit or grayed from the
 * user's per-day status. Init must fill the points map before initDailiData and updateAll run,
 * because both look days up in it. A lit, claimable day carries its day number as its button's
 * event parameter. The reward click handler closes the window at once on an empty parameter;
 * otherwise it calls the daily API first and closes only in that call's callback.
 */
using System;
using System.Collections.Generic;
using BDFramework.UFlux;
using BDFramework.UI;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model;
using Code.Game_hotfix.Module.Model.User;
using Game.GameCore;
using Game.GameUtils;
using Game.Model;
using UnityEngine;
using UnityEngine.UI;
using GameButton = Game.GameCore.GameButton;

namespace Code.Game_hotfix.Module.View
{
    /// <summary>
    /// 每日签到
    /// </summary>
    [UI((int)WinEnum.DailyCheckInView, "Windows/SlotDailyCheckIn/DailyCheckInView")]
    public class DailyCheckInView : BaseView
    {
        [TransformPath("bg/point1")] private Image point1;
        [TransformPath("bg/point2")] private Image point2;
        [TransformPath("bg/point3")] private Image point3;
        [TransformPath("bg/point4")] private Image point4;
        [TransformPath("bg/point5")] private Image point5;
        [TransformPath("bg/point6")] private Image point6;
        [TransformPath("bg/point7")] private Image point7;
        /// <summary>
        /// Maps day numbers 1 to 7 to their point images. It is filled once in Init, and
        /// Dictionary.Add would throw if a day were added twice.
        /// </summary>
        private Dictionary<int, Image> points = new Dictionary<int, Image>();

        public DailyCheckInView(string path) : base(path)
        {
        }

        /// <summary>
        /// Closes the window and then broadcasts CLOSE_DAILY_VIEW; both the close click and the
        /// reward flow end here.
        /// </summary>
        public void closeDailyCheckInView()
        {
            ModuleManager.CLoseModule(WinEnum.DailyCheckInView);
            GameEventManager.DispatchEvent("CLOSE_DAILY_VIEW", null);
        }

        public override void Init()
        {
            base.Init();

            AddEventListener("CLICK_TO_CLOSE_DAILY_CHECKIN_VIEW", (o) =>
            {
                closeDailyCheckInView();
            });
            
            // Keys 1 to 7 are the keep_day values initDailiData matches and the day numbers
            // updateAll checks.
            points.Add(1,point1);
            points.Add(2,point2);
            points.Add(3,point3);
            points.Add(4,point4);
            points.Add(5,point5);
            points.Add(6,point6);
            points.Add(7,point7);
            initDailiData();
            updateAll();
            AddEventListener("CLICK_TO_DAILY_REWARD", (o) =>
            {
                // An empty argument is the value setPointStatus gives to days that are not
                // claimable, so such a click only closes the window.
                if (o.ToString()=="")
                {
                    closeDailyCheckInView();
                }
                else
                {
                    BaseModel<UserModel>.getInstance().API_DAILY(() =>
                    {
                        closeDailyCheckInView();
                    });
                }
                
            });
        }

        

        /// <summary>
        /// 刷新全部节点
        /// </summary>
        private void updateAll()
        {
            // Per-day status keyed by day number; a day missing from it keeps whatever gray state
            // its image already had.
            var index_day_infos = BaseModel<UserModel>.getInstance().getDailyInfos();
            var index_day = 0;
            foreach (var point in points)
            {
                // index_day counts the entries from 1 as they are enumerated and serves as the day
                // number instead of point.Key.
                index_day++;
                if (index_day_infos.ContainsKey(index_day))
                {
                    //-1不亮 0已登陆可领取 1已领取
                    if (index_day_infos[index_day] == -1)
                    {
                        setPointStatus(point.Value,false,index_day,false);
                    }
                    else if (index_day_infos[index_day] == 0)
                    {
                        setPointStatus(point.Value,true,index_day,true);
                    }
                    else
                    {
                        setPointStatus(point.Value,true,index_day,false);
                    }
                }
                
            }
        }

        /// <summary>
        /// isLight picks the gray or normal look on the point's GameButton; isAllowCLick decides
        /// whether the button carries the day number (day 3 gets "3") or an empty string.
        /// </summary>
        private void setPointStatus(Image point,bool isLight = true,int index = 0,bool isAllowCLick = false)
        {
            if (isLight)
            {
                point.GetComponent<GameButton>().unGray();
            }
            else
            {
                point.GetComponent<GameButton>().setGray();
            }
            if (isAllowCLick)
            {
                point.GetComponent<GameButton>().game_event_param = index + "";
            }
            else
            {
                point.GetComponent<GameButton>().game_event_param = "";
            }
        }
        public void initDailiData()
        {
            // Each config entry is placed by its keep_day; entries whose keep_day is not 1 to 7
            // are skipped.
            foreach (var obj in BaseModel<ConfigDailyRewardModel>.getInstance().confs)
            {
                if (points.ContainsKey(obj.Value.keep_day))
                {
                    updateDailyPoint(points[obj.Value.keep_day], obj.Value);
                }
            }
        }
        private void updateDailyPoint(Image point, ConfigDailyRewardVo vo)
        {
            // items holds entries split by ';', each an item key, ':' and a shown value; every
            // entry needs a ':' or valueChild[1] throws IndexOutOfRangeException.
            var rewards = vo.items.Split(';');
            if (rewards.Length>1)
            {
                var index = 0;
                var gap = 80;
                var firstImg = point.transform.Find("Image");
                // The original position is read once, so each icon is offset from the same start
                // rather than from the previous icon.
                var pos = firstImg.localPosition;
                foreach (var item in rewards)
                {
                    index++;
                    // Horizontal offset for this 1-based index among all rewards with an 80 gap;
                    // it is subtracted from the starting x below.
                    var v =  CommonsFunc.middleSeatPoint(index, rewards.Length, gap);
                    var valueChild = item.Split(':');
                    //第一个奖励用原有节点, 之后的奖励各复制一个
                    var itemImg = index == 1 ? firstImg : GameObject.Instantiate(firstImg.gameObject, point.transform).transform;
                    itemImg.localPosition = pos - new Vector3(v,0);
                    itemImg.GetComponent<Image>().sprite = GameResourceManager.loadRewardItem(valueChild[0]);
                    itemImg.Find("value").GetComponent<Text>().text = valueChild[1];
                    
                }
            }
            else
            {
                // With a single entry, the existing Image child is reused in place, with no
                // cloning or offset.
                foreach (var item in rewards)
                {
                    var valueChild = item.Split(':');
                    point.transform.Find("Image").GetComponent<Image>().sprite = GameResourceManager.loadRewardItem(valueChild[0]);
                    point.transform.Find("Image/value").GetComponent<Text>().text = valueChild[1];
                }
            }
        }
    }
}
