/*
 * The contract for data models: listen on data keys, optionally also before or after a change,
 * apply JSON command data, build the initial data and initialise.
 */
using LitJson;

namespace Code.Game_hotfix.GameLib
{
    public interface IBaseModel
    {
        void initDataListener();

        void setDataListen(string listenKey,
            bool isBothOnBeforeListen = false,
            bool isBothOnAfterListen = false);

        void updateCommandData(JsonData obj);
        void initDataVo();
        void init();
    }
}
