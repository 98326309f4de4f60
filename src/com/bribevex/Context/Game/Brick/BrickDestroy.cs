using UnityEngine;

namespace com.bribevex.Context.Game.Brick
{
	public class BrickDestroy : MonoBehaviour
	{
		// Start is called before the first frame update
		void Start()
		{
			
		}

		// Update is called once per frame
		void Update()
		{
			
		}

		/// <summary>
		/// A cube is destroyed when its collider leaves this trigger. Colliders tagged Cube whose
		/// parent has no BrickCube are ignored.
		/// </summary>
		private void OnTriggerExit(Collider other)
		{
			if(other.tag == "Cube" && other.transform.parent.GetComponent<BrickCube>()!=null)
			{
				MonoSingleton<BrickManager>.Instance.CubeDesyroy(other.transform.parent.gameObject, true);
			}
		}
	}
}
