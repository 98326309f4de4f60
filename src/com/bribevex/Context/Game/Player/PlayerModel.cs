/*
 * Player model singleton that implements the IModelSingleton lifecycle hooks: init, clear, data
 * load, the login stages, hall-scene entry and per-frame tick. Every hook is empty, so the model
 * holds no state.
 */
using com.bribevex.Common;

namespace com.bribevex.Context.Game.Player
{
    /// <summary>
    /// Player模型
    /// </summary>
    public class PlayerModel : Singleton<PlayerModel>, IModelSingleton
    {
        public void Init()
        {
        }

        public void Clear()
        {
        }

        public void OnLoadData()
        {
        }

        public void OnHumanLoginBefore()
        {
        }

        public void OnHumanLogin()
        {
        }

        public void OnHumanLoginAfter()
        {
        }

        public void AfterEnterHallScene()
        {
        }

        public void Tick(float deltaTimeInSecond)
        {
        }
    }
}
