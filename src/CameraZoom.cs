/*
 * Turns a two-finger gesture into zoom, in game mode only, by changing the main camera's field of
 * view. Each frame in which both touches moved, it compares finger spacing with last frame's and
 * checks each finger's speed. It then widens or narrows the view by speed degrees, clamped to
 * 15-90.
 */
using UnityEngine;

public class CameraZoom : MonoBehaviour {
	public int speed=4;
	public float MINSCALE = 2.0f;
	public float MAXSCALE = 5.0f;
	public float minPinchSpeed = 5.0f;
	public float varianceInDistances = 5.0f;
	private float touchDelta = 0.0f;
	private Vector2 prevDist = new Vector2 (0, 0);
	private Vector2 curDist = new Vector2 (0, 0);
	private float speedTouch0 = 0.0f;
	private float speedTouch1 = 0.0f;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(AppScript.appMode == AppMode.Game)
		{
			if (Input.touchCount == 2) 
			{
				if(Input.GetTouch(0).phase == TouchPhase.Moved)
				{
					if(Input.GetTouch(1).phase == TouchPhase.Moved)
					{
						
						
					curDist = Input.GetTouch(0).position - Input.GetTouch(1).position;
					// Subtracting each touch's deltaPosition from its position gives where that
					// finger was last frame, so prevDist is the earlier spacing.
					prevDist = ((Input.GetTouch(0).position - Input.GetTouch(0).deltaPosition) - (Input.GetTouch(1).position - Input.GetTouch(1).deltaPosition));
					touchDelta = curDist.magnitude - prevDist.magnitude;
						
					// The result is pixels per second, compared against minPinchSpeed below.
					speedTouch0 = Input.GetTouch(0).deltaPosition.magnitude / Input.GetTouch(0).deltaTime;
					speedTouch1 = Input.GetTouch(1).deltaPosition.magnitude / Input.GetTouch(1).deltaTime;
						
						if (Camera.main.transform.position.y < AppScript.posCamMax.y)
						{
							if (Camera.main.transform.position.y > AppScript.posCamMin.y)
							{
									//alejar zoom
									if (touchDelta + varianceInDistances <= 1 && speedTouch0 > minPinchSpeed && speedTouch1 > minPinchSpeed ) {
										// With varianceInDistances at 5, this needs touchDelta of
										// -4 or less. For example, fingers closing by 6 px give
										// -6+5=-1.
										Camera.main.fieldOfView = Mathf.Clamp(Camera.main.fieldOfView + speed, 15, 90);
									}
						
									//acercar zoom
									if (touchDelta + varianceInDistances > 1 && speedTouch0 > minPinchSpeed && speedTouch1 > minPinchSpeed ) {
										// Any touchDelta above -4 lands here: a 3 px close gives
										// -3+5=2, which narrows the view.
										Camera.main.fieldOfView = Mathf.Clamp(Camera.main.fieldOfView - speed, 15, 90);
									}
							}
						}
					}
				}
			}
		}
	}
}
