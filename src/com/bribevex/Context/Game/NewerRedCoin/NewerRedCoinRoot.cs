/*
 * Unity component that creates the feature's context in Awake, before any Start runs.
 */
using UnityEngine;
using strange.extensions.context.impl;

namespace com.bribevex.Context.Game.NewerRedCoin
{
    public class NewerRedCoinRoot : ContextRoot<NewerRedCoinRoot, NewerRedCoinContext>
    {
        void Awake()
        {
            Context = new NewerRedCoinContext(this);
        }
    }
}
