/*
 * Returns to the hall's main screen. In the Hall scene it dispatches an open signal for HallMain.
 * In any other scene it dispatches a change to the Hall scene with IsReturnToOldScene set and
 * HallMain named in the parameters.
 */
using com.bribevex.Common;
using com.bribevex.Context.Game.Scene;

namespace com.bribevex.Context.UI
{
    public class ReturnToMainUICommand:UIBaseCommand
    {
        public override void Execute()
        {
            if (Singleton<SceneModel>.Instance.CurrentSceneId == SceneId.Hall)
            {
                //大厅界面的主界面
                UISignalManager.OpenUISignal.Dispatch(new OpenUICommand.CommandParam(){
                    UIName = UIDefine.Name.HallMain});
            }
            else
            {
                //其他场景的主界面
                Singleton<SceneSignalManager>.Instance.CommandSignalManager.ChangeSceneSignal.Dispatch(new ChangeSceneCommand.CommandParam
                {
                    SceneId = SceneId.Hall,
                    IsReturnToOldScene = true,
                    UIName = UIDefine.Name.HallMain
                });
            }
            
        }
    }
}
