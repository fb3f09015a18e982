/*
 * Drives a six-seat player setup screen in which each seat shows a type sprite, a colour sprite,
 * their localized labels and a name input, all bound to the static AppScript.partida.Players list.
 * CargarComponentes finds every widget by its scene object name once. CargarPantalla then copies
 * type, colour and name from the players into those widgets, so the lookup must run first. Clicks
 * are routed by button name to the type or colour cycling methods, after which the whole screen is
 * redrawn; name input handlers write edited text back to the players.
 */
using UnityEngine;

public class MenuPlayers : MonoBehaviour {

	#region instancias
	UISprite
		imgPlayer1,
		imgColor1;
	UILabel
		lblColor1,
		lblTipo1;
	UISprite
		imgPlayer2,
		imgColor2;
	UILabel
		lblColor2,
		lblTipo2;
	UISprite
		imgPlayer3,
		imgColor3;
	UILabel
		lblColor3,
		lblTipo3;
	UISprite
		imgPlayer4,
		imgColor4;
	UILabel
		lblColor4,
		lblTipo4;
	GameObject goPlayer5;
	UISprite
		imgPlayer5,
		imgColor5;
	UILabel
		lblColor5,
		lblTipo5;
	GameObject goPlayer6;
	UISprite
		imgPlayer6,
		imgColor6;
	UILabel
		lblColor6,
		lblTipo6;
	/// <summary>
	/// Static, so these inputs can be read without an instance; each instance's first
	/// CargarComponentes call reassigns them.
	/// </summary>
	public static UIInput 
		txtPlayer1,
		txtPlayer2,
		txtPlayer3,
		txtPlayer4,
		txtPlayer5,
		txtPlayer6;
#endregion
	void Start () {
		CargarComponentes ();
	}
	public void CargarComponentes(){
		// The lookup runs only while imgPlayer1 is still unset, so later calls do nothing.
		// GameObject.Find returns only active objects, so every named object must be active when
		// this first runs, or GetComponent is called on null.
		if (imgPlayer1 == null) {
			imgPlayer1 = GameObject.Find("imgPlayer1").GetComponent<UISprite>();
			imgPlayer2 = GameObject.Find("imgPlayer2").GetComponent<UISprite>();
			imgPlayer3 = GameObject.Find("imgPlayer3").GetComponent<UISprite>();
			imgPlayer4 = GameObject.Find("imgPlayer4").GetComponent<UISprite>();
			imgPlayer5 = GameObject.Find("imgPlayer5").GetComponent<UISprite>();
			imgPlayer6 = GameObject.Find("imgPlayer6").GetComponent<UISprite>();
			imgColor1 = GameObject.Find ("imgColor1").GetComponent<UISprite> ();
			imgColor2 = GameObject.Find ("imgColor2").GetComponent<UISprite> ();
			imgColor3 = GameObject.Find ("imgColor3").GetComponent<UISprite> ();
			imgColor4 = GameObject.Find ("imgColor4").GetComponent<UISprite> ();
			imgColor5 = GameObject.Find ("imgColor5").GetComponent<UISprite> ();
			imgColor6 = GameObject.Find ("imgColor6").GetComponent<UISprite> ();
			
			txtPlayer1 = GameObject.Find ("txtPlayer1").GetComponent<UIInput> ();
			txtPlayer2 = GameObject.Find ("txtPlayer2").GetComponent<UIInput> ();
			txtPlayer3 = GameObject.Find ("txtPlayer3").GetComponent<UIInput> ();
			txtPlayer4 = GameObject.Find ("txtPlayer4").GetComponent<UIInput> ();
			txtPlayer5 = GameObject.Find ("txtPlayer5").GetComponent<UIInput> ();
			txtPlayer6 = GameObject.Find ("txtPlayer6").GetComponent<UIInput> ();

			// These checks cover a missing game or player list, but Players must still hold at
			// least six entries, since seats 1 to 6 read indices 0 to 5.
			if (AppScript.partida != null && AppScript.partida.Players != null) {
					txtPlayer1.value = AppScript.partida.Players[0].Nombre;
			}
			if (AppScript.partida != null && AppScript.partida.Players != null) {
				txtPlayer2.value = AppScript.partida.Players[1].Nombre;
			}
			if (AppScript.partida != null && AppScript.partida.Players != null) {
				txtPlayer3.value = AppScript.partida.Players[2].Nombre;
			}
			if (AppScript.partida != null && AppScript.partida.Players != null) {
				txtPlayer4.value = AppScript.partida.Players[3].Nombre;
			}
			if (AppScript.partida != null && AppScript.partida.Players != null) {
				txtPlayer5.value = AppScript.partida.Players[4].Nombre;
			}
			if (AppScript.partida != null && AppScript.partida.Players != null) {
				txtPlayer6.value = AppScript.partida.Players[5].Nombre;
			}

			lblColor1 = GameObject.Find ("subColor1").GetComponent<UILabel> ();
			lblColor2 = GameObject.Find ("subColor2").GetComponent<UILabel> ();
			lblColor3 = GameObject.Find ("subColor3").GetComponent<UILabel> ();
			lblColor4 = GameObject.Find ("subColor4").GetComponent<UILabel> ();
			lblColor5 = GameObject.Find ("subColor5").GetComponent<UILabel> ();
			lblColor6 = GameObject.Find ("subColor6").GetComponent<UILabel> ();
			lblTipo1 = GameObject.Find ("subTipo1").GetComponent<UILabel> ();
			lblTipo2 = GameObject.Find ("subTipo2").GetComponent<UILabel> ();
			lblTipo3 = GameObject.Find ("subTipo3").GetComponent<UILabel> ();
			lblTipo4 = GameObject.Find ("subTipo4").GetComponent<UILabel> ();
			lblTipo5 = GameObject.Find ("subTipo5").GetComponent<UILabel> ();
			lblTipo6 = GameObject.Find ("subTipo6").GetComponent<UILabel> ();
			
			// The seat 5 and 6 containers are kept so CargarPantalla can hide or show them. They
			// must be active at this point, because Find skips inactive objects.
			goPlayer5 = GameObject.Find ("Player5");
			goPlayer6 = GameObject.Find ("Player6");
		}
	}

