/*
 * Destroys its GameObject once LifeTime seconds of enabled time have passed since the latest
 * OnEnable.
 */
using UnityEngine;

namespace com.bribevex.SDK
{
    /// <summary>
    /// 生命周期组件：每次启用后经过LifeTime秒销毁所在的对象（LifeTime不大于0时不销毁），禁用期间不会销毁
    /// </summary>
    public class LifeTimeHelper : MonoBehaviour
    {
        /// <summary>
        /// 存活的秒数
        /// </summary>
        public float LifeTime;

        private float _elapsedTime;

        private void OnEnable()
        {
            // A disable followed by a re-enable starts the count over: with LifeTime 2, the object
            // goes about two seconds after its last enable.
            _elapsedTime = 0;
        }

        private void Update()
        {
            if (LifeTime <= 0)
            {
                return;
            }

            _elapsedTime += Time.deltaTime;
            if (_elapsedTime >= LifeTime)
            {
                Destroy(gameObject);
            }
        }
    }
}
