/*
 * Forms one clickable entry of the fire panel: it keeps the index given by SetIndex, reports it to
 * m_Target_Obj as Select on click, and on ShowEffect swaps its normal object for the effect object
 * for one second.
 */
using UnityEngine;
using Newtonsoft.Json.Linq;

public class NewYear_Cracker_Element : MonoBehaviour
{
    public GameObject m_Target_Obj;
    private int m_nIndex;
    public GameObject m_Cracker_Obj;
    public GameObject m_Effect_Obj;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void SetIndex(int nIndex) {
        m_nIndex = nIndex;
    }

    void OnClick() {    
        m_Target_Obj.SendMessage("Select", m_nIndex, SendMessageOptions.DontRequireReceiver);
    }

    void ShowEffect() {
        m_Cracker_Obj.SetActive(false);
        m_Effect_Obj.SetActive(true);
        Invoke("ToNormal", 1.0f);
    }

    void ToNormal() {
        m_Cracker_Obj.SetActive(true);
        m_Effect_Obj.SetActive(false);
    }
}
