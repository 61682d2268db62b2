/*
 * Holds game-wide system data registered under DATA_GAME_SYSTEM_INFO. It also keeps an offset
 * between the local clock and the server clock, so every time helper can work from an estimated
 * server time. initDataVo creates the data object and subscribes to GAME_FixedUpdate. On each tick
 * a 3-second countdown runs, and when it expires a Service/update request is sent, provided both
 * switches allow it and a user is logged in. updateCommandData refreshes the data and recomputes
 * gap_time, and getGameServerTime subtracts that gap from the local second count. The formatting,
 * countdown and period-key helpers convert that value to local calendar time from the Unix epoch.
 */
using UnityEngine;
using System.Collections;
using Game.GameCore;
using System;
using Code.Game_hotfix.GameLib;
using Code.Game_hotfix.Module.Model.GameSys.Vo;
using Code.Game_hotfix.Module.Model.User;

using LitJson;

namespace Code.Game_hotfix.Module.Model.GameSys
{

	public class GameSysModel : BaseModel<GameSysModel>, IBaseModel
	{
		public GameSysVo data;

		/// <summary>
		/// Local seconds minus server seconds, minus one. It stays zero until the first data
		/// update, so before then getGameServerTime returns plain local time.
		/// </summary>
		private long gap_time=0;


		/// <summary>
		/// Reads the value that setDeviceId writes under the same fixed SysPlayerPrefs key.
		/// </summary>
		public string getDeviceId() {
			return SysPlayerPrefs.GetValue("GameSysModel_getDeviceId");
		}

		public void setDeviceId(string device) {
			SysPlayerPrefs.Save("GameSysModel_getDeviceId", device);
		}

		/// <summary>
		/// Polling has two independent switches. When this one is false, GAME_FixedUpdate returns
		/// before the countdown moves. isPauseServerUpdate instead lets the countdown run but makes
		/// API_ServiceUpdate skip the request.
		/// </summary>
		public bool isRunServerUpdate=true;
		//更新服务器时间
		public void closeRunServerUpdate() {
			this.isRunServerUpdate = false;
		}

		//更新服务器时间
		public void startRunServerUpdate() {
			this.isRunServerUpdate = true;
		}

		public override void initDataVo() {
			data = new GameSysVo();
			// Polling can start only after this registration, so nothing is requested before
			// initDataVo has run.
			GameEventManager.AddEventListener("GAME_FixedUpdate",GAME_FixedUpdate);
		}

		/// <summary>
		/// Seconds left before the next request; resetSecond restarts the full 3-second wait.
		/// </summary>
		float update_second=3;

		public void resetSecond() {
			this.update_second = 3;
		}
		void GAME_FixedUpdate(object obj) {
			if(!this.isRunServerUpdate) {
				return;
			}
			// Frame time is subtracted each tick, and the timer is set back to 3 once it reaches
			// zero, which gives roughly one request every 3 seconds. Any overshoot below zero is
			// dropped, not carried over.
			this.update_second -= Time.deltaTime;
			if(this.update_second<=0) {
				this.update_second=3;
				this.API_ServiceUpdate();
			}
		}

		private bool isPauseServerUpdate;

		public void PauseServerUpdate() {
			this.isPauseServerUpdate = true;
		}
		public void ContinueServerUpdate() {
			this.isPauseServerUpdate = false;
		}

		/**更新服务器时间并且获取弹窗 开始**/
		void API_ServiceUpdate() {
			if(isPauseServerUpdate) {
				return;
			}
			// Skips the request while no user is logged in, that is, while user_id is zero or
			// negative.
			if(UserModel.getInstance().data.user_id<=0) {
				return;
			}
			string url = "Service/update";
			Hashtable keys = new Hashtable();
			this.request(url, keys, () => {

				return;
			}, null);
		}
		/**更新服务器时间并且获取弹窗 结束**/


