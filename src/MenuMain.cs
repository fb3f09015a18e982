/*
 * Runs the main menu. Each tile either switches the UI mode or prepares the match first, and
 * CargarPantalla shows a continue tile with a summary of the match in progress. Starting a new
 * normal game over an unfinished one goes through a confirmation message; accepting it clears both
 * boards and starts the new game. Continuing rebuilds the normal game's scene from its saved
 * state. Online play may pass through an information message before the online screen.
 */
using UnityEngine;

public class MenuMain : MonoBehaviour {

    private UILabel txtTablero;
    private UILabel txtDados;
    private UILabel txtDificultad;

    private UILabel txtProgreso;
    private UIProgressBar Barra;

    private GameObject tileContinuar;
    
    void Start () {

        txtTablero = GameObject.Find("txtMainTablero").GetComponent<UILabel>();
        txtDados = GameObject.Find("txtMainDados").GetComponent<UILabel>();
        txtDificultad = GameObject.Find("txtMainDificultad").GetComponent<UILabel>();

        txtProgreso = GameObject.Find("txtMainProgreso").GetComponent<UILabel>();
        Barra = GameObject.Find("BarraMainProgreso").GetComponent<UIProgressBar>();

        // Start must run while these objects are active. The continue tile is kept as a reference
        // because CargarPantalla hides it.
        tileContinuar = GameObject.Find("tileMainContinuar");
    }
	// Update is called once per frame
	void Update () {
       
	}

    public void MyClickFunction()
    {
        switch (UIButton.current.name) {
		case "tileMainNueva":
			AppScript.tipoPartida = TipoPartida.Normal;
			// An unfinished match needs confirmation. The mode NuevaPartida tells the message
			// screen what to do on accept.
			if (AppScript.partida.Comenzada && !AppScript.partida.Acabada)
            {
				Sonido.sonarFX(tipoSonido.Pregunta);               
                AppScript.menuMensaje.texto = Localization.Get("QNuevoJuego");                                
                AppScript.menuMensaje.modo = MsgMode.NuevaPartida;
                AppScript.menuMensaje.tipoIcono = IconoMensaje.Pregunta;
                AppScript.SetUIMode(UIMode.Msg, false);
            }
            else
            {
                AppScript.NuevaPartida();
                AppScript.SetUIMode(UIMode.GameOptions, false);
            }
			break;
		case "tileMainContinuar":
			AppScript.tipoPartida = TipoPartida.Normal;
			// Rebuilds the scene for the normal match. Both boards are cleared, and the dice are
			// cleared and added again for the current player. Then the material, paths and pieces
			// are restored, and the game state goes back to lastGameMode.
			if (AppScript.partidaNormal.Comenzada && !AppScript.partidaNormal.Acabada)
            {
				AppScript.partidaNormal.LimpiarTablero();
                AppScript.partidaOnline.LimpiarTablero();
				AppScript.RollDie.Clear();
				AppScript.partida.JugadorActual.AddDados();
                AppScript.tablero.GetComponent<Renderer>().material = AppScript.TableroMaterial();
				AppScript.partida.ActualizarTrayectos();
				AppScript.partida.ColocarFichas();
                AppScript.gameMode = AppScript.partidaNormal.lastGameMode;
			}
			// The game screen opens for any unfinished normal match, even one not yet started.
			if (!AppScript.partidaNormal.Acabada) {
                AppScript.SetUIMode(UIMode.Game, true);
			}
            break;
		case "tileMainOptions":
            AppScript.SetUIMode(UIMode.Options, false);
			break;
		case "tileMainAbout":
            AppScript.SetUIMode(UIMode.About, false);
			break;
		case "tileMainOnline":
			AppScript.tipoPartida = TipoPartida.OnLine;
            // Both messages offer only an accept button, which the message screen sends on to the
            // online screen. A connection other than Wi-Fi only adds the data-use notice.
            if (AppScript.onLinePruebas)
            {
                AppScript.menuMensaje.modo = MsgMode.OnLinePruebas;
                AppScript.menuMensaje.tipoIcono = IconoMensaje.Info;
                AppScript.SetUIMode(UIMode.Msg, false);
            }
            else if (!Utilidades.ConnectedToWifi())
            {
                AppScript.menuMensaje.modo = MsgMode.UsoDatos;
                AppScript.menuMensaje.tipoIcono = IconoMensaje.Info;
                AppScript.SetUIMode(UIMode.Msg, false);
            }
            else
            {
                AppScript.SetUIMode(UIMode.OnLine, false);
            }
			break;
		case "tileMainAyuda":
            AppScript.SetUIMode(UIMode.Help, false);
			break;
		case "tileMainStats":
            AppScript.SetUIMode(UIMode.Stats, false);
			break;
		default:
			break;
		}
    }
    
    public void CargarPantalla()
    {
		// The continue tile depends on AppScript.partida, while the click handler checks
		// partidaNormal. tipoPartida is set to Normal before that check.
		AppScript.tipoPartida = TipoPartida.Normal;

		if (AppScript.partida.Comenzada && !AppScript.partida.Acabada)
        {
            NGUITools.SetActive(tileContinuar, true);
            txtTablero.text = AppScript.partida.PlayersJuego.Count.ToString() + " " + Localization.Get("Jugadores");
            // Any value other than uno is shown as two dice.
            int numDados = (AppScript.partida.opciones.numDados == NumDados.uno) ? 1 : 2;
            txtDados.text = numDados.ToString() + " " + Localization.Get("Dados");
            txtDificultad.text = Localization.Get("Dificultad" + (int)AppScript.partida.opciones.dificultad);
            // The text shows the first human player's progress with two decimals, e.g. 37.5 as
            // 37.50%. The bar takes the whole game's progress divided by 100, e.g. 37.5 gives
            // 0.375, and its sprite is named after that player's colour.
            txtProgreso.text = AppScript.partida.FirstHumanPlayer().StatPartida.Progreso.ToString("##0.00") + "%";
            Barra.value = AppScript.partida.GetGameProgress() / 100f;
            (Barra.foregroundWidget as UISprite).spriteName = AppScript.partida.FirstHumanPlayer().Color.ToString();
        }
        else
        {
            NGUITools.SetActive(tileContinuar, false);
            
        }
    }

}
