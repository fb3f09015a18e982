/*
 * Shows and toggles the options screen. CargarPantalla paints each setting from AppScript.opciones
 * as a localized label plus a sprite whose name ends in 1/0 or the camera mode number, and shows
 * the current song. MyClickFunction flips the option named by the clicked tile, applies side
 * effects such as quality or stopping music, and repaints. Other tiles open the language,
 * game-options or confirmation screens. Update fills in the song labels once music starts after
 * the screen was drawn.
 */
using UnityEngine;
using System.Collections.Generic;

using InitTypes = System.Collections.Generic.Dictionary<string,int>;
using System;

public class MenuOptions : MonoBehaviour
{
	UILabel lblCancion;
	UILabel lblGrupo;
	
	UILabel lblMusica;
	UISprite imgMusica;
	UILabel lblEfectos;
	UISprite imgEfectos;
	UILabel lblCalidad;
	UISprite imgCalidad;
	UILabel lblFx;
	UISprite imgFx;
	UILabel lblRealDices;
	UISprite imgRealDices;
	UILabel lblMoveFast;
	UISprite imgMoveFast;
	UILabel lblMoveCamera;
	UISprite imgMoveCamera;
	
	void Start()
	{
		CargarComponentes();
	}
	
	public void CargarComponentes()	
	{
		// Widgets are looked up only once; later calls keep the existing references.
		if (lblMusica == null) {
			lblMusica = GameObject.Find("subOptionsMusica").GetComponent<UILabel>();
			imgMusica = GameObject.Find("imgOptionsMusica").GetComponent<UISprite>();
			lblEfectos = GameObject.Find("subOptionsEffects").GetComponent<UILabel>();
			imgEfectos = GameObject.Find("imgOptionsEffects").GetComponent<UISprite>();
			lblCalidad = GameObject.Find("subOptionsCalidad").GetComponent<UILabel>();
			imgCalidad = GameObject.Find("imgOptionsCalidad").GetComponent<UISprite>();
			lblFx = GameObject.Find("subOptionsFx").GetComponent<UILabel>();
			imgFx = GameObject.Find("imgOptionsFx").GetComponent<UISprite>();
			lblRealDices = GameObject.Find("subOptionsRealDices").GetComponent<UILabel>();
			imgRealDices = GameObject.Find("imgOptionsRealDices").GetComponent<UISprite>();
			lblMoveFast = GameObject.Find("subOptionsMoveFast").GetComponent<UILabel>();
			imgMoveFast = GameObject.Find("imgOptionsMoveFast").GetComponent<UISprite>();
			lblMoveCamera = GameObject.Find("subOptionsMoveCamera").GetComponent<UILabel>();
			imgMoveCamera = GameObject.Find("imgOptionsMoveCamera").GetComponent<UISprite>();
			lblCancion = GameObject.Find("lblOptCancion").GetComponent<UILabel>();
			lblGrupo = GameObject.Find("lblOptGrupo").GetComponent<UILabel>();
		}
	}

	void Update() 
	{
		// "-" marks that no song was shown. Polling every frame lets a song that starts later
		// still appear without rewriting the labels each frame.
		if (AppScript.audioSourceMusica.isPlaying && lblCancion.text == "-") {
			lblCancion.text = "\"" + Sonido.cancion + "\"";
			lblGrupo.text = Sonido.grupo;
		}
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

		lblRealDices.text = Localization.Get(AppScript.opciones.realDices?"On":"Off");
		imgRealDices.spriteName = "RealDices" + (AppScript.opciones.realDices?"1":"0");
		lblMoveFast.text = Localization.Get(AppScript.opciones.moveFast?"On":"Off");
		imgMoveFast.spriteName = "MoveFast" + (AppScript.opciones.moveFast?"1":"0");
		// The enum's integer value picks both the localization key and the sprite; e.g. mode 2
		// uses MoveCamera2 for both.
		lblMoveCamera.text = Localization.Get("MoveCamera" + ((int)AppScript.opciones.moveCamera).ToString());
		imgMoveCamera.spriteName = "MoveCamera" + ((int)AppScript.opciones.moveCamera).ToString();
		lblMusica.text = Localization.Get(AppScript.opciones.Music?"On":"Off");
		imgMusica.spriteName = "Music" + (AppScript.opciones.Music?"1":"0");
		lblEfectos.text = Localization.Get(AppScript.opciones.Effects?"On":"Off");
		imgEfectos.spriteName = "Effects" + (AppScript.opciones.Effects?"1":"0");
		lblCalidad.text = Localization.Get(AppScript.opciones.HighQuality?"High":"Low");
		imgCalidad.spriteName = "Calidad" + (AppScript.opciones.HighQuality?"1":"0");
		lblFx.text = Localization.Get(AppScript.opciones.FxSounds?"On":"Off");
		imgFx.spriteName = "FX" + (AppScript.opciones.FxSounds?"1":"0");
	}

