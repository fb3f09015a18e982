/*
 * Shows a modal message whose text, icon and buttons follow the public modo, tipoIcono and texto
 * fields, which the other menus set before switching to the message mode. CargarPantalla picks a
 * localized text or the caller's texto, and shows either a single accept button or an accept and
 * cancel pair. MyClickFunction then acts on the pressed button and the current mode, and clears
 * texto afterwards.
 */
using UnityEngine;

public class MenuMsg : MonoBehaviour{

    private GameObject btnAceptar;
    private GameObject btnCancelar;
    private GameObject btnAceptarSolo;

    private UISprite imgIcono;
    private UILabel lblMsgBotonSolo;
    private UILabel lblTexto;

    public MsgMode modo;
    public IconoMensaje tipoIcono;
    /// <summary>
    /// Caller-supplied text, used only by the modes that have no fixed localization key.
    /// </summary>
    public string texto;

    /// <summary>
    /// Chosen per mode in CargarPantalla: true shows only btnAceptarSolo, false shows accept and
    /// cancel.
    /// </summary>
    private bool AceptarSolo = false;

    void Start()
    {
        lblTexto = GameObject.Find("lblTexto").GetComponent<UILabel>();
        lblMsgBotonSolo = GameObject.Find("lblMsgBotonSolo").GetComponent<UILabel>();
        imgIcono = GameObject.Find("imgMsgIcono").GetComponent<UISprite>();

        // The buttons are cached because CargarPantalla hides some of them, and GameObject.Find
        // cannot locate inactive objects.
        btnAceptar = GameObject.Find("btnMsgAceptar");
        btnCancelar = GameObject.Find("btnMsgCancelar");
        btnAceptarSolo = GameObject.Find("btnMsgAceptarSolo");
    }
	// Update is called once per frame
	void Update () {

	}

    public void CargarPantalla()
    {
        // All three buttons are shown and the icon cleared first, so nothing from the previous
        // message carries over. The mode switch then hides the buttons it does not use.
        NGUITools.SetActive(btnAceptar, true);
        NGUITools.SetActive(btnCancelar, true);
        NGUITools.SetActive(btnAceptarSolo, true);
        imgIcono.spriteName = string.Empty;
        lblMsgBotonSolo.text = Localization.Get("Aceptar");

        // A mode not listed here keeps lblTexto and AceptarSolo from the previous message.
        switch (modo)
        {
            case MsgMode.Gracias:
                lblTexto.text = Localization.Get("MsgGracias");
                AceptarSolo = true;
                break;
            case MsgMode.ReiniciarStats:
                lblTexto.text = Localization.Get("MsgReiniciarStats");
                AceptarSolo = false;
                break;
            case MsgMode.ReiniciarPartida:
                lblTexto.text = Localization.Get("ReiniciarPartida");
                AceptarSolo = false;
                break;
            case MsgMode.OnLinePruebas:
                lblTexto.text = Localization.Get("MsgOnLinePruebas");
                AceptarSolo = true;
                break;
            case MsgMode.UsoDatos:
                lblTexto.text = Localization.Get("MsgUsoDatos");
                AceptarSolo = true;
                break;
			case MsgMode.NuevaPartida:
			case MsgMode.AbandonarPartida:
            case MsgMode.ContinuarPartida:
                lblTexto.text = texto;
                AceptarSolo = false;
                break;
			case MsgMode.PartidaPerdida:
            case MsgMode.OnLineDesconectado:
			case MsgMode.Error:
				lblTexto.text = texto;
                AceptarSolo = true;
                break;
			case MsgMode.PartidaGanada:
				lblTexto.text = texto;
				AceptarSolo = true;
				// A won game disconnects from Photon as soon as the message is shown, before any
				// button is pressed.
				PhotonNetwork.Disconnect();
				break;				
		}
        
        if (AceptarSolo)
        {
            NGUITools.SetActive(btnAceptar, false);
            NGUITools.SetActive(btnCancelar, false);
        }
        else
        {
            NGUITools.SetActive(btnAceptarSolo, false);
        }

        // Aviso, Info and Reloj play the warning sound, and Pregunta plays the question sound.
        // Alegre, Error and SinIcono are silent.
        switch (tipoIcono)
        {
            case IconoMensaje.SinIcono:
                imgIcono.spriteName = string.Empty;
                break;
            case IconoMensaje.Alegre:
                imgIcono.spriteName = "GoldenStar";
                break;
            case IconoMensaje.Aviso:
                imgIcono.spriteName = "Alerta";
                Sonido.sonarFX(tipoSonido.Aviso);
                break;
            case IconoMensaje.Error:
                imgIcono.spriteName = "Error";
                break;
            case IconoMensaje.Info:
                imgIcono.spriteName = "info";
                Sonido.sonarFX(tipoSonido.Aviso);
                break;
            case IconoMensaje.Pregunta:
                imgIcono.spriteName = "Pregunta";
                Sonido.sonarFX(tipoSonido.Pregunta);
                break;
            case IconoMensaje.Reloj:
                imgIcono.spriteName = "Reloj";
                Sonido.sonarFX(tipoSonido.Aviso);
                break;
        }
    }

