/*
 * At startup, points the reference tile atlas at an HD or SD replacement loaded from Resources and
 * chosen by screen width; it is skipped in the Editor while disableInEditor is set.
 */
using UnityEngine;
public class AtlasSwitch : MonoBehaviour {
	
	public UIAtlas ReferenceAtlasTiles;
	GameObject ReplacementAtlasTiles;
	
	public bool disableInEditor = true;
	public int HDResolutionCutOff = 920;
	
	void Awake() {
		//change atlases not in Editor (for performance)
		if (disableInEditor && Application.isEditor) {
			return;
		}
		int height = Screen.height;
		int width = Screen.width;
		// Only width is compared: with the default 920, a 920 px wide screen gets HD and a 919 px
		// one gets SD.
		if (width >= HDResolutionCutOff) {
			ReplacementAtlasTiles = Resources.Load("Atlases/HD/TilesHD") as GameObject;
		} else {
			ReplacementAtlasTiles = Resources.Load("Atlases/SD/TilesSD") as GameObject;
		}
		
		ReferenceAtlasTiles.replacement = ReplacementAtlasTiles.GetComponent<UIAtlas>();
	}
}
