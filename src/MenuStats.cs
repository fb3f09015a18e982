/*
 * Drives a statistics screen with five pages (game log, per-game player stats, progress graph,
 * totals and online stats), shown one at a time inside one MonoBehaviour. CargarComponentes looks
 * up every scene widget by name once and caches it in fields, then CargarPantalla hides all five
 * panels and fills only the page chosen by posStats. The left and right buttons reach
 * MyClickFunction, which moves posStats with wrap-around and redraws through CargarPantalla. Every
 * page reads the current game from AppScript.partida and writes a localized title into
 * AppScript.barraTitulo, so that shared state must be set up before any page is loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Parchis.Engine;

public class MenuStats : MonoBehaviour {
	//UI Elements - Comunes
	GameObject title=null;
	
	//UI Elements - Consola
	UILabel lblStatsConsola=null;
	
	//UI Elements - Figuras
	GameObject pnlStatsPartida=null;
	/// <summary>
	/// Page panels, switched on and off by CargarPantalla; pnlStatsGraficaLabels is only a parent
	/// for the round labels and is never toggled here.
	/// </summary>
	GameObject pnlStatsConsola=null;
	GameObject pnlStatsTotal=null;
	GameObject pnlStatsOnline=null;
	GameObject pnlStatsGrafica=null;
	GameObject pnlStatsGraficaLabels=null;
	/// <summary>
	/// Set in the inspector; each graph label is cloned from it and must carry a UILabel component.
	/// </summary>
	public GameObject labelPrefab;
	
	//UI Elements - Grafica
	LineRenderer linea1=null;
	/// <summary>
	/// Six graph lines, one per player position, reached by index through GetLinea.
	/// </summary>
	LineRenderer linea2=null;
	LineRenderer linea3=null;
	LineRenderer linea4=null;
	LineRenderer linea5=null;
	LineRenderer linea6=null;

	//UI Elements - Player 1 Stats
	GameObject Player1=null;
	/// <summary>
	/// Slot N of the per-game page is bound to a fixed colour in CargarStatsPartida (1 Verde, 2
	/// Amarillo, 3 Azul, 4 Rojo, 5 Morado, 6 Naranja), not to a position in the players list.
	/// </summary>
	UIProgressBar Barra1=null;
	UILabel Datos1=null;
	UILabel Nombre1=null;
	UILabel Porc1=null;
	UISprite Icono1=null;

	//UI Elements - Player 2 Stats
	GameObject Player2=null;
	UIProgressBar Barra2=null;
	UILabel Datos2=null;
	UILabel Nombre2=null;
	UILabel Porc2=null;
	UISprite Icono2=null;

	//UI Elements - Player 3 Stats
	GameObject Player3=null;
	UIProgressBar Barra3=null;
	UILabel Datos3=null;
	UILabel Nombre3=null;
	UILabel Porc3=null;
	UISprite Icono3=null;

	//UI Elements - Player 4 Stats
	GameObject Player4=null;
	UIProgressBar Barra4=null;
	UILabel Datos4=null;
	UILabel Nombre4=null;
	UILabel Porc4=null;
	UISprite Icono4=null;

	//UI Elements - Player 5 Stats
	GameObject Player5=null;
	UIProgressBar Barra5=null;
	UILabel Datos5=null;
	UILabel Nombre5=null;
	UILabel Porc5=null;
	UISprite Icono5=null;

	//UI Elements - Player 6 Stats
	GameObject Player6=null;
	UIProgressBar Barra6=null;
	UILabel Datos6=null;
	UILabel Nombre6=null;
	UILabel Porc6=null;
	UISprite Icono6=null;

	//UI Elements - Stats Total
	UILabel StatDatos1=null;
	/// <summary>
	/// Totals slots are filled by position in AppScript.partida.Players, from index 0 to 5.
	/// </summary>
	UISprite StatColor1=null;

	//UI Elements - Stats Total
	UILabel StatDatos2=null;
	UISprite StatColor2=null;

	//UI Elements - Stats Total
	UILabel StatDatos3=null;
	UISprite StatColor3=null;

	//UI Elements - Stats Total
	UILabel StatDatos4=null;
	UISprite StatColor4=null;

	//UI Elements - Stats Total
	UILabel StatDatos5=null;
	UISprite StatColor5=null;

	//UI Elements - Stats Total
	UILabel StatDatos6=null;
	UISprite StatColor6=null;
	
	//Estados
	int posStats = 0;
	/// <summary>
	/// Labels of the online page; posStats above holds the shown page index, 0 to numeroTotal-1.
	/// </summary>
	UILabel StatDatosOL=null;
	UILabel NombreStatsOL=null;
	
	//Configuracion de la grafica
	float graficaPosX1 = -1;
	/// <summary>
	/// Graph lines span x from -1 to 1 in world units.
	/// </summary>
	float graficaPosX2 = 1;
	/// <summary>
	/// A progress of 0 is drawn at y 3.3 and 100 at y 4.6.
	/// </summary>
	float graficaPosY1 = 3.3f;
	float graficaPosY2 = 4.6f;
	/// <summary>
	/// Width and height used to place round labels in the label panel's local space, centred on its
	/// origin.
	/// </summary>
	int graficaWidth = 450;
	int graficaHeight = 400;
	float graficaZ = 2f;
	float graficaLabelY = 15;
	/// <summary>
	/// Number of pages and so the wrap point for posStats; it must match the cases in
	/// CargarPantalla's switch.
	/// </summary>
	int numeroTotal = 5;
	
	// Use this for initialization
	void Start () {
		CargarComponentes ();
	}
	/// <summary>
	/// Public so it can be called before Start; the null check on lblStatsConsola makes every later
	/// call a no-op, which relies on all fields being set together in this one block.
	/// </summary>
	public void CargarComponentes(){
		// GameObject.Find only returns active objects, so every named widget must exist and be
		// active when this runs, or GetComponent is called on null.
		if (lblStatsConsola == null) {
			lblStatsConsola=GameObject.Find("lblStatsConsola").GetComponent<UILabel> ();
			
			pnlStatsPartida = GameObject.Find ("pnlStatsPartida");
			pnlStatsConsola = GameObject.Find ("pnlStatsConsola");
			pnlStatsTotal = GameObject.Find ("pnlStatsTotal");
			pnlStatsOnline = GameObject.Find ("pnlStatsOnline");
			pnlStatsGrafica = GameObject.Find ("pnlStatsGrafica");
			pnlStatsGraficaLabels = GameObject.Find ("pnlStatsGraficaLabels");

			//Sinconizacion linea grafica
			linea1=GameObject.Find("StatsLinea1").GetComponent<LineRenderer> ();
			linea2=GameObject.Find("StatsLinea2").GetComponent<LineRenderer> ();
			linea3=GameObject.Find("StatsLinea3").GetComponent<LineRenderer> ();
			linea4=GameObject.Find("StatsLinea4").GetComponent<LineRenderer> ();
			linea5=GameObject.Find("StatsLinea5").GetComponent<LineRenderer> ();
			linea6=GameObject.Find("StatsLinea6").GetComponent<LineRenderer> ();


			//Sincronizacion UI Stats Player 1
			Player1 = GameObject.Find ("Player1Stats");
			Barra1 = GameObject.Find ("StatsBarra1").GetComponent<UIProgressBar> ();
			Datos1 = GameObject.Find ("StatsDatos1").GetComponent<UILabel> ();
			Nombre1 = GameObject.Find ("StatsNombre1").GetComponent<UILabel> ();
			Porc1 = GameObject.Find ("StatsPorc1").GetComponent<UILabel> ();
			Icono1 = GameObject.Find ("StatsIcono1").GetComponent<UISprite>();
			
			//Sincronizacion UI Stats Player 2
			Player2 = GameObject.Find ("Player2Stats");
			Barra2 = GameObject.Find ("StatsBarra2").GetComponent<UIProgressBar> ();
			Datos2 = GameObject.Find ("StatsDatos2").GetComponent<UILabel> ();
			Nombre2 = GameObject.Find ("StatsNombre2").GetComponent<UILabel> ();
			Porc2 = GameObject.Find ("StatsPorc2").GetComponent<UILabel> ();
			Icono2 = GameObject.Find ("StatsIcono2").GetComponent<UISprite>();
			
			//Sincronizacion UI Stats Player 3
			Player3 = GameObject.Find ("Player3Stats");
			Barra3 = GameObject.Find ("StatsBarra3").GetComponent<UIProgressBar> ();
			Datos3 = GameObject.Find ("StatsDatos3").GetComponent<UILabel> ();
			Nombre3 = GameObject.Find ("StatsNombre3").GetComponent<UILabel> ();
			Porc3 = GameObject.Find ("StatsPorc3").GetComponent<UILabel> ();
			Icono3 = GameObject.Find ("StatsIcono3").GetComponent<UISprite>();
			
			//Sincronizacion UI Stats Player 4
			Player4 = GameObject.Find ("Player4Stats");
			Barra4 = GameObject.Find ("StatsBarra4").GetComponent<UIProgressBar> ();
			Datos4 = GameObject.Find ("StatsDatos4").GetComponent<UILabel> ();
			Nombre4 = GameObject.Find ("StatsNombre4").GetComponent<UILabel> ();
			Porc4 = GameObject.Find ("StatsPorc4").GetComponent<UILabel> ();
			Icono4 = GameObject.Find ("StatsIcono4").GetComponent<UISprite>();
			
			//Sincronizacion UI Stats Player 5
			Player5 = GameObject.Find ("Player5Stats");
			Barra5 = GameObject.Find ("StatsBarra5").GetComponent<UIProgressBar> ();
			Datos5 = GameObject.Find ("StatsDatos5").GetComponent<UILabel> ();
			Nombre5 = GameObject.Find ("StatsNombre5").GetComponent<UILabel> ();
			Porc5 = GameObject.Find ("StatsPorc5").GetComponent<UILabel> ();
			Icono5 = GameObject.Find ("StatsIcono5").GetComponent<UISprite>();
			
			//Sincronizacion UI Stats Player 6
			Player6 = GameObject.Find ("Player6Stats");
			Barra6 = GameObject.Find ("StatsBarra6").GetComponent<UIProgressBar> ();
			Datos6 = GameObject.Find ("StatsDatos6").GetComponent<UILabel> ();
			Nombre6 = GameObject.Find ("StatsNombre6").GetComponent<UILabel> ();
			Porc6 = GameObject.Find ("StatsPorc6").GetComponent<UILabel> ();
			Icono6 = GameObject.Find ("StatsIcono6").GetComponent<UISprite>();

			//Sincronizacion UI Stats Total
			StatDatos1 = GameObject.Find ("TotalStatsDatos1").GetComponent<UILabel> ();
			StatColor1 = GameObject.Find ("TotalStatsColor1").GetComponent<UISprite> ();
			
			StatDatos2 = GameObject.Find ("TotalStatsDatos2").GetComponent<UILabel> ();
			StatColor2 = GameObject.Find ("TotalStatsColor2").GetComponent<UISprite> ();
			
			StatDatos3 = GameObject.Find ("TotalStatsDatos3").GetComponent<UILabel> ();
			StatColor3 = GameObject.Find ("TotalStatsColor3").GetComponent<UISprite> ();
			
			StatDatos4 = GameObject.Find ("TotalStatsDatos4").GetComponent<UILabel> ();
			StatColor4 = GameObject.Find ("TotalStatsColor4").GetComponent<UISprite> ();
			
			StatDatos5 = GameObject.Find ("TotalStatsDatos5").GetComponent<UILabel> ();
			StatColor5 = GameObject.Find ("TotalStatsColor5").GetComponent<UISprite> ();
			
			StatDatos6 = GameObject.Find ("TotalStatsDatos6").GetComponent<UILabel> ();
			StatColor6 = GameObject.Find ("TotalStatsColor6").GetComponent<UISprite> ();

			//Sincronizacion Stats Online
			StatDatosOL = GameObject.Find ("StatDatosOL").GetComponent<UILabel> ();
			NombreStatsOL = GameObject.Find ("lblNombreStatsOL").GetComponent<UILabel> ();
		}
	}
	// Update is called once per frame
	void Update () {
	}
	/// <summary>
	/// Panels are hidden first so that exactly one page is visible after the switch; a posStats
	/// outside 0 to 4 leaves all five hidden.
	/// </summary>
	public void CargarPantalla(){
		NGUITools.SetActive (pnlStatsConsola, false);
		NGUITools.SetActive (pnlStatsPartida, false);
		NGUITools.SetActive (pnlStatsTotal, false);
		NGUITools.SetActive (pnlStatsGrafica, false);
		NGUITools.SetActive (pnlStatsOnline, false);

		switch(posStats){
			case 0:
				NGUITools.SetActive (pnlStatsConsola, true);
				CargarStatsConsola ();
			break;
			case 1:
				NGUITools.SetActive (pnlStatsPartida, true);
				CargarStatsPartida ();
			break;
			case 2:
				NGUITools.SetActive (pnlStatsGrafica, true);
				CargarGrafica();
			break;
			case 3:
				NGUITools.SetActive (pnlStatsTotal, true);
				CargarStatsTotal();
			break;
			case 4:
				NGUITools.SetActive (pnlStatsOnline, true);
				CargarStatsOnline();
			break;
		}
	}
	/// <summary>
	/// Emptying each line's vertex list and removing all child labels lets CargarGrafica redraw
	/// from scratch each time the graph page is shown.
	/// </summary>
	private void LimpiarGrafica(){
		linea1.SetVertexCount (0);
		linea2.SetVertexCount (0);
		linea3.SetVertexCount (0);
		linea4.SetVertexCount (0);
		linea5.SetVertexCount (0);
		linea6.SetVertexCount (0);
		//Destruimos las etiquetas añadidas al pnlStatsGraficaLabels
		while(pnlStatsGraficaLabels.transform.childCount != 0)NGUITools.Destroy(pnlStatsGraficaLabels.transform.GetChild (0).gameObject);
	}
	/// <summary>
	/// Maps a player position to its line; any index outside 0 to 5 yields null.
	/// </summary>
	private LineRenderer GetLinea(int i){
		LineRenderer linea = null;
		switch (i) {
			case 0: linea = linea1; break;
			case 1: linea = linea2; break;
			case 2: linea = linea3; break;
			case 3: linea = linea4; break;
			case 4: linea = linea5; break;
			case 5: linea = linea6; break;
		}
		return linea;
	}
	/// <summary>
	/// Any exception is caught and only its message is stored in AppScript.Excepcion, so a failure
	/// leaves the graph partly drawn.
	/// </summary>
	private void CargarGrafica(){
		try{
			LimpiarGrafica();
			AppScript.barraTitulo.lblTitulo.text = Localization.Get("tit" + AppScript.uiMode) + ": "+ Localization.Get("Grafica");
		
			// With no rounds played the graph stays empty after the clear above.
			if (AppScript.partida.Ronda > 0) {
				// Spreads the rounds across x from -1 to 1. With Ronda 5, incX is 2/4 = 0.5, so
				// rounds 0 to 4 sit at -1, -0.5, 0, 0.5 and 1; with Ronda 1 round 0 sits at -1.
				float incX = (graficaPosX2 - graficaPosX1)/Math.Max(1, AppScript.partida.Ronda-1);
				int i = 0;
				// First pass styles line i for the i-th player: its colour, a width of 0.02 and
				// one vertex per entry in Progresos.
				foreach (Player p in AppScript.partida.Players) {
					LineRenderer linea = GetLinea (i);
					linea.SetColors (Utilidades.ColorPlayer(p.Color), Utilidades.ColorPlayer(p.Color));
					linea.SetWidth (0.02f, 0.02f);
					linea.SetVertexCount (AppScript.partida.Progresos.Count);
					// The material is picked by colour name; when none is found the line keeps
					// whatever material it already had.
					Material m = (Material) Resources.Load ("Textures/Lineas/Linea" + p.Color);
					if (m != null) {
						linea.material = m;
					}
					i++;
				}
				int rondaActual = 0;
				// Each entry of Progresos is one round and holds one value per player in the same
				// order as Players, so value i goes to line i.
				foreach (List<float> l in AppScript.partida.Progresos) {
					i = 0;
					foreach (float val in l) {
						LineRenderer linea = GetLinea (i);
						// A value of 50 gives y = 1.3 * 0.5 + 3.3 = 3.95; x places round r at incX
						// * r - 1.
						Vector3 vecP2 = new Vector3 (incX*rondaActual + graficaPosX1, (graficaPosY2-graficaPosY1)*val/100f + graficaPosY1,graficaZ);
						linea.SetPosition (rondaActual, vecP2);
						i++;
					}
					rondaActual++;
				}
				PintarTurnosGrafica();
			}
		}catch(Exception ex){AppScript.Excepcion = ex.Message;}
	}
	/// <summary>
	/// Adds a numbered label under the graph for some rounds and shares the catch-and-store
	/// exception handling of CargarGrafica.
	/// </summary>
	private void PintarTurnosGrafica(){
		try{
			// Integer division thins the labels to about ten: Ronda 25 gives div 2 (labels 0, 2,
			// ..., 24), while any Ronda below 10 gives 0, raised to 1 so every round is labelled
			// and the modulo never divides by zero.
			int div = AppScript.partida.Ronda/10;
			if(div==0)div = 1;
			// Labels rounds 0 to Ronda-1, spaced as the line's points. Ronda 7 gives 75, so the
			// label for round 6 sits at 450.
			float incX = (float)graficaWidth/Math.Max(1, AppScript.partida.Ronda-1);
			for(int c = 0; c< AppScript.partida.Ronda;c++){
				if(c%div==0){
					GameObject goItem = NGUITools.AddChild (pnlStatsGraficaLabels, labelPrefab);
					UILabel item = goItem.GetComponent<UILabel>();
					item.text = c+"";
					item.width = 50;item.height = 18;item.depth = 50;
					
					float xPos = incX * c;
					
					// The offset is added to the position the prefab gives after AddChild; x runs
					// from -225 to +225 and y sits at -200, the bottom edge of the 450 by 400
					// area.
					item.transform.localPosition += new Vector3 (-(graficaWidth/2) + xPos, -(graficaHeight/2), 0);
				}
			}
		}catch(Exception ex){AppScript.Excepcion = ex.Message;}
	}
	/// <summary>
	/// Shows the game's formatted message log as one block of text.
	/// </summary>
	private void CargarStatsConsola(){
		AppScript.barraTitulo.lblTitulo.text = Localization.Get("tit" + AppScript.uiMode) + ": "+Localization.Get ("GameLog");
		lblStatsConsola.text = AppScript.partida.GetMensajesFormateados ();
	}
	/// <summary>
	/// Each of the six colours fills its own slot; a slot is hidden when no player has that colour
	/// or the player's Tipo is No.
	/// </summary>
	private void CargarStatsPartida(){
		AppScript.barraTitulo.lblTitulo.text = Localization.Get("tit" + AppScript.uiMode) + ": "+Localization.Get ("StatsPartida");
		//Set values on screen
		//Player Verde
		Player player = AppScript.partida.PlayerJuegoByColor (ColorJuego.Verde);
		if (player != null && player.Tipo != TipoPlayer.No) {
			NGUITools.SetActive (Player1, true);
			// Progreso is a percentage, so 37.5 sets the bar to 0.375 and the label to "37.50%";
			// the format always keeps two decimals and at least one integer digit.
			Barra1.value = player.StatPartida.Progreso/100f;
			Datos1.text = player.StatPartida.TextoEstadistica;
			Nombre1.text = player.Nombre;
			Porc1.text = player.StatPartida.Progreso.ToString ("##0.00") + "%";
			// The icon sprite is named after the numeric value of the player's Tipo.
			Icono1.spriteName = "Player" + ((int) player.Tipo).ToString ();
		} else {
			NGUITools.SetActive (Player1, false);
		}

		//Player Amarillo
		player = AppScript.partida.PlayerJuegoByColor (ColorJuego.Amarillo);
		if (player != null && player.Tipo != TipoPlayer.No) {
			NGUITools.SetActive (Player2, true);
			Barra2.value = player.StatPartida.Progreso/100f;
			Datos2.text = player.StatPartida.TextoEstadistica;
			Nombre2.text = player.Nombre;
			Porc2.text = player.StatPartida.Progreso.ToString ("##0.00") + "%";
			Icono2.spriteName = "Player" + ((int) player.Tipo).ToString ();
		} else {
			NGUITools.SetActive (Player2, false);
		}
		
		//Player Azul
		player = AppScript.partida.PlayerJuegoByColor (ColorJuego.Azul);
		if (player != null && player.Tipo != TipoPlayer.No) {
			NGUITools.SetActive (Player3, true);
			Barra3.value = player.StatPartida.Progreso/100f;
			Datos3.text = player.StatPartida.TextoEstadistica;
			Nombre3.text = player.Nombre;
			Porc3.text = player.StatPartida.Progreso.ToString ("##0.00") + "%";
			Icono3.spriteName = "Player" + ((int) player.Tipo).ToString ();
		} else {
			NGUITools.SetActive (Player3, false);
		}
		
		//Player Rojo
		player = AppScript.partida.PlayerJuegoByColor (ColorJuego.Rojo);
		if (player != null && player.Tipo != TipoPlayer.No) {
			NGUITools.SetActive (Player4, true);
			Barra4.value = player.StatPartida.Progreso/100f;
			Datos4.text = player.StatPartida.TextoEstadistica;
			Nombre4.text = player.Nombre;
			Porc4.text = player.StatPartida.Progreso.ToString ("##0.00") + "%";
			Icono4.spriteName = "Player" + ((int) player.Tipo).ToString ();
		} else {
			NGUITools.SetActive (Player4, false);
		}
		
		//Player 5
		player = AppScript.partida.PlayerJuegoByColor (ColorJuego.Morado);
		if (player != null && player.Tipo != TipoPlayer.No) {
			NGUITools.SetActive (Player5, true);
			Barra5.value = player.StatPartida.Progreso/100f;
			Datos5.text = player.StatPartida.TextoEstadistica;
			Nombre5.text = player.Nombre;
			Porc5.text = player.StatPartida.Progreso.ToString ("##0.00") + "%";
			Icono5.spriteName = "Player" + ((int) player.Tipo).ToString ();
		} else {
			NGUITools.SetActive (Player5, false);
		}
		
		//Player 6
		player = AppScript.partida.PlayerJuegoByColor (ColorJuego.Naranja);
		if (player != null && player.Tipo != TipoPlayer.No) {
			NGUITools.SetActive (Player6, true);
			Barra6.value = player.StatPartida.Progreso/100f;
			Datos6.text = player.StatPartida.TextoEstadistica;
			Nombre6.text = player.Nombre;
			Porc6.text = player.StatPartida.Progreso.ToString ("##0.00") + "%";
			Icono6.spriteName = "Player" + ((int) player.Tipo).ToString ();
		} else {
			NGUITools.SetActive (Player6, false);
		}
	}
	/// <summary>
	/// Reads Players[0] to Players[5] directly, so the list must hold at least six entries; the
	/// colour sprite takes the name of the Color value.
	/// </summary>
	private void CargarStatsTotal(){
		AppScript.barraTitulo.lblTitulo.text = Localization.Get("tit" + AppScript.uiMode) + ": "+Localization.Get ("StatsTotal");
		StatDatos1.text = AppScript.partida.Players [0].StatTotal.TextoEstadistica;
		StatColor1.spriteName = AppScript.partida.Players [0].Color.ToString ();
		
		StatDatos2.text = AppScript.partida.Players [1].StatTotal.TextoEstadistica;
		StatColor2.spriteName = AppScript.partida.Players [1].Color.ToString ();
		
		StatDatos3.text = AppScript.partida.Players [2].StatTotal.TextoEstadistica;
		StatColor3.spriteName = AppScript.partida.Players [2].Color.ToString ();
		
		StatDatos4.text = AppScript.partida.Players [3].StatTotal.TextoEstadistica;
		StatColor4.spriteName = AppScript.partida.Players [3].Color.ToString ();
		
		StatDatos5.text = AppScript.partida.Players [4].StatTotal.TextoEstadistica;
		StatColor5.spriteName = AppScript.partida.Players [4].Color.ToString ();
		
		StatDatos6.text = AppScript.partida.Players [5].StatTotal.TextoEstadistica;
		StatColor6.spriteName = AppScript.partida.Players [5].Color.ToString ();
	}
	/// <summary>
	/// ActualizarEstadistica runs before StatTotal is read so the label shows the refreshed
	/// figures.
	/// </summary>
	private void CargarStatsOnline(){
		//Label titulo
		AppScript.OnlinePlayer.ActualizarEstadistica ();
		AppScript.barraTitulo.lblTitulo.text = Localization.Get("tit" + AppScript.uiMode) + ": "+Localization.Get ("StatsOnline");
		StatDatosOL.text = AppScript.OnlinePlayer.StatTotal.TextoEstadistica;
		NombreStatsOL.text = AppScript.OnlinePlayer.Nombre;
	}

	/// <summary>
	/// Dispatches on the name of the NGUI button that fired; any other name does nothing.
	/// </summary>
	public void MyClickFunction(){
		switch (UIButton.current.name) {
			case "btnDerecha": nextStats (); break;
			case "btnIzquierda": previousStats (); break;
		}
	}
	/// <summary>
	/// Wraps forward: from page 4 it goes to 0, then redraws.
	/// </summary>
	public void nextStats(){
		if (posStats + 1 >= numeroTotal) {
			posStats = 0;
		} else {
			posStats++;
		}
		CargarPantalla ();
	}
	/// <summary>
	/// Wraps backward: from page 0 it goes to numeroTotal-1, which is 4, then redraws.
	/// </summary>
	public void previousStats(){
		if (posStats == 0) {
			posStats = numeroTotal-1;
		} else {
			posStats--;
		}
		CargarPantalla ();
	}
}
