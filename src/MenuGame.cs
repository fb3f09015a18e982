/*
 * Drives the in-game HUD. Start finds the widgets by name and keeps most of them in static fields,
 * so the static methods ClickScore, ClickTirar, SelectScore and the tween helpers work only after
 * Start has run. Update refreshes the clocks, sends an online colour choice once allowed and
 * abandons a room join that waits too long. Clicks are routed by button name: the roll and dice
 * buttons feed the turn flow in AppScript, while the colour tiles open a waiting panel that Update
 * watches. CargarPantalla picks between the colour picker and the game panel and paints the option
 * icons.
 */
using UnityEngine;
using System;
using Parchis.Dices;

public class MenuGame : MonoBehaviour {

	public static GameObject IcoIdle = null;
	
	public static UISprite ScoreButton1,ScoreButton2;
	public static Die_d6 D6Score1, D6Score2;
	public static UISprite imgGameConsola;
	public static UILabel lblGameConsola, Hora, Tiempo, Ronda;
	public static UISprite Turno;
    public static TweenScale tweenButton;
    public static TweenColor tweenColorButton;
    public static TweenPosition tweenConsole;
    private UnityEngine.GameObject panelGame, panelColors, panelEspera;
    public static UISprite BarrerasMulti, BarrerasBlancas, Dificultad, Contar6;
    private GameObject tileVerde, tileAmarillo, tileRojo, tileNaranja, tileAzul, tileMorado;
    private Vector3 vColors = Vector3.zero;
    /// <summary>
    /// Seconds spent on the waiting panel since a colour was picked.
    /// </summary>
    float timeLapsed;
    /// <summary>
    /// Blanco means no picked colour is waiting to be sent.
    /// </summary>
    public ColorJuego colorElegido = ColorJuego.Blanco;
    /// <summary>
    /// True while the waiting panel is up; CargarPantalla clears it.
    /// </summary>
    bool enEspera;

    public static UISprite MostrarMensajes;
    public GameObject btnShowConsole;

	// Use this for initialization
	void Start () {
		IcoIdle = GameObject.Find("IcoIdle");
		lblGameConsola = GameObject.Find("lblGameConsola").GetComponent<UILabel>();
		imgGameConsola = GameObject.Find("imgGameConsola").GetComponent<UISprite>();
		D6Score1 = GameObject.Find("D6Score1").GetComponent<Die_d6>();
		D6Score2 = GameObject.Find("D6Score2").GetComponent<Die_d6>();
		ScoreButton1 = GameObject.Find("ScoreButton1").GetComponent<UISprite>();
		ScoreButton2 = GameObject.Find("ScoreButton2").GetComponent<UISprite>();
		Hora = GameObject.Find("Hora").GetComponent<UILabel>();
		Tiempo = GameObject.Find("Tiempo").GetComponent<UILabel>();
		Ronda = GameObject.Find("Ronda").GetComponent<UILabel>();
		Turno = GameObject.Find("Turno").GetComponent<UISprite>();
        BarrerasMulti = GameObject.Find("GameBarrerasMulti").GetComponent<UISprite>();
        BarrerasBlancas = GameObject.Find("GameBarrerasBlancas").GetComponent<UISprite>();
        Dificultad = GameObject.Find("GameDificultad").GetComponent<UISprite>();
        Contar6 = GameObject.Find("GameContar6").GetComponent<UISprite>();
        panelGame = GameObject.Find("pnlGame");
        panelColors = GameObject.Find("pnlGameColors");
        panelEspera = GameObject.Find("pnlGameEspera");
        tileVerde = GameObject.Find("tileGameVerde");
        tileAmarillo = GameObject.Find("tileGameAmarillo");
        tileRojo = GameObject.Find("tileGameRojo");
        tileNaranja = GameObject.Find("tileGameNaranja");
        tileAzul = GameObject.Find("tileGameAzul" );
        tileMorado = GameObject.Find("tileGameMorado");
        tweenButton = GameObject.Find("tileGameRoll").GetComponent<TweenScale>();
        // The roll button's tweens start disabled; TweenButton and StopTween switch them on and
        // off.
        tweenButton.enabled = false;
        tweenColorButton = GameObject.Find("tileGameRoll").GetComponent<TweenColor>();
        tweenColorButton.enabled= false;
        tweenConsole= GameObject.Find("GameConsola").GetComponent<TweenPosition>();
        tweenConsole.enabled = false;
        MostrarMensajes = GameObject.Find("tileGameMsgs").GetComponent<UISprite>();

        NGUITools.SetActive(btnShowConsole, false);
	}
	
