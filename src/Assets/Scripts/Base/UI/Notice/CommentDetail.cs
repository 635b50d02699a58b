using UnityEngine;

public class CommentDetail : MonoBehaviour
{
	public GameObject mButtonClose;

	// Use this for initialization
	void Start ()
	{
		UIEventListener.Get(mButtonClose).onClick = Close;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void Close(GameObject go)
	{
		// Only hides the window; it is not deleted, so reopening reuses it.
		Base.GetInit().GetWindow("Panel-CommentDetail").SetActive(false);
	}
}
