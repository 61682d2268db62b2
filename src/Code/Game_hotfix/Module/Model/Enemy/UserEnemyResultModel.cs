/*
 * Sends enemy actions to the server and keeps the latest action result. API_enemy posts type and
 * seat to Slot/enemy through request and passes the callback on. Results registered under
 * DATA_ENEMY_ACTION_RESULT are parsed in updateCommandData.
 */
using System;
using System.Collections;
using Code.Game_hotfix.GameLib;
using Game.GameCore;
using Code.Game_hotfix.Module.Model.Enemy.Vo;


namespace Code.Game_hotfix.Module.Model.Enemy
{
    /// <summary>
    /// 关卡信息
    /// </summary>
    public class UserEnemyResultModel : BaseModel<UserEnemyResultModel>, IBaseModel
    {
        public override void initDataListener()
        {
            setDataListen("DATA_ENEMY_ACTION_RESULT");
        }

        private UserEnemyResultVo data = new UserEnemyResultVo();
        
        public override void updateCommandData(LitJson.JsonData obj)
        {
            // A fresh vo is built for each result, so no field from an earlier result carries over
            // into the next one.
            data = new UserEnemyResultVo();
            data.initData(obj);
        }
        
        public void API_enemy(string type, int seat, Action cb)
        {
            var api = "Slot/enemy";
            Hashtable p = new Hashtable();
            p.Add("type", type);
            p.Add("seat", seat);
			request(api, p, cb);
        }
    }
}