	// Update is called once per frame
	void Update(){
	}
	#region eventosbuttons
	/// <summary>
	/// Shared by all twelve seat buttons: the pressed button's object name picks the action and the
	/// seat index, with btnTipoPlayerN and btnColorPlayerN mapping to index N-1. Any other name
	/// changes no data but still triggers the redraw.
	/// </summary>
	public void MyClickFunction () {
		switch (UIButton.current.name) {
			case "btnTipoPlayer1":
				CambiarTipoPlayer(0);
				break;
			case "btnTipoPlayer2":
				CambiarTipoPlayer(1);
				break;
			case "btnTipoPlayer3":
				CambiarTipoPlayer(2);
				break;
			case "btnTipoPlayer4":
				CambiarTipoPlayer(3);
				break;
			case "btnTipoPlayer5":
				CambiarTipoPlayer(4);
				break;
			case "btnTipoPlayer6":
				CambiarTipoPlayer(5);
				break;
			case "btnColorPlayer1":
				CambiarColorPlayer(0);
				break;
			case "btnColorPlayer2":
				CambiarColorPlayer(1);
				break;
			case "btnColorPlayer3":
				CambiarColorPlayer(2);
				break;
			case "btnColorPlayer4":
				CambiarColorPlayer(3);
				break;
			case "btnColorPlayer5":
				CambiarColorPlayer(4);
				break;
			case "btnColorPlayer6":
				CambiarColorPlayer(5);
				break;
		}
		// The redraw follows every click, so the sprites and labels show the value just changed.
		CargarPantalla ();
	}

