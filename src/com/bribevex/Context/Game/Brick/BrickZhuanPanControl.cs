/*
 * Spins a wheel in slot-sized steps and stops it on a chosen slot. Init stores the finish callback
 * and resets rotation; StartTurn computes the final angle and starts the coroutine, which snaps
 * rotation slot by slot as the curve advances, then sets the exact final angle and reports the
 * index.
 */
using System.Collections;
using UnityEngine;

namespace com.bribevex.Context.Game.Brick
{
    public class BrickZhuanPanControl : MonoBehaviour
    {
        public bool Spinning;
        public AnimationCurve AnimationCurve;

        private int _index;
        private int _count;
        private float _everyAngle;
        private float _currentIndex;
        private System.Action<int> _endAction;

        public void Init(System.Action<int> endAction = null)
        {
            _endAction = endAction;
            transform.eulerAngles = Vector3.zero; _currentIndex = 0;
        }

        public void StartTurn(int randomTime, int index, int count)
        {
            if (Spinning) return;
            _index = index;
            _count = count;
            _everyAngle = 360f / count;
            // With randomTime 3, index 2, count 8, each slot is 45 degrees and the target is -1080
            // - 90 = -1170.
            var maxAngle = -360 * randomTime - index * _everyAngle;
            StartCoroutine(SpinTheWheel(randomTime, maxAngle));
        }

        IEnumerator SpinTheWheel(float time, float maxAngle)
        {
            Spinning = true;
            float timer = 0.0f;
            var startAngle = transform.eulerAngles.z;
            var lastEuler = startAngle;

            while (timer < time)
            {
                // A step happens only once the curve-scaled target is a full slot away from the
                // last snapped angle.
                if (System.Math.Abs((maxAngle - startAngle) * AnimationCurve.Evaluate(timer / time) - lastEuler) >= _everyAngle)
                {
                    lastEuler = -_currentIndex * _everyAngle;
                    transform.eulerAngles = new Vector3(0, 0, lastEuler);
                    _currentIndex++;

                    if (_currentIndex >= _count)
                    {
                        _currentIndex = 0;
                    }
                }
                // The 1.2 factor ends the loop after about time / 1.2 seconds.
                timer += Time.deltaTime * 1.2f;
                yield return null;
            }

            _currentIndex = _index;
            transform.eulerAngles = new Vector3(0, 0, maxAngle);

            Spinning = false;
            _endAction?.Invoke(_index);
        }
    }
}
