using UnityEngine;

/// <summary>
/// Drags the main camera with finger 0 while in game mode; any touch ending releases the drag.
/// </summary>
public class CameraMove : MonoBehaviour {
	private Vector2 ScrollTouchOrigin = Vector2.zero;
	/// <summary>
	/// Starts at 0, so a move from finger 0 is accepted before any Began is seen.
	/// </summary>
	int touchBound;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(AppScript.appMode == AppMode.Game)
		{
			foreach (Touch touch in Input.touches)
			{
				if (touch.phase == TouchPhase.Began && touch.fingerId == 0 )
				{
					touchBound = touch.fingerId;
					ScrollTouchOrigin = touch.position;
				}
				else if (touch.phase == TouchPhase.Ended){
					touchBound = -1;
					ScrollTouchOrigin = Vector2.zero;
				}else if ( (touch.phase == TouchPhase.Moved) && (touch.fingerId == touchBound))
				{
					Vector3 CamActualPosition = Camera.main.transform.position;
					// 0.001 per pixel of drag; e.g. a 100 px swipe moves 0.1 units. The y term is 0,
					// so a drag adds no height of its own.
					Vector3 moveCamera = new Vector3(touch.deltaPosition.x * 0.001f,0f,touch.deltaPosition.y * 0.001f);
					// Moves only while x and z are strictly inside the posCamMin-posCamMax bounds.
					if(Camera.main.transform.position.x > AppScript.posCamMin.x)
					{
						if (Camera.main.transform.position.x < AppScript.posCamMax.x ) 
						{
							if (Camera.main.transform.position.z > AppScript.posCamMin.z ) 
							{
								if (Camera.main.transform.position.z < AppScript.posCamMax.z ) 
								{
									Camera.main.transform.Translate(moveCamera);
								}
							}
						}
					}
				}
			}
		}
	}
}
