/*
 * Runs the shop scene. Each frame it may spawn a random NPC prefab at one of two entries, walking
 * toward the other, at most once per m_ftNpcInterval seconds. Reset restarts the spawn timer and
 * hides all counters. It also reloads the floor and carpet prefabs from the IDs in ShopHelper and
 * shows the advance-order NPC only when an order ID is set. OnEnable and OnDisable report entering
 * and leaving the scene to StatAgent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class AinShop : MonoBehaviour {

	public GameObject m_Entry_0;
	public GameObject m_Entry_1;
	public GameObject m_In_0;
	public GameObject m_In_1;
	public GameObject m_Out_0;
	public GameObject m_Out_1;
	public GameObject m_CounterLeft;
	public GameObject m_CounterRight;
	public GameObject m_Floor_Point;
	GameObject m_Floor_Obj;
	public GameObject m_Carpet_Point;
	GameObject m_Carpet_Obj;
	
	public GameObject m_AdvOrderNpc;

	public List<GameObject> m_NpcPrefab = new List<GameObject>();
	public List<GameObject> m_CounterList = new List<GameObject>();

	/// <summary>
	/// Starting an hour in the past makes the first Update pass the interval test and spawn at
	/// once.
	/// </summary>
	float m_ftLastNpcTime = -3600.0f;
	public float m_ftNpcInterval = 5.0f;
	void Update () {
		CreateNpc();
	}

	void CreateNpc()
	{
		if(m_ftLastNpcTime + m_ftNpcInterval < Time.time)
		{
			m_ftLastNpcTime = Time.time;
			// Both ranges exclude their maximum, so any prefab can be picked and a roll below 50
			// out of 0-99 is an even chance.
			int nNpcIndex = UnityEngine.Random.Range(0, m_NpcPrefab.Count);
			int bCome = UnityEngine.Random.Range(0, 100);
			if(bCome < 50)
			{
				GameObject npc = (GameObject)GameObject.Instantiate(m_NpcPrefab[nNpcIndex], m_Entry_0.transform.position, Quaternion.identity);
				npc.transform.parent = this.gameObject.transform;
				// This NPC starts at entry 0 and heads for entry 1 with direction 1; the other
				// branch mirrors it with 0.
				npc.GetComponent<NpcCtrl>().SetData(m_Entry_1.transform.position, 1);
			}
			else
			{
				GameObject npc = (GameObject)GameObject.Instantiate(m_NpcPrefab[nNpcIndex], m_Entry_1.transform.position, Quaternion.identity);
				npc.transform.parent = this.gameObject.transform;
				npc.GetComponent<NpcCtrl>().SetData(m_Entry_0.transform.position, 0);
			}
		}
	}

	void Reset()
	{
		// Setting the timer to now delays the next spawn by one full interval.
		m_ftLastNpcTime = Time.time;

		
		for(int i=0; i<m_CounterList.Count; i++)
		{
			m_CounterList[i].SetActive(false);
		}
		m_CounterLeft.SetActive(false);
		m_CounterRight.SetActive(false);

		SetFloor(ShopHelper.InStance().mFloorID);
		SetCarpet(ShopHelper.InStance().mCarpetID);

		SetAdvOrderNpc();
	}
	
	void SetAdvOrderNpc()
	{
		// The NPC is visible only while AinShopWindow.m_nAdvOrderID is nonzero.
		if(AinShopWindow.m_nAdvOrderID == 0)
		{
			m_AdvOrderNpc.SetActive(false);
		}
		else
		{
			m_AdvOrderNpc.SetActive(true);
		}
	}

	void SetFloor(int nID)
	{
		if(null != m_Floor_Obj)
		{
			// The old floor is destroyed before loading starts; the new one exists only once the
			// "floor-ID" prefab callback runs.
			Destroy(m_Floor_Obj);
			m_Floor_Obj = null;
		}
		DownloadManager.GetInit().LoadGameObject(string.Format("floor-{0}", nID), (prefab)=>
		                                         {
			m_Floor_Obj = (GameObject)GameObject.Instantiate(prefab, m_Floor_Point.transform.position, m_Floor_Point.transform.rotation);
			m_Floor_Obj.transform.parent = this.gameObject.transform;
		});
	}


	void SetCarpet(int nID)
	{
		if(null != m_Carpet_Obj)
		{
			Destroy(m_Carpet_Obj);
			m_Carpet_Obj = null;
		}
		// Same pattern as SetFloor, using a "carpet-ID" prefab placed at the carpet point and
		// parented to the shop.
		DownloadManager.GetInit().LoadGameObject(string.Format("carpet-{0}", nID), (prefab)=>
		                                         {
			m_Carpet_Obj = (GameObject)GameObject.Instantiate(prefab, m_Carpet_Point.transform.position, m_Carpet_Point.transform.rotation);
			m_Carpet_Obj.transform.parent = this.gameObject.transform;
		});
	}

	void OnEnable()
	{
		StatAgent.EntryScene("Dianpu");
	}

	void OnDisable()
	{
		StatAgent.QuitScene("Dianpu");
	}

	void Open_AdvOrderWindow()
	{
		Base.GetInit().GetWindow("Panel-AdvanceOrderWindow").SetActive(true);
		Base.GetInit().GetWindow("Panel-AdvanceOrderWindow").GetComponent<AdvanceOrderWindow>().SetData();
	}
}
