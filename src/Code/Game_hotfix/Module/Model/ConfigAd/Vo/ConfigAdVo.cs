/*
 * Describes one ad configuration entry and chooses one entry out of a keyed set according to each
 * entry's weight.
 */
using System.Collections.Generic;
using Code.Game_hotfix.GameLib;
using Game.GameCore;


namespace Code.Game_hotfix.Module.Model.ConfigAd.Vo
{
    public class ConfigAdVo: BaseVo
    {
       public string Id {get;set; }
 public string name {get;set; }
 public int weight {get;set; }
 public string special_id {get;set; }
 public int first_weight {get;set; }
 public int first_count {get;set; }

 /// <summary>
 /// Copies each entry's weight into a map keyed like datas, lets CommonsFunc.weightRound choose a
 /// key, and returns that entry. The chosen key is used directly as an index into datas, so it must
 /// be one of its keys.
 /// </summary>
 public static ConfigAdVo roundAdConfig(Dictionary<string,ConfigAdVo> datas){
            Dictionary<string, int> weights=new Dictionary<string, int>();
            
            foreach (KeyValuePair<string, ConfigAdVo> kv in datas)
            {
                weights[kv.Key] = kv.Value.weight;
            }

            string key=CommonsFunc.weightRound(weights);
            
            return datas[key];
        }
    }
}