		public override void initDataListener()
		{
			this.setDataListen("DATA_GAME_SYSTEM_INFO");
		}
		public override void updateCommandData (LitJson.JsonData obj)
		{

			// Creates data here if initDataVo has not run yet, so initData has an object to fill.
			if (data == null)
				data = new GameSysVo ();
			
			// The gap is recomputed right after the refresh. For example, local 1000 and
			// server_time 990 give gap_time 9, so at local 1005 getGameServerTime returns 996.
			data.initData (obj);
			//重新计算与服务器的时间差
			gap_time = CommonsFunc.dateTimeSecond () - data.server_time-1;
		}


		/// <summary>
		/// Estimated server time, in the same seconds unit as server_time.
		/// </summary>
		public long getGameServerTime() {
			return CommonsFunc.dateTimeSecond()-this.gap_time;
		}
	
		public string getGameCurrentServerTimeFormat() {
			// The epoch is converted to local time, so adding server seconds yields local
			// wall-clock time. Every date helper below repeats this pattern.
			DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

			return dt.AddSeconds(getGameServerTime()).ToString("HH:mm:ss");
		}
		/// <summary>
		/// Returns a yyyyMMdd number, so later days compare as larger values.
		/// </summary>
		public long getGameServerYmd() {
			DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

			return long.Parse(dt.AddSeconds(getGameServerTime()).ToString("yyyyMMdd"));
		}

		public long getGameServerYmdHis() {
			DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

			return long.Parse(dt.AddSeconds(getGameServerTime()).ToString("yyyyMMddHHmmss"));
		}

		/// <summary>
		/// Countdown to end as hh:mm:ss. For example, 3725 seconds left gives 1 h, 2 m, 5 s, which
		/// is "01:02:05". A non-positive remainder gives "0:00:00", and hours above 99 print with
		/// more digits.
		/// </summary>
		public string getTimeSecond(long end) {
			long secs = end-this.getGameServerTime();
			if(secs<=0) {
				return "0:00:00";
			}
			int h = 0;
			int m = 0;
			int s = 0;
			h = (int)secs / 3600;
			secs = secs % 3600;
			m =(int) secs / 60;
			secs = secs % 60;

			s =(int) secs;
			return h.ToString("00")+":"+m.ToString("00")+":"+s.ToString("00");

		}
		/// <summary>
		/// Parses datastr with Convert.ToDateTime and subtracts today's midnight. Only spans of at
		/// least one full negative day are clamped to zero; a time earlier today gives a negative
		/// span with Days 0, which is returned unchanged.
		/// </summary>
		public TimeSpan getTimeDayInGapDate(string datastr) {
			System.DateTime d1 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));

