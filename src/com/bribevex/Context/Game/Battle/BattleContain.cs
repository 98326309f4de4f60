/*
 * Ends the battle when a cube stays inside this trigger for more than two seconds. A collider
 * named Box records its entry time on its parent's BattleCube. Each stay check compares the
 * elapsed time with 2 seconds, and leaving resets the time to 0.
 */
using UnityEngine;

namespace com.bribevex.Context.Game.Battle
{
    public class BattleContain : MonoBehaviour
    {
        void Start()
        {

        }

        void Update()
        {
        }

        private void OnTriggerEnter(Collider other)
        {
            if(other.name == "Box")
            {
                other.transform.parent.GetComponent<BattleCube>().EnterDeadLine = Time.time;
            }
        }


        private void OnTriggerStay(Collider other)
        {
            if (other.name == "Box")
            {
                var cube = other.transform.parent.GetComponent<BattleCube>();
                // A time of 0 means the cube is not being timed, since OnTriggerExit writes 0.
                if (cube.EnterDeadLine == 0)
                {
                    return;
                }
                // A cube that entered at 10.0 s ends the game on the first stay check after 12.0
                // s.
                if (Time.time - cube.EnterDeadLine > 2)
                {
                    BattleManager.Instance.GameOver();
                }
            }
        }

        private void OnTriggerExit(Collider other)
        {
            if (other.name == "Box")
            {
                other.transform.parent.GetComponent<BattleCube>().EnterDeadLine = 0f;
            }
        }
    }
}
