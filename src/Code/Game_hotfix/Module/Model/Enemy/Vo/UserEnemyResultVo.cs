/*
 * Carries the gold rewards and the success values of an attack action and a steal action.
 */
using Code.Game_hotfix.GameLib;
using Game.GameCore;


namespace Code.Game_hotfix.Module.Model.Enemy.Vo
{
    public class UserEnemyResultVo: BaseVo
    {
       public long attack_reward_gold {get;set; }
 public long stole_reward_gold {get;set; }
 public int attack_succ {get;set; }
 public int stole_succ {get;set; }
    }
}
