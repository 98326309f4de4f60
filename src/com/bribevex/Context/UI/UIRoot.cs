/*
 * Context root that on Awake becomes the shared instance, creates its UIContext, and survives
 * scene loads.
 */
using DG.Tweening;
using UnityEngine;

namespace com.bribevex.Context.UI
{
    public class UIRoot : ContextRoot<UIRoot, UIContext>
    {
        private void Awake()
        {
            s_Instance = this;
            Context     = new UIContext(this);

            DontDestroyOnLoad(this);
        }
    }
}
