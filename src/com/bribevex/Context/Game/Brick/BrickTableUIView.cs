/*
 * Table picker view that pages through table names taken from a comma-separated text entry and
 * previews each one in the game. The browsing index starts from the show parameters and moves with
 * the Left/Right buttons or with swipes on the Bg listener. Every change goes through ChangeTable,
 * which sets the title, chooses the locked, unlockable or owned panel, and calls
 * BrickManager.ChangeSkin. StartEvent saves the shown index, while BackEvent restores the saved
 * table's skin; both close through CloseUI.
 */
using com.bribevex.Common;
using com.bribevex.SDK;
using com.bribevex.SDK.UI;
using com.bribevex.Context.UI;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace com.bribevex.Context.Game.Brick
{
    public class BrickTableUIView : BrickBaseUIView
    {
        [AutoUIInject("Bg")]
        public EventTriggerListener Quit;
        
        [AutoUIInject("Panel/Title")]
        public Text Title;
        
        [AutoUIInject("Panel/Left")]
        public EventTriggerListener Left;
        
        [AutoUIInject("Panel/Right")]
        public EventTriggerListener Right;
        
        [AutoUIInject("Panel/UnOpen")]
        public GameObject UnOpen;
        
        [AutoUIInject("Panel/UnOpen/Title")]
        public Text UnOpenTip;
        
        [AutoUIInject("Panel/Open")]
        public GameObject Open;
        
        [AutoUIInject("Panel/Open/UnLock")]
        public EventTriggerListener UnLock;
        
        [AutoUIInject("Panel/Opened")]
        public GameObject Opened;
        
        [AutoUIInject("Panel/Opened/Start")]
        public EventTriggerListener StartBtn;
        
        [AutoUIInject("Panel/Back")]
        public EventTriggerListener Back;

        private int _selectIndex;

        private int _nums = 1;

        private List<string> _titles;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            _titles = ContainerUtils.ToList<string>(ManagerMediator.TextDict.GetString(TextDictType.TableName_Brick).Split(','), null);
            _nums = _titles.Count;
            _selectIndex = ShowParams.GetParam<int>(0,Model.SelectTable);
            Vector3  startPos = Vector3.zero;
            // Both delegates below capture startPos and isDown, so these hold the swipe state for
            // this showing only. OnHide drops the delegates.
            var isDown = false;
            
            Quit.OnDownDelegate = (go, arg2) =>
            {
                isDown = true;
                startPos = (Vector3)InputDevice.Instance.GetPosition();
            };
            
            Quit.OnUpDelegate = (go, arg2) =>
            {
                // An up event without a recorded down on this listener is ignored.
                if (isDown)
                {
                    isDown = false;
                    var endPos = (Vector3)InputDevice.Instance.GetPosition();
                    // The threshold is a third of the screen width, using integer division, e.g.
                    // 360 on a 1080-wide screen. A drag from x 100 to x 600 covers 500 and passes.
                    // Since start minus end is negative, it pages to the next table.
                    if (Math.Abs(startPos.x - endPos.x) >= Screen.width/3)
                    {
                        var isNext = (startPos.x - endPos.x) < 0;
                        FastBrowes(isNext);
                    }
                }
            };
            
            ChangeTable();
        }
        
        /// <summary>
        /// 快速浏览
        /// </summary>
        public void FastBrowes(bool isNext)
        {
            // Wraps at both ends. With three tables, next from 2 gives 0 and previous from 0 gives
            // 2.
            if (isNext)
            {
                if (_selectIndex + 1 < _nums)
                {
                    _selectIndex++;
                }
                else
                {
                    _selectIndex = 0;
                }
            }
            else
            {
                if (_selectIndex - 1 >= 0)
                {
                    _selectIndex--;
                }
                else
                {
                    _selectIndex = _nums - 1;
                }
            }
            ChangeTable();
        }

        
        private void ChangeTable()
        {
            Title.text = _titles[_selectIndex];
            // lockLevel is true when the player's level meets the table's requirement. UnlockTable
            // is indexed like the titles, so it needs an entry for each title.
            bool lockLevel = Model.Level >= Model.UnlockTable[_selectIndex];
            var haveTable = Model.HaveTable.Contains(_selectIndex);
            // Exactly one of UnOpen, Open and Opened ends up active: UnOpen when the level is too
            // low, Open when the level is met but the table is not owned, Opened when the level is
            // met and the table is owned.
            GameObjectHelper.SetActiveSilent(UnOpen, lockLevel ? false : true);
            GameObjectHelper.SetActiveSilent(Open, lockLevel && !haveTable);
            GameObjectHelper.SetActiveSilent(Opened, lockLevel && haveTable);
            if (!lockLevel)
            {
                UnOpenTip.text = StringUtils.TransformString(ManagerMediator.TextDict.GetString(TextDictType.UnlockLevelNUM,Model.UnlockTable[_selectIndex]));
            }
            MonoSingleton<BrickManager>.Instance.ChangeSkin(_selectIndex);
        }

        public void UnLockEvent()
        {
            // There is no level check here, because UnLock sits under Open, which ChangeTable
            // shows only when the level is met and the table is not owned.
            Model.SaveHaveTable(_selectIndex);
            GameObjectHelper.SetActiveSilent(UnOpen, false);
            GameObjectHelper.SetActiveSilent(Open, false);
            GameObjectHelper.SetActiveSilent(Opened, true);
        }

        public void StartEvent()
        {
            Model.SaveSelectTable(_selectIndex);
            CloseUI();
        }

        public void BackEvent()
        {
            CloseUI();
            // Puts back the skin of the saved table, undoing the preview that ChangeTable applied
            // while browsing.
            MonoSingleton<BrickManager>.Instance.ChangeSkin(Model.SelectTable);
        }

        private void CloseUI()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            SignalManager.ViewSignalManager.BallSetPanelShowStatusSignal.Dispatch(true);
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
            Model.RestartCheckRedPackageTime();
        }

        protected override void OnHide()
        {
            base.OnHide();
            Quit.OnUpDelegate = null;
            Quit.OnDownDelegate = null;
        }
    }
}
