/*
 * Once per second while enabled, looks up the cloth discount activity and either shows a sign and
 * a label built around its flag value, or hides them. The public static m_nAbate holds the current
 * discount number, falling back to 10 when no such activity is found.
 */
using UnityEngine;

public class AttireAbate : MonoBehaviour {

    public GameObject m_Abate_Sign;
    public static int m_nAbate = 10;
	public UILabel m_Label_Abate;

    void Start()
    {
    }

    void Update()
    {

    }

    void OnEnable()
    {
        InvokeRepeating("ShowAbate", 0f, 1f);
    }

    void OnDisable()
    {
        CancelInvoke("ShowAbate");
    }

    void ShowAbate()
    {
        //1.1添加刷新华服折扣
        ActivityCtx findAgio =
            ActivitiesHelper.InStance().FindActivity(EAcitivityType.EActivity_ClothAgio);

        if (findAgio == null)
        {
            m_Abate_Sign.SetActive(false);
            m_Label_Abate.text = string.Empty;
            // 10 is the no-discount value, kept whenever the activity is absent.
            m_nAbate = 10;
        }
        else
        {
            m_Abate_Sign.SetActive(true);
			m_Label_Abate.text = "全场";
            m_Label_Abate.text += findAgio.flag;
            m_Label_Abate.text += "折";
            // int.Parse throws on a non-numeric flag, after the label has already been updated.
            m_nAbate = int.Parse(findAgio.flag);
        }
    }
}
