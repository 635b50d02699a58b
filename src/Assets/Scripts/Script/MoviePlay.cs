/*
 * After a 1 s delay, sets the target frame rate to 24, plays the full-screen movie PianTou.mp4 on
 * a black background, then loads scene index 1.
 */
using UnityEngine;


public class MoviePlay : MonoBehaviour {
    void Start()
    {
        Application.targetFrameRate = 24; //帧率
        Invoke("PlayMovie", 1.0f);
    }

    void OnGUI()
    {
        GUILayout.Label(".", new GUILayoutOption[0]);
    }

    void PlayMovie()
    {
        // With CancelOnInput, the player can skip the movie by touching the screen; scene 1 is
        // loaded after the call returns.
        Handheld.PlayFullScreenMovie("PianTou.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput, FullScreenMovieScalingMode.AspectFit);
        Application.LoadLevel(1);
    }


}
