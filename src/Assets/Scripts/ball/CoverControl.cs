/*
 * Hides this cover when a ball lands on it from above. A collision with an object whose name
 * contains Ball, Sphere or BombBall, and which sits higher than the cover, deactivates the cover;
 * contacts from below or the side leave it in place.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;
using com.bribevex.Common;
using com.bribevex.Context.Game3D.constants;
using com.bribevex.Context.Game3D;
using com.bribevex.Context.Game3D.manager;
using com.bribevex.Context.Game3D.responder;
using static com.bribevex.ManagerMediator;
using com.bribevex.ChannelSDK;

public class  CoverControl : MonoBehaviour
{
	private void Start()
	{
		
	}
    private void Update()
    {

    }
    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.name.Contains("Ball") || collision.gameObject.name.Contains("Sphere") || collision.gameObject.name.Contains("BombBall"))
        {
            if (collision.gameObject.transform.position.y > this.gameObject.transform.position.y){
                this.gameObject.SetActive(false);
            }
        }
    }
}
