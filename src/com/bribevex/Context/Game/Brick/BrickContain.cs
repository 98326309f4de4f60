/*
 * Watches colliders named "Box" inside this trigger and ends the game once one of them has stayed
 * for more than two seconds. The timestamp is kept on the BrickCube of the collider's parent, so
 * each brick is timed on its own.
 */
using UnityEngine;

namespace com.bribevex.Context.Game.Brick
{
    public class BrickContain : MonoBehaviour
    {
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        /// <summary>
        /// Records when the brick entered on its BrickCube; the stay handler reads this value.
        /// </summary>
        void OnTriggerEnter(Collider other)
        {
            if (other.name == "Box")
            {
                other.transform.parent.GetComponent<BrickCube>().EnterDeadLine = Time.time;
            }
        }

        void OnTriggerStay(Collider other)
        {
            if (other.name == "Box")
            {
                var cube = other.transform.parent.GetComponent<BrickCube>();
                // A zero stamp means no entry is being timed, because the exit handler resets it
                // to 0.
                if (cube.EnterDeadLine == 0)
                {
                    return;
                }
                if (Time.time - cube.EnterDeadLine > 2)
                {
                    BrickManager.Instance.GameOver();
                }
            }
        }

        void OnTriggerExit(Collider other)
        {
            if (other.name == "Box")
            {
                other.transform.parent.GetComponent<BrickCube>().EnterDeadLine = 0;
            }
        }
    }
}
