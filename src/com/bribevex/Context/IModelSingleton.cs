/*
 * Lifecycle contract for models passed to ContextUtils.StartContext, whose TickModel calls Tick
 * with the elapsed seconds on every registered model.
 */
namespace com.bribevex.Context
{
    /// <summary>
    /// 上下文的Model：随游戏的启动、登录和切换场景被调用
    /// </summary>
    public interface IModelSingleton
    {
        void Init();
        void Clear();
        void OnLoadData();
        void OnHumanLoginBefore();
        void OnHumanLogin();
        void OnHumanLoginAfter();
        void AfterEnterHallScene();
        void Tick(float deltaTimeInSecond);
    }
}
