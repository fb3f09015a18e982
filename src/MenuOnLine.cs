/*
 * Shows the online lobby screen. It finds its NGUI widgets by GameObject name. CargarPantalla
 * fills them from the AppScript.OnlinePlayer totals and the ConnManager room and player counts,
 * and connects to the region server on the first visit. Tile clicks go through MyClickFunction by
 * button name to a new room, the search screen or a random-room join. Editing the name field
 * stores it in PlayerPrefs.
 */
using System;
using UnityEngine;
using Parchis.Common;
using Parchis.Engine;

public class MenuOnLine : MonoBehaviour
{
	UISprite imgAvatar;
	UITexture texAvatar;
	UILabel txtOLPartidasJugadas;
	UILabel txtOLPartidasGanadas;
	UILabel txtOLPartidasPerdidas;
	UILabel txtOLFichasComidas;
	UILabel txtOLFichasPerdidas;
	UILabel txtOLUltimaConexion;
	UILabel txtOLGames;
	UILabel txtOLUsers;
	UIProgressBar barExperiencia;
	/// <summary>
	/// Static so other code can reach the name field; it is reassigned each time CargarComponentes
	/// runs.
	/// </summary>
	public static UIInput txtOLPlayer;

	void Start()
	{
		CargarComponentes();
	}

	void Awake()
	{
		// Awake runs before Start, so the widgets are already looked up if CargarPantalla is
		// called before Start; Start then looks them up again.
		if (txtOLPartidasJugadas == null)
			this.CargarComponentes();
	}

	void CargarComponentes()
	{
		imgAvatar = GameObject.Find ("imgAvatarOL").GetComponent<UISprite>();
		txtOLPartidasJugadas = GameObject.Find ("txtOLPartidasJugadas").GetComponent<UILabel>();
		txtOLPartidasGanadas = GameObject.Find ("txtOLPartidasGanadas").GetComponent<UILabel>();
		txtOLPartidasPerdidas = GameObject.Find ("txtOLPartidasPerdidas").GetComponent<UILabel>();
		txtOLFichasComidas = GameObject.Find ("txtOLFichasComidas").GetComponent<UILabel>();
		txtOLFichasPerdidas = GameObject.Find ("txtOLFichasPerdidas").GetComponent<UILabel>();
		txtOLUltimaConexion = GameObject.Find ("txtOLUltimaConexion").GetComponent<UILabel>();
		txtOLGames = GameObject.Find ("txtOLGames").GetComponent<UILabel>();
		txtOLUsers = GameObject.Find ("txtOLUsers").GetComponent<UILabel>();
		txtOLPlayer = GameObject.Find ("txtOLPlayer").GetComponent<UIInput>();
	}

	void Update ()
	{
	
	}

	public void CargarPantalla (bool primeraVez) 
	{
		
		if (txtOLPartidasJugadas == null)
			this.CargarComponentes();
		
		AppScript.tipoPartida = TipoPartida.OnLine;
		
		try {            			
			if (primeraVez) {
				// With no stored name, a guest name is built from a random number padded to four
				// digits, e.g. 7 gives Guest0007. That name goes only to the server and is not
				// written back to Nombre.
				ConnManager.ConnectRegionServer(string.IsNullOrEmpty(AppScript.OnlinePlayer.Nombre)?"Guest" + Utilidades.RandomInt(0,999).ToString("D4"):AppScript.OnlinePlayer.Nombre);
			}				

			txtOLPlayer.value = AppScript.OnlinePlayer.Nombre;

			txtOLPartidasJugadas.text = AppScript.OnlinePlayer.StatTotal.PartidasJugadas.ToString();
			txtOLPartidasGanadas.text = AppScript.OnlinePlayer.StatTotal.PartidasGanadas.ToString();
			txtOLPartidasPerdidas.text = AppScript.OnlinePlayer.StatTotal.PartidasPerdidas.ToString();
			txtOLFichasComidas.text = AppScript.OnlinePlayer.StatTotal.FichasComidas.ToString();
			txtOLFichasPerdidas.text = AppScript.OnlinePlayer.StatTotal.FichasPerdidas.ToString();
			txtOLGames.text = ConnManager.RoomsCount().ToString();
			txtOLUltimaConexion.text = AppScript.UltimaConexion;
			txtOLUsers.text = ConnManager.PlayersInMasterCount().ToString();

        } catch (Exception e) {
        	// A failure stops filling the remaining labels, and only its message is kept in
        	// AppScript.Excepcion.
        	AppScript.Excepcion = e.Message;
        }
	}

	public void MyClickFunction() 
	{
		switch (UIButton.current.name) {
			case "tileOLNewRoom":
				AppScript.partida.LimpiarTablero();
				AppScript.NuevaPartida();
				AppScript.SetUIMode(UIMode.GameOptions,false);
				break;
			case "tileOLSearchRoom":
				AppScript.SetUIMode(UIMode.OnLineSearch,false);
				break;
			case "tileOLJoinRoom":
				AppScript.partida.LimpiarTablero();
				AppScript.NuevaPartida();
				// After clearing the board, this joins any open room and shows the waiting overlay
				// instead of opening game options.
				goToOnLineGame();
				break;
			default: break;
		}
	}

	void goToOnLineGame() 
	{
		AppScript.photonManager.JoinRandomRoom();
		AppScript.tipoEspera = TipoEspera.UniendoSala;
		AppScript.bMostrarEspera = true;
	}

	public void MyChangeFunction1() 
	{
		AppScript.OnlinePlayer.Nombre = txtOLPlayer.value;
		PlayerPrefs.SetString("OnlineName",AppScript.OnlinePlayer.Nombre);
		// Save writes the preference to disk at once rather than waiting for a normal quit.
		PlayerPrefs.Save();
	}
}
