/*
 * Holds one UI's load record: its name, config data, view and resource loader. DoDispose destroys
 * the view only when one is set and leaves the loader untouched.
 */
using UnityEngine;
using com.bribevex.SDK;
using com.bribevex.Common;

namespace com.bribevex.Context.UI
{
    public class UILoadState
    {
        public UIDefine.Name UIName;
        public UIConfig.UIData UIData;
        public UIView UIView;
        public AbstractResourceLoader UIResourceLoader;
        
        public void DoDispose()
        {
            if (null == this.UIView)
            {
                return;
            }

            this.UIView.DestroyUI();
        }
    }
}
