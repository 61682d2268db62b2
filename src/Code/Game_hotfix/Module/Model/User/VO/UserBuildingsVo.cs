/*
 * Holds a user's building state for one city: a level for each of the five seats a to e and a
 * matching next_spend value for each seat, together with the record id and user_id.
 */
using Code.Game_hotfix.GameLib;
using Game.GameCore;


namespace Code.Game_hotfix.Module.Model.User.VO
{
    public class UserBuildingsVo: BaseVo
    {
       public long id {get;set; }
 public long user_id {get;set; }
 public int building_seat_level_a {get;set; }
 public int building_seat_level_b {get;set; }
 public int building_seat_level_c {get;set; }
 public int building_seat_level_d {get;set; }
 public int building_seat_level_e {get;set; }
 public int city_id {get;set; }
 public int next_spend_a {get;set; }
 public int next_spend_b {get;set; }
 public int next_spend_c {get;set; }
 public int next_spend_d {get;set; }
 public int next_spend_e {get;set; }
    }
}
