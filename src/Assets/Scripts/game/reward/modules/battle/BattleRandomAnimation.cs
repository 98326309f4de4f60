/*
 * Plays a randomly chosen child Animation about every 1.2 to 1.5 seconds. Start keeps only
 * children whose GameObject is active at that moment. Update schedules each next play from the
 * previous due time, not from the current time.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleRandomAnimation: MonoBehaviour
{
	private Animation[] animations;

	private List<Animation> animationsCache = new List<Animation>();

	private int count;

	private float intervalDelay;

	private float nextTime;

	void Start()
	{
		animations = GetComponentsInChildren<Animation>(true);
		for(int i=0;i<animations.Length;i++)
		{
			if(animations[i].gameObject.active)
			{
				animationsCache.Add(animations[i]);
			}
		}
		Debug.Log(animationsCache.Count);
		nextTime=Time.time;
	}


	void Update()
	{
		if(Time.time>nextTime)
		{
			int index=Random.Range(0,animationsCache.Count);
			animationsCache[index].Play();
			nextTime+=UnityEngine.Random.Range(1.2f,1.5f);
		}
	}
}
