/*
 * Holds one user's session record: the user id and name, a pass key, an open date and an update
 * time.
 */
using Code.Game_hotfix.GameLib;
using Game.GameCore;


namespace Code.Game_hotfix.Module.Model.User.VO
{
    public class UserSessionVo: BaseVo
    {
       public long up_time {get;set; }
 public string open_date {get;set; }
 public string pass_key {get;set; }
 public long user_id {get;set; }
 public string user_name {get;set; }
    }
}
