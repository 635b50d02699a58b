/*
 * Moves the object at m_ftSpeed world units per second toward the guide point chosen by
 * GuiderGoto, starting from its position at Awake. An index outside m_Point_List hides the object.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuidesParticleMove : MonoBehaviour
{
    public List<GameObject> m_Point_List = new List<GameObject>();   //每个引导阶段指示动画的位置
    public float m_ftSpeed = 2.0f;

    private Vector3 m_Dest;

    private void Awake()
    {
        m_Dest = transform.position;
    }

    //指示动画移到第nIndex个引导阶段, 没有对应位置则隐藏
    public void GuiderGoto(int nIndex)
    {
        if (nIndex < 0 || nIndex >= m_Point_List.Count)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
        m_Dest = m_Point_List[nIndex].transform.position;
    }

    private void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, m_Dest, m_ftSpeed * Time.deltaTime);
    }
}
