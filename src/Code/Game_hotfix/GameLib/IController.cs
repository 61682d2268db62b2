/*
 * The lifecycle calls a controller exposes: init, show, hide and close.
 */
namespace Code.Game_hotfix.GameLib
{
    public interface IController
    {
        void show();
        void hide();
        void close();
        void init();
    }
}