	/// <summary>
	/// One handler per seat copies the edited input text into that player's name. These handlers
	/// index Players directly, so AppScript.partida must already hold six players.
	/// </summary>
	public void MyChangeFunction1 () {
			AppScript.partida.Players[0].Nombre = txtPlayer1.value;
		}
	public void MyChangeFunction2 () {
			AppScript.partida.Players[1].Nombre = txtPlayer2.value;
		}
	public void MyChangeFunction3 () {
			AppScript.partida.Players[2].Nombre = txtPlayer3.value;
		}
	public void MyChangeFunction4 () {
			AppScript.partida.Players[3].Nombre = txtPlayer4.value;
		}
	public void MyChangeFunction5 () {
			AppScript.partida.Players[4].Nombre = txtPlayer5.value;
		}
	public void MyChangeFunction6 () {
			AppScript.partida.Players[5].Nombre = txtPlayer6.value;
		}
#endregion
	/// <summary>
	/// Pushes the current player data into every widget. It needs CargarComponentes to have filled
	/// the fields, and AppScript.partida with its opciones and six players to exist.
	/// </summary>
	public void CargarPantalla(){
		//Mostrar Opciones de players
		if(AppScript.partida.opciones.tipoTablero == TipoTablero.sencillo){
			// On the simple board the fifth and sixth seat containers are switched off; any other
			// board type switches them back on.
			NGUITools.SetActive(goPlayer5,false);
			NGUITools.SetActive(goPlayer6,false);
		}else{
			NGUITools.SetActive(goPlayer5,true);
			NGUITools.SetActive(goPlayer6,true);
		}

		// Type sprites are named by the enum's integer value, so a Tipo whose value is 2 shows
		// sprite TipoPlayer2. The same string is the localization key for the type label below.
		imgPlayer1.spriteName = "TipoPlayer" + ((int)AppScript.partida.Players [0].Tipo).ToString ();
		imgPlayer2.spriteName = "TipoPlayer" + ((int)AppScript.partida.Players [1].Tipo).ToString ();
		imgPlayer3.spriteName = "TipoPlayer" + ((int)AppScript.partida.Players [2].Tipo).ToString ();
		imgPlayer4.spriteName = "TipoPlayer" + ((int)AppScript.partida.Players [3].Tipo).ToString ();
		imgPlayer5.spriteName = "TipoPlayer" + ((int)AppScript.partida.Players [4].Tipo).ToString ();
		imgPlayer6.spriteName = "TipoPlayer" + ((int)AppScript.partida.Players [5].Tipo).ToString ();

		// Colour sprite names come from the enum member name via ToString, and that same name is
		// the localization key for the colour label.
		imgColor1.spriteName = AppScript.partida.Players[0].Color.ToString();
		imgColor2.spriteName = AppScript.partida.Players[1].Color.ToString();
		imgColor3.spriteName = AppScript.partida.Players[2].Color.ToString();
		imgColor4.spriteName = AppScript.partida.Players[3].Color.ToString();
		imgColor5.spriteName = AppScript.partida.Players[4].Color.ToString();
		imgColor6.spriteName = AppScript.partida.Players[5].Color.ToString();

		lblColor1.text = Localization.Get (AppScript.partida.Players [0].Color.ToString ());
		lblColor2.text =Localization.Get(AppScript.partida.Players [1].Color.ToString ());
		lblColor3.text = Localization.Get (AppScript.partida.Players [2].Color.ToString ());
		lblColor4.text =Localization.Get(AppScript.partida.Players [3].Color.ToString ());
		lblColor5.text =Localization.Get(AppScript.partida.Players [4].Color.ToString ());
		lblColor6.text =Localization.Get(AppScript.partida.Players [5].Color.ToString ());
		lblTipo1.text = Localization.Get("TipoPlayer" + ((int)AppScript.partida.Players [0].Tipo).ToString());
		lblTipo2.text = Localization.Get("TipoPlayer" +((int)AppScript.partida.Players [1].Tipo).ToString ());
		lblTipo3.text = Localization.Get ("TipoPlayer" + ((int)AppScript.partida.Players [2].Tipo).ToString ());
		lblTipo4.text = Localization.Get ("TipoPlayer" + ((int)AppScript.partida.Players [3].Tipo).ToString ());
		lblTipo5.text = Localization.Get ("TipoPlayer" + ((int)AppScript.partida.Players [4].Tipo).ToString ());
		lblTipo6.text = Localization.Get ("TipoPlayer" + ((int)AppScript.partida.Players [5].Tipo).ToString ());

		//Asignar valores de nombres
		txtPlayer1.value = AppScript.partida.Players [0].Nombre;
		txtPlayer2.value = AppScript.partida.Players [1].Nombre;
		txtPlayer3.value = AppScript.partida.Players [2].Nombre;
		txtPlayer4.value = AppScript.partida.Players [3].Nombre;
		txtPlayer5.value = AppScript.partida.Players [4].Nombre;
		txtPlayer6.value = AppScript.partida.Players [5].Nombre;
	}
	#region métodos
	/// <summary>
	/// Cycles a seat's player type, except that seats 5 and 6 (id 4 and 5) are forced to
	/// TipoPlayer.No on the four-seat board.
	/// </summary>
	static void CambiarTipoPlayer(int id)
	{
		// On the simple board, ids 4 and 5 are set to TipoPlayer.No on every click instead of
		// cycling.
		if(AppScript.partida.opciones.tipoTablero == TipoTablero.sencillo && id > 3){
			AppScript.partida.Players[id].Tipo = TipoPlayer.No;
		}else{
			int cont =(int)(AppScript.partida.Players [id].Tipo);
			cont+=1;
			// The test is true once cont reaches 3, so the cycle covers values 0, 1 and 2. For
			// example, a type of value 2 becomes 3 and wraps to 0, and any current value of 2 or
			// more also lands on 0.
			if (cont+1 >3) cont = 0;
			AppScript.partida.Players [id].Tipo = (TipoPlayer)cont;
		}
	}
	/// <summary>
	/// Cycles a seat's colour over the first max enum values, four on the four-seat board and six
	/// otherwise.
	/// </summary>
	static void CambiarColorPlayer(int id)
	{
		int cont =(int)(AppScript.partida.Players [id].Color);
		cont+=1;
		// Only this seat's value is stepped; the colours of the other seats are not consulted.
		int max = 0;
		if (AppScript.partida.opciones.tipoTablero == TipoTablero.sencillo) {
			max = 4;
		}else{
			max = 6;
		}
		// The value wraps once cont reaches max, so with max 6 values run 0..5 (e.g. 5 -> 0); with
		// max 4 they run 0..3.
		if (cont+1 >max) cont = 0;
		
		// On the four-seat board a colour left at 4 or 5 from the larger board steps to 5 or 6,
		// which exceeds max, so it wraps straight to 0.
		AppScript.partida.Players [id].Color = (ColorJuego)cont;		
	}
	#endregion
	
	
}
