/*
 * Shows one group of attire IDs on the fixed icon slots. When an icon is picked, it tells
 * Panel-1v1-Play to try that attire on and to select it.
 */
using System.Collections.Generic;
using UnityEngine;

// 1v1 一组服饰 (OneVsOne_Play 每组发来 5 件), 点选一件: 试穿并进入下一组
public class OneVsOne_Play_Element : MonoBehaviour
{
    public List<GameObject> m_IconList = new List<GameObject>();

    List<int> m_AttireList = new List<int>();

    void Reset(List<int> arr)
    {
        m_AttireList = arr;
        for (int i = 0; i < m_IconList.Count; i++)
        {
            GameObject obj = m_IconList[i];
            // Slots past the group size are hidden. With 3 IDs on 5 icons, icons 3 and 4 are
            // switched off and only icons 0 to 2 load a texture.
            obj.SetActive(i < arr.Count);
            if (i < arr.Count)
            {
                DownloadManager.GetInit().LoadTexture(arr[i], (Texture pic) => { obj.GetComponent<UITexture>().mainTexture = pic; });
            }
        }
    }

    void Pick(GameObject obj)
    {
        int nID = m_AttireList[m_IconList.IndexOf(obj)];
        Base.GetInit().GetWindow("Panel-1v1-Play").SendMessage("TryOn", nID, SendMessageOptions.DontRequireReceiver);
        Base.GetInit().GetWindow("Panel-1v1-Play").SendMessage("SelectOne", nID, SendMessageOptions.DontRequireReceiver);
    }
}
