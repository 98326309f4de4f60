/*
 * Model singleton for the main game implementing IModelSingleton. Its init, load/save, login,
 * scene-entry, Tick and AddItem members all have empty bodies, so calling them changes no state.
 */
using UnityEngine;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.MainGame {
    public class MainGameModel : Singleton<MainGameModel>, IModelSingleton
    {
        public void Init()
        {
        }

        public void LoadData() { }
        public void SaveData() { }
        public void Clear() { }

        public void OnLoadData() { }

        public void OnHumanLoginBefore() { }

        public void OnHumanLogin() { }

        public void OnHumanLoginAfter() { }

        public void AfterEnterHallScene() { }
        public void Tick(float deltaTimeInSecond) { }

        public void AddItem(ItemType type, int count)
        {
        }
    }

}
