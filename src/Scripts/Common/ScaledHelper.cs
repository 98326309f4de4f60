/*
 * Gives a UI element a press effect. A pointer down scales its RectTransform to scale on x and y,
 * and a release sets it to Endscale rather than back to 1. Start assigns both listener delegates
 * rather than adding to them.
 */
using UnityEngine;
using com.bribevex.SDK.UI;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(EventTriggerListener))]
[RequireComponent(typeof(Image))]
public class ButtonScaleHelper : MonoBehaviour {
		
	private EventTriggerListener trriger;
	private RectTransform rectTran;
	public float scale=0.8f;
	public float Endscale=0.9f;

	void Start () 
	{
		trriger=GetComponent<EventTriggerListener>();
		rectTran=GetComponent<RectTransform>();
		trriger.OnDownDelegate=(GameObject go,PointerEventData evt)=>
		{
			rectTran.localScale=new Vector3(scale,scale,1.0f);

		};
		trriger.OnUpDelegate=delegate(GameObject go,PointerEventData eventData)
		{
			rectTran.localScale=new Vector3(Endscale,Endscale,1.0f);
		};
	}

}
