/*
 * Tracks the first touch. It stores the start position on Began, and on Ended compares vertical
 * and horizontal travel with minSwipeDistY and minSwipeDistX. It takes the sign of each, with up
 * and right positive.
 */
using UnityEngine;

public class SwipeDetection : MonoBehaviour {

	public float minSwipeDistY;
	public float minSwipeDistX;

	private Vector2 startPos;

	void Update () {

		if (Input.touchCount > 0){
		
		Touch touch = Input.touches[0];

		switch (touch.phase){
			case TouchPhase.Began:

				startPos = touch.position;
				break;


			case TouchPhase.Ended:

				// The magnitude of a vector with one nonzero axis equals the absolute difference,
				// so 300 to 100 gives 200.
				float swipeDistVertical = (new Vector3(0, touch.position.y, 0) - new Vector3(0, startPos.y, 0)).magnitude;

				if (swipeDistVertical > minSwipeDistY){

					float swipeValue = Mathf.Sign(touch.position.y - startPos.y);

					if (swipeValue > 0){
					}

					else if (swipeValue < 0){
					}
				}

				float swipeDistHorizontal = (new Vector3(touch.position.x , 0, 0) - new Vector3(startPos.x, 0, 0)).magnitude;

				// Each axis is tested on its own, so a diagonal swipe can pass both thresholds.
				if (swipeDistHorizontal > minSwipeDistX){

					float swipeValue = Mathf.Sign(touch.position.x - startPos.x);

					if (swipeValue > 0){
					}
				
					else if (swipeValue < 0){
					}
				}

				break;
		
				}
		}
	}
}
