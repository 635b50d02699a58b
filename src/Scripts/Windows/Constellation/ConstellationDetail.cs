/*
 * Fills the detail panel's title and body text each time it is enabled; Close sends ScaleEnd to
 * its own object, then deletes the panel by name half a second later.
 */
using UnityEngine;

public class ConstellationDetail : MonoBehaviour
{
    public UILabel m_Label_Title;
    public UILabel m_Label_Content;

    void Start ()
    {
    }

    void Update ()
    {
    }

    void OnEnable()
    {
        m_Label_Title.text = "活动详情";
        m_Label_Content.text = "“星辰之光”是用来兑换星座套装所需收集的材料，可以通过做任务获得，获得条件只需要达成C级评价及以上即可。\n        “星辰之光”的每日获得数量上限为各30个。\n        小伙伴们加油刷哦~偷偷告诉你们一声，“梦幻美团”活动说不定会看到你们想要的东西~";
    }

    void Close()
    {
        SendMessage("ScaleEnd", SendMessageOptions.DontRequireReceiver);
        Invoke("To_Delete", 0.5f);
    }

    void To_Delete()
    {
        Base.GetInit().DeleteWindow("Panel-ConstellationDetail");
    }
}
