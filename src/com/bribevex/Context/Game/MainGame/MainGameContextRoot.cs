/*
 * MonoBehaviour root that creates its MainGameContext in Awake and passes itself as the context's
 * view.
 */
using UnityEngine;
using strange.extensions.context.impl;
using com.bribevex.Common;

namespace com.bribevex.Context.Game.MainGame {
    public class MainGameRoot : ContextRoot<MainGameRoot, MainGameContext> {
        private void Awake() {
            Context = new MainGameContext(this);
        }
    }

}
