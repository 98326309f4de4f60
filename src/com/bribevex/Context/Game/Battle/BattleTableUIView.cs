/*
 * Lets the player pick a battle table by arrows or swiping. For each table the panel shows whether
 * it is locked by level, unlocked but not owned, or owned, and offers to unlock it or start with
 * it. Table names come from one comma-separated localized string whose entry count sets how many
 * tables exist. The starting index comes from the first show parameter, with the model's saved
 * selection as the default. ChangeTable applies the current index to the title, the three state
 * panels and the live skin preview. StartEvent saves the browsed index while BackEvent restores
 * the saved skin, and both close through CloseUI, which re-shows the ball set panel and restarts
 * the red-package timer.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using com.bribevex.SDK.UI;
using com.bribevex.Common;
using com.bribevex.SDK;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using com.bribevex.Context.UI;
using System;

namespace com.bribevex.Context.Game.Battle
{
    public class BattleTableUIView : BattleBaseUIView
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
        /// <summary>
        /// Number of tables, reset from the title list on every show; FastBrowes wraps around this
        /// count.
        /// </summary>
        private int _nums = 1;
        private int _selectIndex;
        private List<string> _titles;

        protected override void InitAfterShow()
        {
            base.InitAfterShow();

            // Model.UnlockTable is indexed with the same positions, so it needs at least as many
            // entries as this list.
            _titles = ManagerMediator.TextDict.GetString(TextDictType.TableName_Battle).Split(',').ToList();
            _nums = _titles.Count;

            _selectIndex = ShowParams.GetParam(0, Model.SelectTable);

            Vector3 startPos = Vector3.zero;
            Vector3 endPos;
            bool isDown = false;

            // The background listener doubles as a swipe detector: press records the pointer
            // position, release compares it with the new one.
            Quit.OnDownDelegate = (go, data) =>
            {
                isDown = true;
                startPos = InputDevice.Instance.GetPosition();
            };

            Quit.OnUpDelegate = (go, data) =>
            {
                if (isDown)
                {
                    isDown = false;
                    endPos = InputDevice.Instance.GetPosition();

                    // A swipe counts only when horizontal travel is at least a third of the screen
                    // width (integer division), e.g. 360 pixels on a 1080-pixel-wide screen.
                    // Moving right, with end x greater than start x, browses to the next table.
                    if (Math.Abs(startPos.x - endPos.x) >= Screen.width / 3)
                    {
                        bool b = startPos.x - endPos.x < 0;
                        FastBrowes(b);
                    }
                }
            };

            ChangeTable();
        }

        /// <summary>
        /// 快速进入上一个或者下一个
        /// </summary>
        /// <param name="isNext"></param>
        public void FastBrowes(bool isNext)
        {
            // With 3 tables, next from index 2 wraps to 0, and previous from 0 wraps to 2.
            if (isNext)
            {
                if ((_selectIndex + 1) < _nums)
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
                if ((_selectIndex - 1) >= 0)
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

            // Locked when the player level is below the table's required level; ownership only
            // matters once unlocked, so exactly one of the three panels ends up active.
            bool isUnLock = Model.Level >= Model.UnlockTable[_selectIndex];
            bool isHave = Model.HaveTable.Contains(_selectIndex);
            GameObjectHelper.SetActiveSilent(UnOpen, !isUnLock);
            GameObjectHelper.SetActiveSilent(Open, isUnLock && !isHave);
            GameObjectHelper.SetActiveSilent(Opened, isUnLock && isHave);

            if (!isUnLock)
            {
                UnOpenTip.text = ManagerMediator.TextDict.GetString(TextDictType.UnlockLevelNUM, Model.UnlockTable[_selectIndex]).TransformString();
            }

            // The battle skin changes at once as a preview, even for locked tables; BackEvent
            // reverts it to the saved selection.
            MonoSingleton<BattleManager>.Instance.ChangeSkin(_selectIndex);
        }

        public void UnLockEvent()
        {
            // Records ownership and switches straight to the owned panel without re-running
            // ChangeTable.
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
            MonoSingleton<BattleManager>.Instance.ChangeSkin(Model.SelectTable);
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

            // Clearing both delegates drops the closures that hold the press state, so the hidden
            // panel's background no longer reacts to presses.
            Quit.OnUpDelegate = null;
            Quit.OnDownDelegate = null;
        }
    }
}
