/*
 * Holds the user's account record: identity and device fields, gold and reward values, login data,
 * payout account fields, and the counters and timestamps that game features read.
 */
using Code.Game_hotfix.GameLib;
using Game.GameCore;


namespace Code.Game_hotfix.Module.Model.User.VO
{
    public class UserVo: BaseVo
    {
       public long user_id {get;set; }
 public string user_name {get;set; }
 public long gold {get;set; }
 public float reward_power {get;set; }
 public string platform_uid {get;set; }
 public string device_type {get;set; }
 public string device_id {get;set; }
 public long channel_id {get;set; }
 public long packet_name {get;set; }
 public long invote_uid {get;set; }
 public string head_url {get;set; }
 public string register_date {get;set; }
 public long gold_length {get;set; }
 public long is_deny_login {get;set; }
 public string id_name {get;set; }
 public string id_number {get;set; }
 public string open_id {get;set; }
 public string last_login_date {get;set; }
 public string last_login_ip {get;set; }
 public string wechatgzh_open_id {get;set; }
 public long black_user {get;set; }
 public long get_rp_count {get;set; }
 public string ali_account {get;set; }
 public string ali_name {get;set; }
 public float all_get_money {get;set; }
 public long quick_make_time {get;set; }
 public int spins {get;set; }
 public int daily_mark { get;set; }
 public string daily_time_key { get;set; }
 /// <summary>
 /// MainView compares this value with the game server time. Once it is earlier, the wheel timer is
 /// hidden; otherwise the remaining time is shown.
 /// </summary>
 public long wheel_next_time { get;set; }
    }
}