	// Update is called once per frame
	void Update () {
        // Any exception is stored as text in AppScript.Excepcion instead of propagating, and the
        // remaining steps of that frame are skipped.
        try
		{
            if (AppScript.partida != null)
            {
                // Elapsed game time from partida.Segundos cast to int; the wall clock below reads
                // like 09:05.
                Tiempo.text = Utilidades.ConvertirSegundosHora((int)AppScript.partida.Segundos, true);
            }
            Hora.text = System.DateTime.Now.ToString("HH:mm");

            if ( colorElegido != ColorJuego.Blanco && AppScript.tipoPartida == TipoPartida.OnLine)
            {
                // && binds tighter than ||. The room master sends at once, while others send only
                // when the current player's colour differs from the pick and GanadorSorteo is
                // above -1. Resetting to Blanco afterwards stops the event from being sent again
                // next frame.
                if (AppScript.partida.IsLocalPlayerRoomMaster || AppScript.partida.JugadorActual.Color != colorElegido && AppScript.partida.GanadorSorteo > -1)
                {
                    AppScript.turnManager.SendColorEv(colorElegido);
                    colorElegido = ColorJuego.Blanco;
                }
            }

            if (enEspera)
            {
                timeLapsed += Time.deltaTime;
                // After 25 s on the waiting panel, the game is abandoned and an alert shown;
                // clearing enEspera first keeps this from firing twice.
                if (timeLapsed > 25f)
                {
                    enEspera = false;
                    // Espera demasiado tiempo, vuelve a cargar recordando que espere
                    timeLapsed = 0f;
                    AppScript.menuPausa.AbandonarPartida(true);
                    AppScript.barraMenu.MensajeInfo( Localization.Get("ErrJoinRoom"),true);
                }
            }
        }
        catch (Exception ex)
        {
            AppScript.Excepcion = ex.Message;
        }
	}

	public void MyClickFunction()
	{
        switch (UIButton.current.name)
        {
            case "tileGameRoll":
                if (AppScript.touchstate == TouchState.Idle)
                {
                    ClickTirar();
                }
                break;
            case "tileGameStats":
                AppScript.SetUIMode(UIMode.Stats);
                break;
            case "tileGamePause":
                AppScript.SetUIMode(UIMode.Pause);
                break;
            case "ScoreButton1":
            case "ScoreButton2":
                ClickScore(UIButton.current.name);
                break;
            case "tileGameMsgs":
                // Flips the messages option and redraws so the toggle's sprite follows.
                AppScript.opciones.mostrarMensajes = !AppScript.opciones.mostrarMensajes;
                CargarPantalla();
                break;
            case "tileGameVerde":
                ActivarPanelEspera(ColorJuego.Verde);
                break;
             case "tileGameAmarillo":
                ActivarPanelEspera(ColorJuego.Amarillo);
                break;
            case "tileGameAzul":
                ActivarPanelEspera(ColorJuego.Azul);
                break;
             case "tileGameRojo":
                ActivarPanelEspera(ColorJuego.Rojo);
                break;
             case "tileGameMorado":
                ActivarPanelEspera(ColorJuego.Morado);
                break;
             case "tileGameNaranja":
                ActivarPanelEspera(ColorJuego.Naranja);
                break;
            case "btnHideConsole":
                // ConsolaTweenClicked records the last direction: false after hiding, true after
                // showing.
                ConsolaTweenClicked = false;
               
                tweenConsole.enabled = true;
                tweenConsole.PlayForward();
                break;

            case "btnShowConsole":
                ConsolaTweenClicked = true;
                tweenConsole.enabled = true;
                // Showing plays the same tween in reverse and hides the show button.
                tweenConsole.PlayReverse();
                NGUITools.SetActive(btnShowConsole, false);
                break;

            default:
                break;
        }
	}

    bool ConsolaTweenClicked;
    public void MostrarBotonConsola()
    {
        // The show button appears only when the console was last hidden rather than shown.
        if (!ConsolaTweenClicked)
        {
            NGUITools.SetActive(btnShowConsole, true);
        }
    }

