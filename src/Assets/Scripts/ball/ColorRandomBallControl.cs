/*
 * Scrolls the material's texture along v by 0.005 every frame while the object is active, which
 * gives a moving colour pattern whose speed depends on frame rate.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using com.bribevex.Common;
using com.bribevex.Context.Game3D;
using static com.bribevex.ManagerMediator;


/**
 * 随机颜色的姿势
 */

public class ColorRandomBallControl : MonoBehaviour
{
	private void Start()
	{
		
	}
    private void Update()
    {
        if (gameObject.active)
        {
            Vector2 vv = this.gameObject.GetComponent<Renderer>().material.mainTextureOffset;
            this.gameObject.GetComponent<Renderer>().material.mainTextureOffset = new Vector2(vv.x, vv.y + 0.005f);
        }
    }
	
}
