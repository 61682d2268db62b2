/*
 * Keeps the reward-video ad configurations keyed by Id and draws one of them by weight.
 * initDataListener registers CONFIG_AD_CONFIG_REWARD_VIEDO through setDataListen.
 * updateCommandData parses each JSON object into a ConfigAdVo, and roundAd hands the full
 * dictionary to ConfigAdVo.roundAdConfig.
 */
using System.Collections.Generic;
using Code.Game_hotfix.GameLib;
using Game.GameCore;
using Code.Game_hotfix.Module.Model.ConfigAd.Vo;


namespace Code.Game_hotfix.Module.Model.ConfigAd
{
    /// <summary>
    /// 激励视频
    /// </summary>
    public class ConfigModelConfigAdRewardVideoModel : BaseModel<ConfigModelConfigAdRewardVideoModel>, IBaseModel
    {
        public Dictionary<string, ConfigAdVo> confs = new Dictionary<string, ConfigAdVo>();

        public override void initDataListener()
        {
            setDataListen("CONFIG_AD_CONFIG_REWARD_VIEDO");
        }

        public override void updateCommandData(LitJson.JsonData obj)
        {
            var vo = new ConfigAdVo();
            vo.initData(obj);
            // Storing by Id means a second object with the same Id overwrites the first, so only
            // the latest one for each Id is kept.
            confs[vo.Id] = vo;
        }

        public void clearConfigs()
        {
            confs.Clear();
        }

        public ConfigAdVo roundAd()
        {
            return ConfigAdVo.roundAdConfig(confs);
        }
    }
}
