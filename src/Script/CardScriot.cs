using UnityEngine;

public class CardScriot : MonoBehaviour {
	public GameObject cardCamera;
	// Use this for initialization
	void Start () {
		// Off then on makes the camera's components rerun OnDisable and OnEnable at start.
		cardCamera.SetActive(false);
		cardCamera.SetActive(true);
	}
}