    public void ActivarPanelEspera(ColorJuego color)
    {
        // Stores the pick for Update to send and restarts the 25 s wait timer from zero.
        colorElegido = color;
        NGUITools.SetActive(panelColors, false);
        NGUITools.SetActive(panelEspera, true);
        enEspera = true;
        timeLapsed = 0f;
    }
    public void CargarPantalla()
    {
        // With no human player yet, the local player still has to choose a colour, so the picker
        // replaces the game panel.
        if (AppScript.partida.FirstHumanPlayer() == null)
        {
            NGUITools.SetActive(panelGame, false);
            NGUITools.SetActive(panelColors, true);
            // The simple board hides purple and orange first; CargarColoresDisponibles then sets
            // tile visibility from room data when present.
            if (AppScript.partida.tipoTablero == TipoTablero.sencillo)
            {
                NGUITools.SetActive(tileMorado, false);
                NGUITools.SetActive(tileNaranja, false);
            }
            else
            {
                NGUITools.SetActive(tileMorado, true);
                NGUITools.SetActive(tileNaranja, true);
            }
            CargarColoresDisponibles();
        }
        else
        {
            NGUITools.SetActive(panelGame, true);
            NGUITools.SetActive(panelColors, false);
        }
        // Either branch closes the waiting panel and stops its timer.
        NGUITools.SetActive(panelEspera, false);
        enEspera = false;

        if (AppScript.partida != null && AppScript.partida.opciones!=null)
        {
            // The difficulty icon appears only in Normal games, and its sprite name appends the
            // enum's integer, so value 2 gives Dificultad2.
            NGUITools.SetActive(Dificultad.gameObject, AppScript.tipoPartida == TipoPartida.Normal);
            if (AppScript.tipoPartida == TipoPartida.Normal)
            {
                Dificultad.spriteName = "Dificultad" + ((int)AppScript.partida.opciones.dificultad).ToString();
            }
            // Each rule icon switches between its 1 and 0 sprite; for example, barrerasMulti true
            // gives BarrerasMulti1.
            BarrerasMulti.spriteName = "BarrerasMulti" + ((AppScript.partida.opciones.barrerasMulti) ? "1" : "0");
            BarrerasBlancas.spriteName = "BarrerasBlancas" + ((AppScript.partida.opciones.barrerasBlancas) ? "1" : "0");
            Contar6.spriteName = "Contar6" + ((AppScript.partida.opciones.contar6) ? "1" : "0");
        }
        MostrarMensajes.spriteName = "Text" + ((AppScript.opciones.mostrarMensajes) ? "1" : "0");
    }



    public void CargarColoresDisponibles()
    {
        // Room property d holds six entries split by ';'. Entry i is checked for the colour whose
        // enum value is i, and the tile is shown only when the entry is exactly "4". If d is
        // missing or has a different count, the tiles keep their current state.
        if (AppScript.partida.RoomProps.ContainsKey("d"))
        {
            string colores = AppScript.partida.RoomProps["d"].ToString();
            string[] arrayColores = colores.Split(';');
            if (arrayColores.Length == 6)
            {
                for (int i = 0; i < 6; i++)
                {
                    switch ((ColorJuego)i)
                    {
                        case ColorJuego.Verde: NGUITools.SetActive(tileVerde, arrayColores[i] == "4"); break;
                        case ColorJuego.Amarillo: NGUITools.SetActive(tileAmarillo, arrayColores[i] == "4"); break;
                        case ColorJuego.Azul: NGUITools.SetActive(tileAzul, arrayColores[i] == "4"); break;
                        case ColorJuego.Rojo: NGUITools.SetActive(tileRojo, arrayColores[i] == "4"); break;
                        case ColorJuego.Naranja: NGUITools.SetActive(tileNaranja, arrayColores[i] == "4"); break;
                        case ColorJuego.Morado: NGUITools.SetActive(tileMorado, arrayColores[i] == "4"); break;
                    }

                }
            }
        }

    }

