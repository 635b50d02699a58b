/*
 * Steps a guide overlay through an ordered list of cover objects. Reset sets the index to -1 and
 * calls Cover_Next, so step 0 shows first. Each Cover_Next shows only the object at the new index,
 * moves the guide particle to that step, and hides the whole overlay once the index passes the end
 * of the list. Escape also hides the overlay.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewbieCover : MonoBehaviour
{
    public List<GameObject> m_Cover_Obj_List = new List<GameObject>();

    /// <summary>
    /// Current step; -1 before the first Cover_Next, and equal to the list count once every step is
    /// done.
    /// </summary>
    private int m_nCover_Index = -1;

    public GameObject guidesParticleMove;//指示动画

    private GuidesParticleMove guidesMove;

	private void Start()
	{
	}

    private void Update()
    {
		if ( Input.GetKeyUp(KeyCode.Escape) )
		{
            gameObject.SetActive(false);
		}
	}

    private void Reset()
    {
        m_nCover_Index = -1;
        Cover_Next();
    }

    private void Cover_Next()
    {
        m_nCover_Index++;
        for (int i = 0; i < m_Cover_Obj_List.Count; i++)
        {
            if (m_nCover_Index == i)
            {
                m_Cover_Obj_List[i].SetActive(true);
            }
            else
            {
                m_Cover_Obj_List[i].SetActive(false);
            }
        }
        // Example: with 3 covers, the fourth call sets the index to 3, every cover is hidden and
        // the overlay deactivates. GuiderGoto below still receives 3.
        if (m_nCover_Index >= m_Cover_Obj_List.Count)
        {
            gameObject.SetActive(false);
        }
        // The component is fetched lazily on first use, so guidesParticleMove must be assigned
        // before any step advances.
        if (null == guidesMove)
        {
            guidesMove = guidesParticleMove.GetComponent<GuidesParticleMove>();
        }
        guidesMove.GuiderGoto(m_nCover_Index);

        DebugLogManager.Log("新手引导阶段：" + m_nCover_Index);
        
    }
}
