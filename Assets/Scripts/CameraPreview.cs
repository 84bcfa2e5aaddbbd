/*
 * Shows and animates this object on start, then hides it and stops the animation on any touch, X/Y
 * axis or O button input, or after eight real seconds.
 */
using UnityEngine;

public class CameraPreview : MonoBehaviour {

	private float timeNow;
	
	// Use this for initialization
	void Start () {
		transform.gameObject.SetActiveRecursively(true);
		animation.Play();
		// Real time ignores Time.timeScale, so the timeout still runs while the game is paused.
		timeNow = Time.realtimeSinceStartup;
	}

	void Update()
	{
		if (Input.touchCount > 0 || CustomInputManager.GetAxis("X") != 0 || CustomInputManager.GetAxis("Y") != 0 || CustomInputManager.GetButton("O"))
        {
			transform.gameObject.SetActiveRecursively(false);
            animation.Stop();
			return;
		}

		if (Time.realtimeSinceStartup - timeNow > 8)
		{
			transform.gameObject.SetActiveRecursively(false);
            animation.Stop();
			return;
		}
	}
}
