/*
 * Holds configuration tables that arrive as JSON. Each model registers for its own table name
 * through setDataListen in initDataListener, and updateCommandData turns each incoming JsonData
 * into a vo through initData. Every model except ConfigWheelRewardModel keeps a dictionary keyed
 * by the vo's Id. ConfigWheelRewardModel instead refills one ConfigWheelRewardVo. The vo classes
 * are plain property bags, apart from ConfigWheelRewardVo, which parses its random string into a
 * weight table on each read.
 */
using System;
using System.Collections.Generic;
using LitJson;
using Code.Game_hotfix.GameLib;

namespace Code.Game_hotfix.Module.Model
{
    public class ConfigGameModel : BaseModel<ConfigGameModel>, IBaseModel
    {

        /**
         * 配置信息
         */
        public Dictionary<int, ConfigGameVo> confs = new Dictionary<int, ConfigGameVo>();
        /// <summary>
        /// Registers for the CONFIG_GAME table; every model here passes the same two false
        /// arguments.
        /// </summary>
        public override void initDataListener()
        {
            setDataListen("CONFIG_GAME", false, false);
        }

        /// <summary>
        /// Builds a fresh ConfigGameVo for each JsonData and stores it under the Id that initData
        /// leaves on it; indexer assignment means a later entry with the same Id replaces the
        /// earlier one instead of throwing as Dictionary.Add would.
        /// </summary>
        public override void updateCommandData(JsonData obj)
        {
            ConfigGameVo info = new ConfigGameVo();
            info.initData(obj);
            confs[info.Id] = info;
        }
    }

    /// <summary>
    /// Row type stored by ConfigActivityTimeModel; start and end appear twice, as int times and as
    /// string days, and nothing in this class converts between them.
    /// </summary>
    public class ConfigActivityTimeVo : BaseVo
    {
        public int Id { get; set; }

        public string name { get; set; }
        public string desc { get; set; }

        public int start_time { get; set; }

        public int end_time { get; set; }
        public int isopen { get; set; }
		public string start_day { get; set; }
		public string end_day { get; set; }

	}
}
namespace Code.Game_hotfix.Module.Model
{
    /// <summary>
    /// Unlike the other models, it holds a single ConfigWheelRewardVo that is created once along
    /// with the model.
    /// </summary>
    public class ConfigWheelRewardModel : BaseModel<ConfigWheelRewardModel>, IBaseModel
    {
        public ConfigWheelRewardVo data = new ConfigWheelRewardVo();

		public override void initDataListener()
		{
			setDataListen("CONFIG_WHEEL_REWARD", false, false);
		}

		public override void updateCommandData(JsonData obj)
		{
            // Every update refills this same instance rather than adding a row, so code holding a
            // reference to data sees whatever the latest initData call left in it.
            data.initData(obj);
		}
    }
}
namespace Code.Game_hotfix.Module.Model {
	public class ConfigActivityRankModel : BaseModel<ConfigActivityRankModel>, IBaseModel {
		/**
         * 配置信息
         */
		public Dictionary<int, ConfigActivityRankVo> confs = new Dictionary<int, ConfigActivityRankVo>();

		public override void initDataListener() {
			setDataListen("CONFIG_ACTIVITY_RANK", false, false);
		}

		public override void updateCommandData(JsonData obj) {
			ConfigActivityRankVo info = new ConfigActivityRankVo();
			info.initData(obj);
			// Same keyed-by-Id storage as ConfigGameModel: a repeated Id overwrites the earlier
			// rank row.
			confs[info.Id] = info;
		}
	}


	/// <summary>
	/// One row per rank_index; rewards is kept as an unparsed string.
	/// </summary>
	public class ConfigActivityRankVo : BaseVo {
		public int Id { get; set; }


		public int rank_index { get; set; }

		public string rewards { get; set; }
	   
		
	}

}
namespace Code.Game_hotfix.Module.Model
{
    public class ConfigActivityTimeModel : BaseModel<ConfigActivityTimeModel>, IBaseModel
    {
        /**
         * 配置信息
         */
        public Dictionary<int, ConfigActivityTimeVo> confs = new Dictionary<int, ConfigActivityTimeVo>();
        public override void initDataListener()
        {
            setDataListen("CONFIG_ACTIVITY_TIME", false, false);
        }

        public override void updateCommandData(JsonData obj)
        {
            ConfigActivityTimeVo info = new ConfigActivityTimeVo();
            info.initData(obj);
            // Last entry wins when two activity rows share an Id.
            confs[info.Id] = info;
        }
    }
}
namespace Code.Game_hotfix.Module.Model {
	/**
	 * 定时器业务配置表
	 */
	public class ConfigSlotTimerVo : BaseVo {
		public int Id { get; set; }

        public int timer { get; set; }//间隔时间（秒）
		public string condition { get; set; }//时间范围
	   
		
	}

}
namespace Code.Game_hotfix.Module.Model
{
    /**
     * 每日奖励
     */
    public class ConfigDailyRewardModel : BaseModel<ConfigDailyRewardModel>, IBaseModel
    {
        /**
         * 配置信息
         */
        public Dictionary<int, ConfigDailyRewardVo> confs = new Dictionary<int, ConfigDailyRewardVo>();
        public override void initDataListener()
        {
            setDataListen("CONFIG_DAILY_REWARD", false, false);
        }

