/*
 * Abstract view base that injects the main-game model and signal manager into main-game views.
 */
using UnityEngine;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.MainGame {
    public abstract class MainGameBaseUIView : UIView {

        [Inject]
        public MainGameModel Model { get; set; }

        [Inject]
        public MainGameSignalManager SignalManager { get; set; }
    }

}
