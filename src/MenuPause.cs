/*
 * Drives the pause menu. CargarPantalla shows the current song and enables Restart.
 * MyClickFunction handles abandon and restart by setting up a question in the message menu, plus
 * back, help and music controls, and always repaints afterwards. AbandonarPartida carries out
 * leaving: for online games it counts a loss unless espera is set, leaves the room and starts a
 * new game. Every game type then returns to the main screen.
 */
using UnityEngine;
using System.Collections.Generic;

using InitTypes = System.Collections.Generic.Dictionary<string,int>;

public class MenuPause : MonoBehaviour
{
	UILabel lblCancion;
	UILabel lblGrupo;

	GameObject btnRestart;

	void Start()
	{
		lblCancion = GameObject.Find("lblCancion").GetComponent<UILabel>();
		lblGrupo = GameObject.Find("lblGrupo").GetComponent<UILabel>();

		btnRestart = GameObject.Find("btnRestart");
	}

	void Update() 
	{
	}

	public void CargarPantalla()
	{
		if (AppScript.audioSourceMusica.isPlaying) {
			lblCancion.text = "\"" + Sonido.cancion + "\"";
			lblGrupo.text = Sonido.grupo;
		} else {
			lblCancion.text = "-";
			lblGrupo.text = "-";
		}

		// Restart is only offered while a game has started and not ended, and only for normal
		// games.
		if (AppScript.partida.Comenzada && !AppScript.partida.Acabada) {
			if (AppScript.tipoPartida == TipoPartida.Normal) {
				NGUITools.SetActive(btnRestart,true);
			} else {
				NGUITools.SetActive(btnRestart,false);
			}
		} else {
			NGUITools.SetActive(btnRestart,false);
		}
	}

	public void MyClickFunction() 
	{
		switch (UIButton.current.name) {
			case "btnAbandonar":			
				AppScript.menuMensaje.modo = MsgMode.AbandonarPartida;
				AppScript.menuMensaje.tipoIcono = IconoMensaje.Pregunta;
				if (AppScript.tipoPartida == TipoPartida.Normal) {
					AppScript.menuMensaje.texto = Localization.Get("MsgAbandonarPartidaNormal");
				} else {
					AppScript.menuMensaje.texto = Localization.Get("MsgAbandonarPartida");
				}
				AppScript.SetUIMode(UIMode.Msg,false);
				break;
			case "btnRestart":
				AppScript.menuMensaje.modo = MsgMode.ReiniciarPartida;
				AppScript.menuMensaje.tipoIcono = IconoMensaje.Pregunta;
				AppScript.menuMensaje.texto = Localization.Get("MsgReiniciarPartida");
				AppScript.SetUIMode(UIMode.Msg,false);	
				break;
			case "btnContinuar":		
				Utilidades.VolverAtras();
				break;
			case "btnHelp":
				AppScript.SetUIMode(UIMode.Help,false);
				break;
			case "btnFF":
				Sonido.sonarMusica(Utilidades.RandomInt(1,6));
				break;
			case "btnPause":
				Sonido.pauseMusica();
				break;
			case "btnPlay":
				Sonido.playMusica();
				break;
			case "btnStop":
				// Unlike Pause, Stop also switches the music option off.
				AppScript.opciones.Music = false;		// apagar icono parpadeo + sonar musica
				Sonido.pararMusica();
				break;
		}

	    // Runs after every button, including unknown names, so the song labels and Restart follow
	    // music changes at once.
	    CargarPantalla();
	}

	public void AbandonarPartida(bool espera) 
	{
		if (AppScript.tipoPartida == TipoPartida.OnLine) {
			if (!espera) {
				// The online loss total grows by one only when espera is false.
				AppScript.OnlinePlayer.StatTotal.PartidasPerdidas = AppScript.OnlinePlayer.StatTotal.PartidasPerdidas + 1;
			}
			AppScript.photonManager.AbandonarSalaActual();
			AppScript.NuevaPartida();
		}
		
		AppScript.SetUIMode(UIMode.Main,true);
	}
}