        public override void updateCommandData(JsonData obj)
        {
            ConfigDailyRewardVo info = new ConfigDailyRewardVo();
            info.initData(obj);
            confs[info.Id] = info;
        }
    }
}
namespace Code.Game_hotfix.Module.Model {
	public class ConfigTaskModel : BaseModel<ConfigTaskModel>, IBaseModel {

		/**
         * 配置信息
         */
		public Dictionary<int, ConfigTaskVo> confs = new Dictionary<int, ConfigTaskVo>();

		public override void initDataListener() {
			setDataListen("CONFIG_TASK", false, false);
		}

		public override void updateCommandData(JsonData obj) {
			ConfigTaskVo info = new ConfigTaskVo();
			info.initData(obj);
			confs[info.Id] = info;
		}
	}
}
namespace Code.Game_hotfix.Module.Model
{

    /// <summary>
    /// is_on and keep_day are plain ints and items is an unparsed string; this class does no
    /// parsing.
    /// </summary>
    public class ConfigDailyRewardVo : BaseVo
    {
        public int Id { get; set; }

        public string title { get; set; }
        public int is_on { get; set; }

        public int keep_day { get; set; }

        public string items { get; set; }
		
        
    }
  
}
namespace Code.Game_hotfix.Module.Model
{

    /// <summary>
    /// One named int setting per Id, read through ConfigGameModel.confs.
    /// </summary>
    public class ConfigGameVo : BaseVo
    {
        public int Id { get; set; }

        public string name { get; set; }
        public string desc { get; set; }
        public int  value { get; set; }
    }

}
namespace Code.Game_hotfix.Module.Model
{
    public class ConfigSlotTimerModel : BaseModel<ConfigSlotTimerModel>, IBaseModel
    {
        /**
         * 配置信息
         */
        public Dictionary<int, ConfigSlotTimerVo> confs = new Dictionary<int, ConfigSlotTimerVo>();
        public override void initDataListener()
        {
            setDataListen("CONFIG_SLOT_TIMER", false, false);
        }

        public override void updateCommandData(JsonData obj)
        {
            ConfigSlotTimerVo info = new ConfigSlotTimerVo();
            info.initData(obj);
            // Same last-one-wins storage by Id; timer and condition stay as they arrive.
            confs[info.Id] = info;
        }

    }
}
namespace Code.Game_hotfix.Module.Model {
	/// <summary>
	/// Every field but Id is a string, including conditions and rewards, which are left to callers
	/// to parse.
	/// </summary>
	public class ConfigTaskVo : BaseVo {

		public int Id { get; set; }

		public string task_title { get; set; }
		public string task_type { get; set; }
		public string time_type { get; set; }
		public string task_desc { get; set; }
		public string conditions { get; set; }

		public string rewards { get; set; }

	}
}
namespace Code.Game_hotfix.Module.Model {

	/**
	 * 转盘奖励配置
	 */
	public class ConfigWheelRewardVo : BaseVo {
		public int Id { get; set; }

		public string random { get; set; }
		public string items { get; set; }



		/// <summary>
		/// Parses random, a comma-separated list of key:weight pairs, into a new dictionary on
		/// every read. For example, "a:3,b:5" yields a with 3 and b with 5.
		/// </summary>
		public Dictionary<string, int> RandomWeights {
			get {
				Dictionary<string, int> dicData = new Dictionary<string, int>();
				string[] strs= random.Split(new char[]{','});
				foreach(string item in strs) {
					// Only the first two parts of each pair are used, so "a:3:4" stores a with 3.
					// Keys are not trimmed, so "a:3, b:5" stores the second key as " b", although
					// int.Parse accepts spaces around the weight.
					string[] pair = item.Split(new char[]{':'});
					// A pair without a colon makes pair[1] throw IndexOutOfRangeException, a
					// non-numeric weight makes int.Parse throw FormatException, and a repeated key
					// makes Add throw ArgumentException.
					dicData.Add(pair[0], int.Parse(pair[1]));
				}
				return dicData;
			}
		}

	}

}
namespace Code.Game_hotfix.Module.Model
{
    public class ConfigMapModel : BaseModel<ConfigMapModel>, IBaseModel
    {
        /**
         * 配置信息
         */
        public Dictionary<int, ConfigMapVo> confs = new Dictionary<int, ConfigMapVo>();
        public override void initDataListener()
        {
            setDataListen("CONFIG_MAP", false, false);
        }

        public override void updateCommandData(JsonData obj)
        {
            ConfigMapVo info = new ConfigMapVo();
            info.initData(obj);
            // Same keyed-by-Id storage; a repeated map Id overwrites the earlier prices.
            confs[info.Id] = info;
        }
    }
}
namespace Code.Game_hotfix.Module.Model {
	/// <summary>
	/// Five building prices per map Id, held as long.
	/// </summary>
	public class ConfigMapVo : BaseVo {
		public int Id { get; set; }

		public long buildinga_price { get; set; }
		public long buildingb_price { get; set; }
		public long buildingc_price { get; set; }
		public long buildingd_price { get; set; }
		public long buildinge_price { get; set; }
	}

}
