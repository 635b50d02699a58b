/*
 * Sets fixed texts and wires the close and comment buttons in Start. Close deletes the panel,
 * while the comment button only deactivates it and activates the comment detail panel.
 */
using UnityEngine;

public class CommentOn : MonoBehaviour
{
	public UILabel m_Label_PrizeNum;
	public UILabel m_Label_Title;
	public UILabel m_Label_ToComment;
	public GameObject m_Button_Close;
	public GameObject m_Button_ToComment;
	
	// Use this for initialization
	void Start ()
	{
		m_Label_PrizeNum.text = "×100";
		m_Label_Title.text = "给五星好评得奖励！";
		m_Label_ToComment.text = "如何评论";
		UIEventListener.Get(m_Button_Close).onClick = ToClose;
		UIEventListener.Get(m_Button_ToComment).onClick = ToComment;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void ToClose(GameObject go)
	{
		Base.GetInit().DeleteWindow("Panel-CommentOn");
	}

	void ToComment(GameObject go)
	{
		Base.GetInit().GetWindow("Panel-CommentOn").SetActive(false);
		Base.GetInit().GetWindow("Panel-CommentDetail").SetActive(true);
	}
}
