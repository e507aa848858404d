/*
 * Removes three or four random passengers at start. Once ParkOK runs, it sends the rest to the
 * parked road's targets two seconds apart. It then destroys its parent when every passenger is
 * inactive.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class BusParkMission : MonoBehaviour {
	public List<DancePeople> list;
	public BusRoadInfo info;
	private int nowindex;
	private bool detect;
	// Use this for initialization
	void Start () {
		
		// The integer max is exclusive, so 3 or 4 are removed, and the list must hold more than
		// that.
		int removeCount = Random.Range(3,5);
		for(int i=0;i<removeCount;i++)
		{
			int index = Random.Range(0,list.Count);
			Destroy(list[index].gameObject);
			list.RemoveAt(index);
		}
	}
	
	private void ParkOK(GameObject obj)//在这里播放开门动画。
	{
		detect = true;
		info = obj.GetComponent<BusRoadInfo>();
		list[nowindex].WalkToTarget(info.list);
		UITween.ShowTween("OpenBusDoor");
		Invoke("NextPeople",2f);
		transform.localScale = Vector3.zero;
	}
	
	private void NextPeople()
	{
		nowindex ++;
		if(nowindex < list.Count)
		{
			list[nowindex].WalkToTarget(info.list);
			Invoke("NextPeople",2f);
		}
	}
	
	void Update()
	{
		if(!detect)
			return;		
		
		// This runs each frame after parking; any active passenger defers the teardown.
		for(int i=0;i<list.Count;i++)
		{
			if(list[i].gameObject.activeSelf == true)
				return;
		}
		
		Destroy(transform.parent.gameObject);
		UITween.HideTween("OpenBusDoor2");
		NotificationCenter.DefaultCenter.PostNotification(this,"BusPeopleGoInOver");
	}
}
