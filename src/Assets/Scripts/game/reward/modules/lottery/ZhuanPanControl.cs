/*
 * Rotates the attached transform like a prize wheel that jumps one slot at a time, then lands on a
 * given slot. StartTurn sets the slot width and target angle and launches SpinTheWheel.
 * SpinTheWheel keeps Spinning true while it runs, so further StartTurn calls are ignored until it
 * has set the final angle and invoked the Init callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class ZhuanPanControl : MonoBehaviour
{
    public bool Spinning = false;
    public AnimationCurve AnimationCurve;

    private int _index;
    private int _count;
    private float _everyAngle;
    private float _currentIndex;
    private Action<int> _endAction;

    /// <summary>
    /// 初始化转盘
    /// </summary>
    public void Init(Action<int> endAction = null)
    {
        _endAction = endAction;
        transform.eulerAngles = Vector3.zero;
        _currentIndex = 0;        
    }

    public void StartTurn(int randomTime, int index, int count)
    {
        if (Spinning) return;

        _index = index;
        _count = count;

        _everyAngle = 360 / (float)count;

        // For example, randomTime 2, index 3 and count 6 give -720 - 180 = -900 degrees.
        var maxAngle = -360 * randomTime - index * _everyAngle;
        
        StartCoroutine(SpinTheWheel(randomTime, maxAngle));
    }

    IEnumerator SpinTheWheel(float time, float maxAngle)
    {
        Spinning = true;
        float timer = 0;
        float startAngle = transform.eulerAngles.z;
        float lastAngle = startAngle;
        while (timer < time)
        {
            var diffAngle = Math.Abs((maxAngle - startAngle) * AnimationCurve.Evaluate(timer / time) - lastAngle);
            //一格一个像素，判断异常可以通过，这个值判断
            if (diffAngle >= _everyAngle)
            {
                lastAngle = -_currentIndex * _everyAngle;
                transform.eulerAngles = new Vector3(0, 0, lastAngle);
                _currentIndex++;
                if (_currentIndex >= _count)
                {
                    _currentIndex = 0;
                }
            }
            // Time runs 1.2 times faster than real time, so the spin lasts randomTime / 1.2
            // seconds, which is 2.5 s for 3.
            timer += Time.deltaTime * 1.2f;

            yield return null;
        }

        _currentIndex = _index;
        transform.eulerAngles = new Vector3(0, 0, maxAngle);
        Spinning = false;
        _endAction?.Invoke(_index);
    }
}
