/*
 * Table picker view. On show, it loads table names from a comma-separated text entry, picks the
 * starting index and wires a swipe on the background. Arrows and swipes step through the list with
 * wrap-around, and each step redraws the title and lock state and previews that table in the 3D
 * scene. Unlocking saves ownership and Start saves the selection. Every exit goes through CloseUI,
 * which restores the saved table, moves the camera and closes the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using com.bribevex.Common;
using com.bribevex.SDK.UI;
using com.bribevex.SDK;
using com.bribevex.ChannelSDK;
using com.bribevex.Context.Game3D.responder;
using com.bribevex.Activity;
using System;
using com.bribevex.Context.Game3D;
using com.bribevex.Context.UI;

namespace com.bribevex.Context.Game.Ball
{
    public class BallTableUIView : BallBaseUIView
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
        /// Index of the table currently shown; _nums is the title count used for wrap-around.
        /// </summary>
        private int _selectIndex;
        private int _nums = 1;
        private List<string> _titles;
        protected override void InitAfterShow()
        {
            base.InitAfterShow();
            // Each comma-separated piece becomes one table. The count sets the browse range, so
            // Model.UnlockTable needs an entry for every index.
            _titles = ContainerUtils.ToList<string>(ManagerMediator.TextDict.GetString(TextDictType.TableName).Split(','), null);
            _nums = _titles.Count;

            // Show parameter 0 gives the start index, with Model.SelectTable passed as the
            // fallback.
            _selectIndex = ShowParams.GetParam<int>(0, Model.SelectTable);
            Vector3 startPos = Vector3.zero;
            bool isDown = false;
            // isDown and startPos are shared by both delegates, so an up event only counts after a
            // down on this listener.
            Quit.OnDownDelegate = delegate (GameObject go, UnityEngine.EventSystems.PointerEventData data)
            {
                isDown = true;
                startPos = InputDevice.Instance.GetPosition();
            };

            Quit.OnUpDelegate = delegate (GameObject go, UnityEngine.EventSystems.PointerEventData data)
            {
                if (isDown)
                {
                    isDown = false;
                    Vector3 endPos = InputDevice.Instance.GetPosition();
                    // A swipe needs horizontal travel of at least a third of the screen width,
                    // using integer division (1080 px gives 360). A finger moving right means
                    // next: start 100 and end 600 give -500, so isNext is true.
                    if (Math.Abs(startPos.x - endPos.x) >= Screen.width / 3)
                    {
                        bool isNext = startPos.x - endPos.x < 0;
                        FastBrowes(isNext);
                    }
                }
            };

            ChangeTable();
        }
        public void FastBrowes(bool isNext)
        {
            // Wraps at both ends. With 3 tables, next from 2 goes to 0 and previous from 0 goes to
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
            // A table is openable when IsAndroidNextVersion is true or the level reaches its
            // unlock level. Exactly one of UnOpen, Open and Opened is then shown.
            bool isCanOpen = ConfigManager.AppInfoConfig.IsAndroidNextVersion() || Model.Level >= Model.UnlockTable[_selectIndex];
            bool isHave = Model.HaveTable.Contains(_selectIndex);
            GameObjectHelper.SetActiveSilent(UnOpen, !isCanOpen);
            GameObjectHelper.SetActiveSilent(Open, isCanOpen && !isHave);
            GameObjectHelper.SetActiveSilent(Opened, isCanOpen && isHave);
            if (!isCanOpen)
            {
                UnOpenTip.text = StringUtils.TransformString(ManagerMediator.TextDict.GetString(TextDictType.UnlockLevelNUM, Model.UnlockTable[_selectIndex]));
            }
            // Previews the browsed table; CloseUI puts the saved one back.
            Singleton<Game3DModelLocator>.Instance.resetTableModel(_selectIndex);
        }

        public void UnLockEvent()
        {
            // Switches straight to the owned state without rerunning ChangeTable's level check.
            Model.SaveHaveTable(_selectIndex);
            GameObjectHelper.SetActiveSilent(UnOpen, false);
            GameObjectHelper.SetActiveSilent(Open, false);
            GameObjectHelper.SetActiveSilent(Opened, true);
        }

        public void StartEvent()
        {
            // Saving first matters because CloseUI restores Model.SelectTable. Start therefore
            // keeps the browsed table, while Back reverts to the earlier choice.
            Model.SaveSelectTable(_selectIndex);
            CloseUI();
        }

        public void BackEvent()
        {
            CloseUI();
        }

        private void CloseUI()
        {
            ManagerMediator.AudioManager.PlayAudio(AudioId.Button);
            ArrayList screenoffset = new ArrayList();
            screenoffset.Add(-10f);
            Singleton<Game3DModelLocator>.Instance.resetTableModel(Model.SelectTable);
            Singleton<NResponder>.Instance.dispatchEvent("upcamera", screenoffset);
            SignalManager.ViewSignalManager.BallSetPanelScaleSignal.Dispatch(1.0f);
            Singleton<UISignalManager>.Instance.CloseUISignal.Dispatch(UIName);
            Model.RestartCheckRedPackageTime();
        }

        protected override void OnHide()
        {
            base.OnHide();
            // Cleared on hide; InitAfterShow sets them again with fresh swipe state.
            Quit.OnUpDelegate = null;
            Quit.OnDownDelegate = null;
        }
    }
}
