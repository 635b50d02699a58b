/*
 * Draws a page indicator: it centres a row of nMaxPage background dots and lights the foreground
 * dot of the 1-based current page.
 */
using UnityEngine;
using System.Collections.Generic;

public class PageLogic_2 : MonoBehaviour {

	public List<GameObject> m_BG_List = new List<GameObject>();
	public List<GameObject> m_FG_List = new List<GameObject>();
  	private float ftUIScale = 0.0015625f;//获取宽适配下缩放值

	void SetPage(PageNumInfo info) {

        float offset = 40.0f * ftUIScale;
        Vector3 pos = this.transform.position;
        // offset is 40 * 0.0015625 = 0.0625, so with 5 pages x = 4 * -0.5 * 0.0625 = -0.125,
        // shifting the row left by half its span.
        pos.x = (info.nMaxPage - 1) * -0.5f * offset;
        this.transform.position = pos;

		for (int k = 0; k < m_BG_List.Count; k++) {
			if(k < info.nMaxPage){
				m_BG_List[k].SetActive(true);
			}else{
				m_BG_List[k].SetActive(false);
			}
		}

		for (int j = 0; j < m_FG_List.Count; j++) {
			if( j + 1 == info.nCurPage){
				m_FG_List[j].SetActive(true);
			}else{
				m_FG_List[j].SetActive(false);
			}
		}
	}
}
