/*
 * Spinning wheel window. A run click picks a random result, sets a target angle of 45 degrees per
 * result index and starts the spin. FixedUpdate then turns the wheel in three phases. It speeds up
 * for two seconds, slows down until close to the target, then creeps at a low speed until within 3
 * degrees of the target and clears isRun. fpsIncrementSpeed is the number of degrees added per
 * FixedUpdate call, and curr_angle is the running z angle shared by the click handler and
 * FixedUpdate.
 */
using System;
using BDFramework.UFlux;
using BDFramework.UI;
using Code.Game_hotfix.GameLib;
using Game.GameUtils;
using Game.Model;
using UnityEngine;
using Random = System.Random;

namespace Code.Game_hotfix.Module.View
{
    [UI((int)WinEnum.Game_Wheel_View, "Windows/SlotWheel/SlotWheelView")]
    public class WheelView : BaseView
    {
        [TransformPath("bg/wheel_run")] public Transform wheel_run;
        /// <summary>
        /// True while the wheel is spinning; further run clicks are ignored until FixedUpdate
        /// clears it.
        /// </summary>
        public bool isRun;

        private bool isIncSpeed;
        private float fpsIncrementSpeed = 1;
        private float all_time;
        private float curr_angle;
        private float endAngle;
        private float TempAngle;
        private float speedUpTime = 3;
        private float MaxSpeed = 10;
        private float submentSpeed = 2;
        private bool isSpeedDownFinish; //缓速是否结束
        public WheelView(string path) : base(path)
        {
        }

        public override void Init()
        {
            base.Init();

            AddEventListener("CLICK_TO_CLOSE_WHEEL_VIEW", (o) =>
            {
                ModuleManager.CLoseModule(WinEnum.Game_Wheel_View);
            });
            
            initView();
            initEvent();
        }

        private void initView()
        {
            
        }

        private void initEvent()
        {
            AddEventListener("CLICK_TO_RUN_WHEEL", (o) =>
            {
                if (isRun)
                {
                    return;
                }

                isRun = true;
                isIncSpeed = true;
                // Starting from the wheel's current z angle lets a new spin continue from where
                // the last one stopped.
                curr_angle = wheel_run.eulerAngles.z;
                fpsIncrementSpeed = 1;
                all_time = 2;
                isSpeedDownFinish = false;
                var result_index = CommonsFunc.Range(0, 7);
                setResult(result_index);
                Debug.LogError("result_index========" + result_index);

            });
        }

        public void setResult(int result_index)
        {

            // For example, result_index 3 gives a target of 135 degrees.
            endAngle = 45 * result_index;
            
        }

        public override void FixedUpdate()
        {
            if (isRun)
            {
                // Inside FixedUpdate, Time.deltaTime returns the fixed step, so all_time counts
                // down by physics steps.
                all_time -= Time.deltaTime;
                if (isIncSpeed)
                {
                    if (fpsIncrementSpeed <= 15)
                    {
                        // Speed grows by a factor of 1 + 2 × step on each call (at a 0.02 step, 1
                        // becomes 1.04) and is held at 15 once it passes 15.
                        fpsIncrementSpeed = Time.deltaTime * fpsIncrementSpeed * 2 + fpsIncrementSpeed;
                        Debug.Log(fpsIncrementSpeed);
                    }
                    else
                    {
                        fpsIncrementSpeed = 15;
                    }
                    curr_angle = curr_angle + fpsIncrementSpeed;
                    wheel_run.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, curr_angle));
                }

                if (all_time <= 0 && isIncSpeed)
                {
                    isIncSpeed = false;
                    TempAngle = curr_angle % 360;
                    
                }

                if (!isIncSpeed)
                {
                    if (!isSpeedDownFinish)
                    {
                        // Speed decays by a factor of 1 − step/2 on each call (15 becomes 14.85 at
                        // a 0.02 step) until the final slow phase is reached.
                        fpsIncrementSpeed -= Time.deltaTime * fpsIncrementSpeed / 2;
                    }
                    if (fpsIncrementSpeed <5)
                    {
                        fpsIncrementSpeed -= Time.deltaTime;
                        // The approach window is checked with a 30-degree lead: for a 135 target,
                        // it is open while curr_angle mod 360 lies between 95 and 115.
                        if (Mathf.Abs((curr_angle + 30) % 360 - endAngle) < 10)
                        {
                            if (fpsIncrementSpeed > 0.35f)
                            {
                                fpsIncrementSpeed -= Time.deltaTime;
                            }
                            if (fpsIncrementSpeed < 0.35f)
                            {
                                fpsIncrementSpeed = 0.35f;
                                isSpeedDownFinish = true;
                            }
                            
                        }
                        else if(fpsIncrementSpeed < 1 && fpsIncrementSpeed != 0.35f)
                        {
                            // Outside the window, speed is kept at 1 degree per step or more, so
                            // the wheel keeps turning until it reaches the window.
                            fpsIncrementSpeed = 1;
                        }
                        
                    }
                    curr_angle = curr_angle + fpsIncrementSpeed;
                    wheel_run.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, curr_angle));
                    if (isSpeedDownFinish)
                    {
                        // The stop test has no lead, so the wheel stops within 3 degrees of the
                        // target itself.
                        if (Mathf.Abs((curr_angle % 360 - endAngle%360)) <= 3)
                        {
                            isRun = false;
                        }
                    }
                }

                           
            }
        }
    }
}