	public void MyClickFunction() 
	{
		switch (UIButton.current.name) {
			case "tileOptionsCalidad":
				AppScript.opciones.HighQuality = !AppScript.opciones.HighQuality;
				// Quality is applied right after the flag flips and before repainting.
				Utilidades.EstablecerCalidad();
				this.CargarPantalla();
				break;
			case "tileOptionsEffects":
				AppScript.opciones.Effects = !AppScript.opciones.Effects;
				this.CargarPantalla();
				break;
			case "tileOptionsFx":
				AppScript.opciones.FxSounds = !AppScript.opciones.FxSounds;
				this.CargarPantalla();
				break;
			case "tileOptionsMusica":
				AppScript.opciones.Music = !AppScript.opciones.Music;
				// Turning music on only resets the pause time here; turning it off stops playback.
				if (AppScript.opciones.Music) {
					Sonido.timePause = 0f;
				} else {
					Sonido.pararMusica();
				}
				this.CargarPantalla();
				break;
			case "btnFF":
				Sonido.sonarMusica(Utilidades.RandomInt(1,6));				// 1 ... 5
				this.CargarPantalla();
				break;
			case "btnPause":
				Sonido.pauseMusica();
				this.CargarPantalla();
				break;
			case "btnPlay":
				Sonido.playMusica();
				this.CargarPantalla();
				break;
			case "btnStop":
				Sonido.pararMusica();
				this.CargarPantalla();
				break;
			case "tileOptionsIdioma":
				AppScript.menuIdioma.inicio = false;
				AppScript.SetUIMode(UIMode.Language,false);
				break;
			case "tileOptionsJuego":
				AppScript.SetUIMode(UIMode.GameOptions,false);
				break;
			case "tileOptionsRestart":
				// pregunta ... y ... reset de estadisticas !
				AppScript.menuMensaje.modo = MsgMode.ReiniciarStats;
				AppScript.menuMensaje.tipoIcono = IconoMensaje.Pregunta;
				AppScript.SetUIMode(UIMode.Msg,false);
				break;
			case "tileOptionsRealDices":
				AppScript.opciones.realDices = !AppScript.opciones.realDices;
				this.CargarPantalla();
				break;
			case "tileOptionsMoveFast":
				AppScript.opciones.moveFast = !AppScript.opciones.moveFast;
				this.CargarPantalla();
				break;
			case "tileOptionsMoveCamera":
				ClickCamara();
				break;
			default: break;
		}
	}

	/// <summary>
	/// Clears the statistics of each player in the current game's Players and of the online player.
	/// </summary>
	public void ReiniciarStats() 
	{
		// ponemos a 0 todas las estadisticas globales 
		foreach (Parchis.Engine.Player p in AppScript.partida.Players) {
			p.ReiniciarEstadisticas();
		}

		AppScript.OnlinePlayer.ReiniciarEstadisticas();
	}

	public void ClickCamara() 
	{
		int conta = 0;
		conta = (int)AppScript.opciones.moveCamera;

		try {
			// Camera mode cycles through the CameraMovement values, wrapping to 0 when the next
			// index reaches the count. E.g. with three values, mode 2 becomes 3, 3 + 1 > 3, so it
			// becomes 0.
			conta++;
			int maximo = System.Enum.GetValues(typeof(CameraMovement)).Length;
			if (conta + 1 > maximo) 
				conta = 0;	
			
			AppScript.opciones.moveCamera = (CameraMovement)conta;
			
			CargarPantalla();
		} catch (Exception e) {
        	// An error is kept in AppScript.Excepcion instead of propagating.
        	AppScript.Excepcion = e.Message;
        }
	}
}
