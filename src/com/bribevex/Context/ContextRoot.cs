/*
 * Component that holds one strange context for its root type; Instance returns whatever a derived
 * root stores in the protected s_Instance.
 */
using strange.extensions.context.api;
using UnityEngine;

namespace com.bribevex.Context
{
    /// <summary>
    /// 上下文的根节点：设置Context时启动上下文
    /// </summary>
    public abstract class ContextRoot<TRoot, TContext> : MonoBehaviour
        where TRoot : ContextRoot<TRoot, TContext>
        where TContext : class, IContext
    {
        protected static TRoot s_Instance;

        public static TRoot Instance
        {
            get { return s_Instance; }
        }

        private TContext _context;

        public TContext Context
        {
            get { return _context; }
            set
            {
                _context = value;
                // Each non-null assignment calls Start, including a repeat of the same context,
                // while assigning null only clears the reference.
                if (null != _context)
                {
                    _context.Start();
                }
            }
        }

        protected virtual void OnDestroy()
        {
        }
    }
}
