/*
 * Plays a splash animation on the imgStart sprite and its imgShadow copy, then leaves the screen
 * after the start button is pressed. Start caches both sprites and their scale, rotation and
 * transform tweens, and plays scale and transform with rotation off. A btnStart click sets
 * pressed. From then on, Update calls StopTween every frame, which parks both sprites at the
 * origin and switches to rotation. After one second of accumulated frame time it changes UI mode:
 * to a message screen on the first run, otherwise to the main menu.
 */
using UnityEngine;

public class MenuSplash : MonoBehaviour {

	public static TweenScale tweenS = null;
	private float timeLapsed = 0;
	private bool pressed = false;
	UISprite imgHome;
	public static TweenRotation tweenR;
	public static TweenTransform tweenT;

	//Sombra
	UISprite imgShadow;
	public static TweenScale tweenShadowS;
	public static TweenRotation tweenShadowR;
	public static TweenTransform tweenShadowT;
	// Use this for initialization
	void Start () {
		imgHome = GameObject.Find ("imgStart").GetComponent<UISprite> ();
		tweenS = GameObject.Find ("imgStart").GetComponent<TweenScale> ();
		MenuSplash.tweenR = GameObject.Find ("imgStart").GetComponent<TweenRotation>();
		MenuSplash.tweenT = GameObject.Find ("imgStart").GetComponent<TweenTransform> ();


		imgShadow = GameObject.Find ("imgShadow").GetComponent<UISprite> ();
		MenuSplash.tweenShadowS = GameObject.Find ("imgShadow").GetComponent<TweenScale>();
		MenuSplash.tweenShadowR = GameObject.Find ("imgShadow").GetComponent<TweenRotation>();
		MenuSplash.tweenShadowT = GameObject.Find ("imgShadow").GetComponent<TweenTransform> ();

		StartTween ();
	}	
	public void StartTween(){

		// Rotation stays off so only scaling and moving play during the intro; StopTween turns
		// rotation on and stops the other two.
		tweenR.enabled = false;
		tweenShadowR.enabled = false;

		tweenS.enabled = true;
		tweenS.PlayForward ();
		tweenShadowS.enabled = true;
		tweenShadowS.PlayForward ();

		tweenT.enabled = true;
		tweenT.PlayForward ();
		tweenShadowT.enabled = true;
		tweenShadowT.PlayForward ();
	}
	public void StopTween(){
		tweenS.enabled = false;
		tweenT.enabled = false;
		imgHome.transform.localPosition = new Vector3(0,0,0);

		tweenShadowS.enabled = false;
		tweenShadowT.enabled = false;
		imgShadow.transform.localPosition = new Vector3(0,0,0);
			
		tweenR.enabled = true;
		tweenR.PlayForward ();

		tweenShadowR.enabled = true;
		tweenShadowR.PlayForward ();
		}
	// Update is called once per frame
	void Update () {
		if (pressed ) {
			StopTween();
			// Adds the frame time, so the wait is one second whatever the frame rate.
			timeLapsed+= Time.deltaTime;
			if(timeLapsed>=1){
				pressed = false;
				// The first run shows an info message and clears primeraVez, so later presses go
				// straight to the main menu.
				if(AppScript.primeraVez){
					AppScript.menuMensaje.modo = MsgMode.Gracias;
					AppScript.primeraVez = false;
					AppScript.menuMensaje.tipoIcono = IconoMensaje.Info;
					AppScript.SetUIMode (UIMode.Msg,false);
				}else{
					AppScript.SetUIMode (UIMode.Main,false);
				}
			}
			
		}
			
			
	}

	public void MyClickFunction () {
		switch (UIButton.current.name) {
		case "btnStart":
			pressed = true;
			break;
		default:
			break;
		}
	}
}
