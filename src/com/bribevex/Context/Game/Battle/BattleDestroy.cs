/*
 * Removes a battle cube through the BattleManager singleton once its collider leaves this trigger
 * volume.
 */
using UnityEngine;

namespace com.bribevex.Context.Game.Battle
{
    public class BattleDestroy : MonoBehaviour
    {
        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        void OnTriggerExit(Collider other)
        {
            if (other.tag == "Cube" && other.transform.parent.GetComponent<BattleCube>() != null)
            {
                // The parent object, which holds BattleCube, is passed rather than the collider's
                // own object.
                MonoSingleton<BattleManager>.Instance.CubeDesyroy(other.transform.parent.gameObject, true);
            }
        }
    }
}
