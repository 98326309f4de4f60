/*
 * Steps a highlight across the Selects objects like a lottery board, then blinks the winner. Init
 * shows slot 0. StartTurn works out the step count and starts a coroutine that advances the
 * highlight with growing gaps and forces it onto the chosen slot. It then hands off to
 * SetSelectActive, which calls the Init callback after the blink.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static com.bribevex.ManagerMediator;
using com.bribevex.SDK;

public class LotteryControl : MonoBehaviour
{
    public GameObject[] Selects;
    public bool Spinning = false;
    public AnimationCurve AnimationCurve;

    private int _index;
    private int _currentIndex;
    private int _totalCount;
    private Action<int> _endAction;

    /// <summary>
    /// 初始化转盘
    /// </summary>
    /// <param name="totalCount">转盘内容总数</param>
    public void Init(int totalCount, Action<int> endAction = null)
    {
        _endAction = endAction;

        _totalCount = totalCount;

        //默认选中第一个
        _currentIndex = 0;
        for (int i = 0; i < Selects.Length; i++)
        {
            GameObjectHelper.SetActiveSilent(Selects[i], _currentIndex % _totalCount == i);
        }
    }

    public void StartTurn(int randomTime, int index)
    {
        if (Spinning) return;

        _index = index;

        // Steps needed to land on index after randomTime full laps; the extra lap keeps the count
        // positive when index is behind the current slot. For example, totalCount 8, current 5,
        // index 2 and randomTime 2 give 8 + 16 + 2 - 5 = 21, and (5 + 21) % 8 = 2.
        var maxIndex = (_currentIndex == index ? 0 : _totalCount) + _totalCount * randomTime + index - _currentIndex;
        
        StartCoroutine(SpinTheWheel(randomTime, maxIndex));
    }

    IEnumerator SpinTheWheel(float randomTime, int maxIndex)
    {
        Spinning = true;
        float timer = 0;
        var preSelectTime = SystemTimeManager.ServerTime;
        while (timer < randomTime)
        {
            //每一格需要一帧进行展示,大概60帧/S,每一格应该为 0.017s
            if (_currentIndex <= maxIndex && SystemTimeManager.ServerTime - preSelectTime > timer)
            {
                for (int i = 0; i < Selects.Length; i++)
                {
                    GameObjectHelper.SetActiveSilent(Selects[i], _currentIndex % _totalCount == i);
                }
                _currentIndex++;
                preSelectTime = SystemTimeManager.ServerTime;
            }
            timer = randomTime / maxIndex * _currentIndex;
            //不能跳出，必须每一帧都展示一次
            yield return null;
        }

        _currentIndex = _index;
        for (int i = 0; i < Selects.Length; i++)
        {
            GameObjectHelper.SetActiveSilent(Selects[i], _currentIndex % _totalCount == i);
        }

        SetSelectActive();
    }
    private void SetSelectActive()
    {
        var i = 0;
        var b = true;
        TaskQueueManager.StopGroup("SelectActive");
        TaskQueueManager.LoopAction(() =>
        {
            i++;
            b = !b;
            GameObjectHelper.SetActiveSilent(Selects[_index], b);

            // The fifth toggle ends the blink and only then clears Spinning, so StartTurn stays
            // blocked until the blink is over.
            if(i == 5)
            {
                Spinning = false;
                TaskQueueManager.StopGroup("SelectActive");
                _endAction?.Invoke(_index);
            }
        }, () =>
        {
            return 0.2f;
        }, false, "SelectActive", 6);
    }
}