    public void MyClickFunction()
    {
        // Actions depend on both the button pressed and the mode. A mode with no case under that
        // button does nothing except clear texto below.
        switch (UIButton.current.name)
        {
            case "btnMsgAceptar":
                switch (modo)
                {
                    case MsgMode.AbandonarPartida:
                        AppScript.menuPausa.AbandonarPartida(false);
                        break;
                    case MsgMode.ReiniciarStats:
                        AppScript.menuOptions.ReiniciarStats();
                        AppScript.SetUIMode(UIMode.Main, false);                        
                        break;
                    case MsgMode.ReiniciarPartida:
                        AppScript.ReiniciarPartida();
                        AppScript.SetUIMode(UIMode.Game, false);                        
                        break;
                    case MsgMode.PartidaGanada:
                    case MsgMode.PartidaPerdida:
                        Intersitial.Singleton.ShowAd();
                        AppScript.SetUIMode(UIMode.Main, false);
                        break;
                    // Confirmation for the main menu's new game: both boards are cleared before
                    // NuevaPartida, then the options screen opens.
                    case MsgMode.NuevaPartida:
                        AppScript.partidaNormal.LimpiarTablero();
                        AppScript.partidaOnline.LimpiarTablero();
                        AppScript.NuevaPartida();
                        AppScript.SetUIMode(UIMode.GameOptions, false);
                        break;
                    case MsgMode.ContinuarPartida:
                        // Accepting to continue goes back to the previous screen and resumes at a
                        // turn change, starting a random song when music is enabled.
                        Utilidades.VolverAtras();
                        AppScript.gameMode = GameState.CambioTurno;

						if (AppScript.opciones.Music)
						{
							int numSong = Utilidades.RandomInt(1, 6);
							Sonido.sonarMusica(numSong);
						}
						break;
                }
                break;
            case "btnMsgCancelar":
                switch (modo)
                {
                    case MsgMode.AbandonarPartida:
                        Utilidades.VolverAtras();
                        break;
                    case MsgMode.ContinuarPartida:
                        // Declining to continue returns to the main menu, with the same random
                        // song when music is on.
                        AppScript.SetUIMode(UIMode.Main, false);
                        
						if (AppScript.opciones.Music)
						{
							int numSong = Utilidades.RandomInt(1, 6);
							Sonido.sonarMusica(numSong);
						}
						break;
                    default:
                        Utilidades.VolverAtras();
                        break;
                }
                break;
            case "btnMsgAceptarSolo":
                switch (modo)
                {
                    case MsgMode.Gracias:
                        AppScript.SetUIMode(UIMode.Main, false);
                        break;
                    case MsgMode.OnLinePruebas:
                    case MsgMode.UsoDatos:
                        // Both online notices lead on to the online screen once acknowledged.
                        AppScript.SetUIMode(UIMode.OnLine, false);
                        break;
                    case MsgMode.PartidaPerdida:
					case MsgMode.PartidaGanada:						
                        // A won or lost game is acknowledged with the single button. A new match
                        // is prepared, Intersitial.Singleton.ShowAd is called, and the main menu
                        // opens.
                        AppScript.NuevaPartida();
						Intersitial.Singleton.ShowAd();
                        AppScript.SetUIMode(UIMode.Main, false);                        
						break;
                    case MsgMode.OnLineDesconectado:
                        AppScript.SetUIMode(UIMode.Main, false);
                        
                        break;
                    case MsgMode.Error:
                        Utilidades.VolverAtras();
                        break;
                }
                break;
        }
        // Cleared after every click, so a mode that uses texto needs it set again before the next
        // display.
        texto = string.Empty;
    }

        
}