			System.DateTime currentTime = d1.AddSeconds(getGameServerTime());//得到转换11位时间戳的英文日期
			TimeSpan span = Convert.ToDateTime(datastr) - new DateTime (currentTime.Year,currentTime.Month,currentTime.Day,0,0,0);
			if (span.Days < 0) {

				span = new TimeSpan (0,0,0,0);
			}
			return span;

		}
		//得到下一天的倒计时
		public TimeSpan getTimeSecondInNextDay() {
			System.DateTime d1 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
			System.DateTime currentTime = d1.AddSeconds(getGameServerTime());//得到转换11位时间戳的英文日期
			// Returns the next midnight minus now, so at 23:30 the result is 00:30:00.
			DateTime nextdate = currentTime.AddDays (1);
			return new DateTime (nextdate.Year, nextdate.Month, nextdate.Day,0,0,0) - currentTime;

		}

		public TimeSpan getTimeSecondInNextMonth() {
			System.DateTime d1 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
			System.DateTime currentTime = d1.AddSeconds(getGameServerTime());//得到转换11位时间戳的英文日期
			// AddMonths is used only for its year and month, and day 1 is then forced. On the 31st
			// the result is still midnight on the first of next month.
			DateTime nextdate = currentTime.AddMonths (1);
			return new DateTime (nextdate.Year, nextdate.Month, 1,0,0,0) - currentTime;
		}

		//得到下一周的倒计时
		public TimeSpan getTimeSecondInNextWeek() {
			System.DateTime d1 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
			System.DateTime currentTime = d1.AddSeconds(getGameServerTime());//得到转换11位时间戳的英文日期
			// DayOfWeek runs Sunday=0 to Saturday=6, so (1 - d + 7) % 7 counts the days to Monday;
			// for example, Wednesday (3) gives 5. On a Monday the result is 0, which becomes 7, so
			// the target is always the next Monday, never today.
			int dayOfWeek = (1- (int)currentTime.DayOfWeek + 7) % 7;
			if (dayOfWeek == 0) {
				dayOfWeek = 7;
			}
			System.DateTime currentTime2 = d1.AddSeconds(getGameServerTime());//得到转换11位时间戳的英文日期
			DateTime nextdate = currentTime2.AddDays(dayOfWeek);
			return new DateTime (nextdate.Year, nextdate.Month, nextdate.Day,0,0,0) - currentTime2;

		}

		/// <summary>
		/// Returns midnight `days` days ahead minus now. days=0 gives a negative span back to
		/// today's midnight.
		/// </summary>
		public TimeSpan getTimeSecondInGapDay(int days) {
			System.DateTime d1 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));

			System.DateTime currentTime = d1.AddSeconds(getGameServerTime());//得到转换11位时间戳的英文日期
			System.DateTime currentTime2 = d1.AddSeconds(getGameServerTime());//得到转换11位时间戳的英文日期
			DateTime nextdate = currentTime2.AddDays (days);
			return new DateTime (nextdate.Year, nextdate.Month, nextdate.Day,0,0,0) - currentTime2;
		}
		//得到下一天的倒计时
		public string getTimeSecondInGapDayToString(int days=1) {
			System.DateTime d1 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1, 0, 0, 0));
			System.DateTime currentTime = d1.AddSeconds(getGameServerTime());//得到转换11位时间戳的英文日期
			DateTime nextdate = currentTime.AddDays (days);
			TimeSpan span = new DateTime (nextdate.Year, nextdate.Month, nextdate.Day,0,0,0) - currentTime;
			string txt = "";
			// If at least one full day remains, the result reads "{days}天hh:mm:ss"; otherwise
			// TimeSpan.ToString gives hh:mm:ss. For example, days=2 at 22:00 leaves 1 day 2 hours,
			// shown as "1天02:00:00".
			if(span.Days>0) {
				txt = string.Format("{0}天{1}:{2}:{3}",span.Days,span.Hours.ToString("00"),span.Minutes.ToString("00"),span.Seconds.ToString("00"));

			} else {
				txt = span.ToString();
			}
			return txt;
		}

		/// <summary>
		/// Yesterday's key: server time minus 86400 seconds, formatted as yyyyMMdd.
		/// </summary>
		public string lastNightTimeKey() {
			DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

			return  dt.AddSeconds(getGameServerTime()-86400).ToString("yyyyMMdd");
		}

		/// <summary>
		/// Period keys: "day" gives today's yyyyMMdd, "week" gives this week's Monday, "month"
		/// gives yyyyMM followed by a literal 01, and any other type gives "0".
		/// </summary>
		public string getTimeKey(string time_type) {
			string time_value = "";
			switch(time_type) {
			case "day":
				DateTime dt = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

				time_value = dt.AddSeconds(getGameServerTime()).ToString("yyyyMMdd");
				break;
			case "week":
				System.DateTime d1 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
				DateTime todaytime = d1.AddSeconds(getGameServerTime());
				// Sunday is mapped to 7 so weeks start on Monday. Stepping back (week-1) days
				// lands on Monday; for example, Thursday (4) goes back 3 days.
				int week = (int)todaytime.DayOfWeek;
				if (week == 0) {
					week = 7;
				}
				long today = getGameServerTime()-(week-1)*86400;
				todaytime =  d1.AddSeconds(today);
				time_value = todaytime.ToString("yyyyMMdd");
				break;

			
			case "month":
				System.DateTime d2 = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));

				time_value = d2.AddSeconds(getGameServerTime()).ToString("yyyyMM01");
				break;
			default:
				time_value = "0";
				break;
			}
			return time_value;
			
		}
			
	}
}
