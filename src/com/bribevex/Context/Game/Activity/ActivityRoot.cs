/*
 * Unity component that creates the activity context on Awake and hands itself over as the
 * context's view.
 */
using com.bribevex.Common;
 using UnityEngine;

namespace com.bribevex.Context.Game.Activity
{
    public class ActivityRoot:ContextRoot<ActivityRoot,ActivityContext>
    {
        private void Awake()
        {
            Context = new ActivityContext(this);
        }
    }
}
