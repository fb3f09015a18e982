/*
 * Lists online rooms for browsing. CargarPantalla resets or keeps the selection, then
 * CargarListaRooms rebuilds one prefab row per room whose name starts with the filter. Clicking a
 * row runs RoomClick, which checks that the room is still available and records it in
 * roomSeleccionada. It then redraws the list with that row marked and fills the player slots and
 * option icons from the room's custom properties. The join tile joins the selected room by name,
 * and the search tile sets the filter.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class MenuOnLineSearch : MonoBehaviour
{
	public GameObject prefabRoom;

	GameObject goListaRooms;
	UIScrollView listaRooms;
	UILabel lblRoomName;
	UILabel lblOLPlayerPorc1;
	UILabel lblOLPlayerPorc2;
	UILabel lblOLPlayerPorc3;
	UILabel lblOLPlayerPorc4;
	UILabel lblOLPlayerPorc5;
	UILabel lblOLPlayerPorc6;
	UIInput txtNombreRoom;
	UIScrollBar sbRoom;
	public static UISprite imgBarrerasMulti;
	public static UISprite imgBarrerasBlancas;
	public static UISprite imgTipoTablero;
	public static UISprite imgContar6 = null; 
	public static UISprite imgNumDados;
	public static UISprite imgFichaSalida;

	Vector3 vColors = Vector3.zero;													// RGB 
	/// <summary>
	/// Prefix filter on room names; an empty filter shows every room.
	/// </summary>
	string filtro = string.Empty;													
	/// <summary>
	/// Name of the chosen room, or empty when none. CargarPantalla clears the details only when it
	/// is empty, so a selection survives redraws.
	/// </summary>
	string roomSeleccionada = string.Empty;
	List<RoomInfo> RoomsDisponibles = new List<RoomInfo>();

	void Start()
	{
		CargarComponentes();
	}

	void CargarComponentes()
	{
		goListaRooms = GameObject.Find ("ListaRooms");
		listaRooms = GameObject.Find ("ListaRooms").GetComponent<UIScrollView>();
		lblOLPlayerPorc1 = GameObject.Find ("txtOLPlayerPorc1").GetComponent<UILabel>();
		lblOLPlayerPorc2 = GameObject.Find ("txtOLPlayerPorc2").GetComponent<UILabel>();
		lblOLPlayerPorc3 = GameObject.Find ("txtOLPlayerPorc3").GetComponent<UILabel>();
		lblOLPlayerPorc4 = GameObject.Find ("txtOLPlayerPorc4").GetComponent<UILabel>();
		lblOLPlayerPorc5 = GameObject.Find ("txtOLPlayerPorc5").GetComponent<UILabel>();
		lblOLPlayerPorc6 = GameObject.Find ("txtOLPlayerPorc6").GetComponent<UILabel>();
		lblRoomName = GameObject.Find ("txtRoomName").GetComponent<UILabel>();
		sbRoom = GameObject.Find ("BarRooms").GetComponent<UIScrollBar>();
		imgContar6 = GameObject.Find ("IcoRoomContar6").GetComponent<UISprite>();
		imgBarrerasMulti = GameObject.Find ("IcoRoomBarrerasMulti").GetComponent<UISprite>();
		imgBarrerasBlancas = GameObject.Find ("IcoRoomBarrerasBlancas").GetComponent<UISprite>();
		imgTipoTablero = GameObject.Find ("IcoRoomTipoTablero").GetComponent<UISprite>();
		imgNumDados = GameObject.Find ("IcoRoomNumDados").GetComponent<UISprite>();
		imgFichaSalida = GameObject.Find ("IcoRoomFichaSalida").GetComponent<UISprite>();
		txtNombreRoom = GameObject.Find ("txtNombreRoom").GetComponent<UIInput>();
	}

	void Update ()
	{
	
	}

	public void CargarPantalla (bool primeraVez) 
	{
		if (txtNombreRoom == null)
			this.CargarComponentes();
		
		AppScript.tipoPartida = TipoPartida.OnLine;

		if (primeraVez) {
			filtro = string.Empty;
			txtNombreRoom.value = string.Empty;
			roomSeleccionada = string.Empty;
		}

		if (roomSeleccionada == string.Empty) {
			CargarRoomVacia();
			CargarIconos(null);
		}
		
		CargarListaRooms();
	}

	void CargarRoomVacia() 
	{
		lblOLPlayerPorc1.text = string.Empty;
		lblOLPlayerPorc2.text = string.Empty;
		lblOLPlayerPorc3.text = string.Empty;
		lblOLPlayerPorc4.text = string.Empty;
		lblOLPlayerPorc5.text = string.Empty;
		lblOLPlayerPorc6.text = string.Empty;
		lblRoomName.text = string.Empty;
	}

	void CargarListaRooms() 
	{
		// Children are collected first and destroyed afterwards, so the transform being iterated
		// is not changed during the loop.
		List<GameObject> borrar = new List<GameObject>();

		foreach (Transform t in goListaRooms.transform) {
			borrar.Add(t.gameObject);
		}
		
		foreach (GameObject g in borrar) {
			NGUITools.Destroy(g);
		}

		// ResetPosition moves the view back to the top, so the scrollbar value is kept here and
		// put back once the list is rebuilt.
		float escalaActual = sbRoom.value;          // guardar escala actual del scrollbar

		listaRooms.ResetPosition();					// deja la lista hacia arriba

		// Default top row position when the list has no children (the list's own transform comes
		// first): five 50-unit rows give 250, half is 125, minus 5 is 120.
		float posicionInicial = 120f;				//  5 * 50 = 250 / 2 = 125 - 5 = 120
		Transform[] hijos = goListaRooms.GetComponentsInChildren<Transform>();
		// When a row is still reported, its height becomes the top row position in place of the
		// fixed default.
		if (hijos.Count() > 1) {
			posicionInicial = hijos[1].localPosition.y;
		}

		int conta = 0;

		foreach (RoomInfo ro in AppScript.photonManager.GetRoomInfoList().Values) {
			// Occupancy is read from the "d" property, a semicolon list parsed by SlotsOcupados; a
			// room without "d" throws here.
			int ocup = SlotsOcupados(ro.customProperties["d"].ToString());		// slotsOcupados
			
			if (filtro==string.Empty || ro.name.StartsWith(filtro)) {
				GameObject goroom = NGUITools.AddChild(goListaRooms,prefabRoom);
				// Rows are stacked 50 units apart going down. With the default 120, the third
				// shown row (conta 2) sits at 20. conta counts only rows that pass the filter, so
				// filtered-out rooms leave no gaps.
				goroom.transform.localPosition = new Vector3(0f,posicionInicial - 50f*conta,0f);
				// RoomClick strips this "Room" prefix to get the room name back.
				goroom.name = "Room" + ro.name;
				
				UISprite[] sprites = goroom.GetComponentsInChildren<UISprite>();
				// Sprites are picked by their position among the prefab's children, so reordering
				// those children changes which sprites get the marker.
				UISprite esqActivo = sprites[1];						// esquina marcadora activa OK
				UISprite esqDesactivo = sprites[2];						// esquina marcadora desactiva
				
				UIButton[] botones = goroom.GetComponentsInChildren<UIButton>();
				UIButton btn = botones[0];
				btn.onClick.Add(new EventDelegate(RoomClick));
				
				esqActivo.spriteName = string.Empty;
				esqDesactivo.color = Utilidades.ColorGUI(ColorJuego.Blanco);
				
				// Only the selected room's row shows the EsqOK corner and a green marker; every
				// other row gets an empty sprite and white.
				if (roomSeleccionada == ro.name) {
					esqActivo.spriteName = "EsqOK";	
					esqDesactivo.color = Utilidades.ColorGUI(ColorJuego.Verde);
				}
				
				List<UILabel> labels = goroom.GetComponentsInChildren<UILabel>().ToList();
				
				foreach (UILabel label in labels) {
					switch (label.name) {
						case "lblOcupacion":
							// Shows, e.g., "2/4" for ocup 2 and maxPlayers 4.
							label.text = ocup.ToString() + "/" + ro.maxPlayers;
							break;
						case "lblNombre":
							label.text = ro.name;
							break;
						default: break;
					}
				}
				conta++;
			}
		}
		
		listaRooms.ResetPosition();
		
		sbRoom.value = escalaActual;					// devolver escala a la correspondiente				
	}

	/// <summary>
	/// Splits the list on ';', parses each entry as an int cast to TipoPlayer and counts only the
	/// entries equal to Bot. A non-numeric entry makes int.Parse throw.
	/// </summary>
	int SlotsOcupados(string players) 
	{
		int retorno = 0;
		
		string[] datos = players.Split(new char[] {';'});
		foreach (string ti in datos) {
			TipoPlayer t = (TipoPlayer)int.Parse(ti);
			if (t == TipoPlayer.Bot) {
				retorno++;
			}
		}
		
		return retorno;
	}
	
	public void RoomClick() 
	{
		// Only the "Room" prefix that CargarListaRooms puts on the row is taken off.
		string nomRoom = UIButton.current.name.Substring(4);

		try {
			if (!string.IsNullOrEmpty(nomRoom)) {
				txtNombreRoom.value = string.Empty;

				// An unavailable room plays the error sound and shows a message, and the previous
				// selection is left unchanged.
				if (!AppScript.photonManager.IsRoomAvailable(nomRoom)) {
					Sonido.sonarFX(tipoSonido.Error);
					AppScript.barraMenu.MensajeInfo(Localization.Get("ErrRoomNoDisponible"),true);
				} else {
					roomSeleccionada = nomRoom;							// room seleccionada
					// roomSeleccionada is set first so that this redraw marks the new row and
					// skips clearing the details.
					CargarPantalla(false);								// cargar en room activa y remarcar en la lista
	            	CargarRoom();										// cargar detalle de la room
					CargarIconos(AppScript.photonManager.GetRoomInfoList()[nomRoom]);
				}
			}
        } catch (Exception e) {
        	AppScript.Excepcion = e.Message;
        }
	}

	/// <summary>
	/// Reads the "o" property as a string of digits, each picking one icon by suffix: 0 board type,
	/// 1 dice count, 2 starting piece, 3 count-six, 4 white barriers, 5 multi barriers. It needs at
	/// least six characters. A null room or a missing "o" blanks all icons.
	/// </summary>
	public void CargarIconos(RoomInfo r) 
	{
		if (r!=null && r.customProperties.ContainsKey("o")) {
			string custom = r.customProperties["o"].ToString();

			imgBarrerasBlancas.spriteName = "BarrerasBlancas" + custom.Substring(4,1);		
			imgBarrerasMulti.spriteName = "BarrerasMulti" + custom.Substring(5,1);			
			imgContar6.spriteName = "Contar6" + custom.Substring(3,1);						
			imgFichaSalida.spriteName = "FichaSalida" + custom.Substring(2,1);				
			imgNumDados.spriteName = "NumDados" + custom.Substring(1,1);						
			imgTipoTablero.spriteName = "TipoTablero" + custom.Substring(0,1);		

			// Selecting a room also sets the board of AppScript.partida: "0" gives tableroP4 and
			// any other digit gives tableroP6.
			if (custom.Substring(0,1)=="0") {
				AppScript.partida.Tab = AppScript.tableroP4;
			} else {
				AppScript.partida.Tab = AppScript.tableroP6;
			}

		} else {
			imgBarrerasBlancas.spriteName = string.Empty;
			imgBarrerasMulti.spriteName = string.Empty;			
			imgContar6.spriteName = string.Empty;			
			imgFichaSalida.spriteName = string.Empty;			
			imgNumDados.spriteName = string.Empty;			
			imgTipoTablero.spriteName = string.Empty;	
		}
	}

	public void MyClickFunction() 
	{
		switch (UIButton.current.name) {
			case "tileRoomSearch":
				// The filter is taken only when the box holds more than three characters; a
				// shorter entry leaves the old filter and list unchanged.
				if (txtNombreRoom.value.Length>3) {
					filtro = txtNombreRoom.value;
					CargarPantalla(false);							
				}
				break;
			case "tileJoinGame":
			    // Nothing happens until a room is selected.
			    if (roomSeleccionada.Trim() != string.Empty) {
			    	goToOnLineGame();						
			    }
				break;
			default: break;
		}
	}

	void goToOnLineGame() 
	{
		AppScript.photonManager.JoinNamedRoom(roomSeleccionada);
		// Sets the waiting type and flag so that the joining overlay is shown.
		AppScript.tipoEspera = TipoEspera.UniendoSala;
		AppScript.bMostrarEspera = true;
	}

	public void CargarRoom() 
	{
		// Indexing throws if the selected room is no longer in the list.
		RoomInfo r = AppScript.photonManager.GetRoomInfoList()[roomSeleccionada];
		
		if (r.name.Length > 4) {
			lblRoomName.text = r.name.Substring(0,r.name.Length-5);		
		} else {
			lblRoomName.text = r.name;
		}
		
		lblRoomName.text = r.name;

		// "d" holds player types and "g" holds progress percentages, both semicolon lists read
		// slot by slot.
		if (r.customProperties.ContainsKey("d") && r.customProperties.ContainsKey("g")) {
			string tipos = r.customProperties["d"].ToString();
			string progresos = r.customProperties["g"].ToString();
			string[] porcentajes = progresos.Split(new char[] {';'});
			string[] tiposPlayer = tipos.Split(new char[] {';'});

			// Slots are filled only when "g" has exactly six entries. Type "2" shows Cerrado, "4"
			// shows Disponible with the percentage, and any other type shows NoDisponible with it;
			// e.g. "4" and "35" give Disponible (35%).
			if (porcentajes.Length == 6) {
				for (int i=0;i<6;i++) {
					UILabel lbl = GameObject.Find("txtOLPlayerPorc" + (i+1).ToString()).GetComponent<UILabel>();
					if (tiposPlayer[i]=="2") {
						lbl.text = Localization.Get("Cerrado");
					} else if (tiposPlayer[i]=="4") {
						lbl.text = Localization.Get("Disponible") + " (" + porcentajes[i] + "%)";
					} else {
						lbl.text = Localization.Get("NoDisponible") + " (" + porcentajes[i] + "%)";
					}
				}
			}
		} else {
			// Without both properties, all six slots show Cerrado.
			lblOLPlayerPorc1.text = Localization.Get("Cerrado");
			lblOLPlayerPorc2.text = Localization.Get("Cerrado");
			lblOLPlayerPorc3.text = Localization.Get("Cerrado");
			lblOLPlayerPorc4.text = Localization.Get("Cerrado");
			lblOLPlayerPorc5.text = Localization.Get("Cerrado");
			lblOLPlayerPorc6.text = Localization.Get("Cerrado");
		}
	}
}
