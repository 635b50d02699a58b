/*
 * Drives a loading screen. When isloadLevel is set it loads scene index 3 asynchronously. It
 * replaces the tip text every fChangeTime seconds and fades a row of dot sprites in one by one,
 * then out in reverse order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LevelLoading : MonoBehaviour
{
	private int pointIndex = 0;
	public string fontColor = "[ff7b5c]";
	public List<UISprite> PointSpr = new List<UISprite>();
	public bool isloadLevel = true;
	public float fChangeTime = 3;
	public UILabel TipLab;
	float curTime = 0;
	AsyncOperation async = null;
	private bool isAdd = true;
	void Start()
	{
		if (isloadLevel)
		{
			StartCoroutine(loadScene());
		}
	}

	IEnumerator loadScene()
	{
		// Waiting a frame lets the loading screen draw before the load starts.
		yield return new WaitForEndOfFrame();
		async = Application.LoadLevelAsync(3);
		yield return async;
	}

	void OnEnable()
	{
		curTime = fChangeTime;
		if (TipLab)
		{
			TipLab.text = fontColor + TipsManager.GetInit().GetTip();
		}
	}

	void Update()
	{
		curTime -= Time.deltaTime;
		if (curTime <= 0)
 		{
 			OnEnable();
 		}
		if (isAdd)
		{
			// Alpha moves by 2 per second, so each dot takes about half a second; PointSpr must
			// not be empty, since Update indexes it every frame.
			PointSpr[pointIndex].alpha += Time.deltaTime * 2;
			if (PointSpr[pointIndex].alpha >= 1)
			{
				pointIndex++;
				if (pointIndex >= PointSpr.Count)
				{
					pointIndex = PointSpr.Count - 1;
					isAdd = false;
				}
			}
		}
		else
		{
			PointSpr[pointIndex].alpha -= Time.deltaTime * 2;
			if (PointSpr[pointIndex].alpha <= 0)
			{
				pointIndex--;
				if (pointIndex < 0)
				{
					pointIndex = 0;
					isAdd = true;
				}
			}
		}
	}
}