	//seleccion de ficha/dado y pinta los halos
	public static void ClickScore(String boton){
		int dado = 0;   //dado a seleccionar
		
		// ScoreButton2 maps to die index 1; any other name maps to 0.
		if(boton == "ScoreButton2"){
			dado = 1;
		}
		
		try{
			//si estamos en fase elegir ficha y nos pulsan el dado directamente, cambiamos el estado a elegir dado y marcamos

			if ((AppScript.gameMode == GameState.MoverDado || AppScript.gameMode == GameState.ElegirFicha) &&
				AppScript.partida.opciones.numDados == NumDados.dos &&
				(AppScript.touchstate == TouchState.Dice || AppScript.touchstate == TouchState.Select)){
				// Reached only in two-dice games while moving or choosing a piece, with touch in
				// Dice or Select. The switch to die choice happens even if the die is refused
				// below.
				if (AppScript.gameMode == GameState.ElegirFicha){
					AppScript.gameMode = GameState.ElegirDado;
				}

				
				// A die can be chosen only if its throw is allowed and not yet processed; choosing
				// it clears the current halos and lines.
				if(!AppScript.partida.JugadorActual.UltimaTirada.Tiradas[dado].Procesada && 
				   AppScript.partida.JugadorActual.UltimaTirada.Tiradas[dado].Permitida){
					AppScript.dadoElegido = dado;
					SelectScore(AppScript.dadoElegido, false);
					AppScript.partida.JugadorActual.DestruirHalos();
					AppScript.partida.JugadorActual.DestruirLineas();
					Sonido.sonarFX(tipoSonido.SelectDado);
				}
				else{
					Sonido.sonarFX(tipoSonido.BadTouch);
				}
			}else{
				// Outside die choice, the click acts as the roll button when input is idle, and
				// otherwise plays the bad-touch sound.
				if (AppScript.touchstate == TouchState.Idle){
					ClickTirar();
				}else {
					Sonido.sonarFX(tipoSonido.BadTouch);
				}
			}
		}
		catch(Exception E){
			AppScript.Excepcion = E.Message;
		}
	}

	//pulsar el boton TIRAR
	public static void ClickTirar(){
		// Input goes idle and mark 1 is removed before the local roll, and the roll event goes to
		// the turn manager last.
		AppScript.touchstate = TouchState.Idle;
        AppScript.DeleteMark(1);
		
		AppScript.LanzarDados();
		// end - tirada de dados !!!!
		AppScript.turnManager.SendRollEv(1);
	}

	public static void SelectScore(int dado,bool queda){
		
		// Any dado other than -1, 0, 1 or 99 changes nothing before the single-die step at the
		// end.
		if(dado == -1){ //quitamos la seleccion de todos
			NGUITools.SetActive(ScoreButton1.gameObject, true);
			NGUITools.SetActive(ScoreButton2.gameObject, true);
		}else if(dado==0) { //selec dado 0 = izq
			D6Score1.selectButton();
			// The right die is unselected only in two-dice games; its button is shown here and
			// hidden again at the end in one-die games.
			if(AppScript.partida.opciones.numDados == NumDados.dos){
				D6Score2.unSelectButton();
			}
			NGUITools.SetActive(ScoreButton2.gameObject, true);
		}else if(dado==1){ //selec dado 1 = derecha
			NGUITools.SetActive(ScoreButton1.gameObject, true);
			D6Score2.selectButton();
			D6Score1.unSelectButton();
		}else if(dado==99){ //seleccion hinchada para la ficha 12
			D6Score1.selectButton();
			D6Score2.selectButton();
		}
		// In one-die games, the right button is hidden whatever dado was.
		if(AppScript.partida.opciones.numDados == NumDados.uno){
			NGUITools.SetActive(ScoreButton2.gameObject, false);
		}
	}

    #region TWEEN BUTTON
    public static void TweenButton()
    {

        // Enables and plays both roll-button tweens forward until StopTween disables them.
        tweenButton.enabled = true;
        tweenButton.PlayForward();
        tweenColorButton.enabled = true;
        tweenColorButton.PlayForward();
	
    }

    public static void StopTween()
    {
        tweenButton.enabled = false;
        // Disabling halts the tweens mid-way, so the scale is reset to 1 by hand and the colour is
        // sent back to white through ColorTo.
        tweenButton.gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        tweenColorButton.enabled = false;
        tweenColorButton.gameObject.ColorTo( Color.white, 1f, 0f);
    }
    #endregion
}
