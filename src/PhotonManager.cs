using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Salas de Photon: crear, unirse, listar y abandonar; los avisos del servidor (conexión, lobby,
/// errores al entrar) llegan aquí como mensajes de Unity.
/// </summary>
public class PhotonManager : MonoBehaviour
{
    //Propiedades de la sala que ve el listado (seats, progreso, opciones, ronda y turno)
    static readonly string[] propsLobby = { "d", "g", "o", "r", "t" };
    //En la sala de una partida online, para avisar si se pierde la conexión
    bool enSala;

    void Update()
    {
        //Quien vuelve al menú principal (partida perdida o acabada) deja la sala
        if (PhotonNetwork.inRoom && AppScript.uiMode == UIMode.Main)
            AbandonarSalaActual();
    }

    //Crea la sala de la partida ya preparada, con sus propiedades; el que la crea es el master
    public void CreateTurnbasedRoom(TipoTablero tipoTablero)
    {
        RoomOptions opciones = new RoomOptions();
        opciones.MaxPlayers = (byte)(tipoTablero == TipoTablero.sencillo ? 4 : 6);
        opciones.CustomRoomProperties = AppScript.partida.RoomProps;
        opciones.CustomRoomPropertiesForLobby = propsLobby;
        //El nombre acaba en "_" y cuatro cifras (la búsqueda muestra el nombre sin ellas)
        if (!PhotonNetwork.CreateRoom(NombreJugador() + "_" + Utilidades.RandomInt(0, 10000).ToString("D4"), opciones, TypedLobby.Default))
            ErrorSala();
    }

    public void JoinRandomRoom()
    {
        NombreJugador();
        PhotonNetwork.JoinRandomRoom();
    }

    public void JoinNamedRoom(string nombre)
    {
        NombreJugador();
        PhotonNetwork.JoinRoom(nombre);
    }

    //El nombre escrito en la pantalla online después de conectar también vale para la sala
    string NombreJugador()
    {
        if (!string.IsNullOrEmpty(AppScript.OnlinePlayer.Nombre))
            PhotonNetwork.playerName = AppScript.OnlinePlayer.Nombre;
        //Un nombre borrado juega como invitado, como quien nunca lo puso
        else if (!PhotonNetwork.playerName.StartsWith("Guest"))
            PhotonNetwork.playerName = "Guest" + Utilidades.RandomInt(0, 999).ToString("D4");
        return PhotonNetwork.playerName;
    }

    //Sigue en el listado, abierta, con sitio y con algún asiento de Bot libre
    public bool IsRoomAvailable(string nombre)
    {
        RoomInfo r;
        return GetRoomInfoList().TryGetValue(nombre, out r) && r.open && r.playerCount < r.maxPlayers
            && (r.customProperties["d"] ?? string.Empty).ToString().Split(';').Contains(((int)TipoPlayer.Bot).ToString());
    }

    //Las salas del listado por nombre
    public Dictionary<string, RoomInfo> GetRoomInfoList()
    {
        return PhotonNetwork.GetRoomList().ToDictionary(r => r.name);
    }

    //Deja la sala; el asiento propio vuelve a ser un Bot para el siguiente que entre
    public void AbandonarSalaActual()
    {
        AppScript.OnlinePlayer.ActualizarEstadistica();
        if (!PhotonNetwork.inRoom)
            return;
        if (PhotonNetwork.isMasterClient)
        {
            AppScript.turnManager.LiberarAsientos(PhotonNetwork.player.ID);
            PhotonNetwork.room.SetCustomProperties(AppScript.partidaOnline.RoomStatus);
        }
        enSala = false;
        PhotonNetwork.LeaveRoom();
    }

    //No se pudo crear la sala o entrar en ella: de vuelta a la pantalla online con ErrJoinRoom
    void ErrorSala()
    {
        if (AppScript.uiMode == UIMode.Game)
            AppScript.menuPausa.AbandonarPartida(true);
        AppScript.tipoEspera = TipoEspera.UniendoSala;
        AppScript.bCancelarEspera = true;
    }

    void OnPhotonCreateRoomFailed()
    {
        ErrorSala();
    }

    void OnPhotonJoinRoomFailed()
    {
        ErrorSala();
    }

    void OnPhotonRandomJoinFailed()
    {
        ErrorSala();
    }

    void OnJoinedRoom()
    {
        enSala = true;
    }

    void OnLeftRoom()
    {
        enSala = false;
    }

    //Conectado: se quita la espera y la pantalla online muestra las cifras del servidor
    void OnJoinedLobby()
    {
        if (AppScript.uiMode != UIMode.OnLine)
            return;
        if (AppScript.tipoEspera == TipoEspera.ConectandoServidorPhoton)
            AppScript.bAceptarEspera = true;
        AppScript.menuOnLine.CargarPantalla(false);
    }

    void OnReceivedRoomListUpdate()
    {
        if (AppScript.uiMode == UIMode.OnLineSearch)
            AppScript.menuOnLineSearch.CargarPantalla(false);
    }

    void OnFailedToConnectToPhoton()
    {
        AppScript.bCancelarEspera = true;
        Desconectado();
    }

    //Conexión perdida (no la desconexión tras una partida ganada)
    void OnConnectionFail()
    {
        if (enSala)
            Desconectado();
    }

    void OnDisconnectedFromPhoton()
    {
        enSala = false;
    }

    void Desconectado()
    {
        AppScript.menuMensaje.modo = MsgMode.OnLineDesconectado;
        AppScript.menuMensaje.tipoIcono = IconoMensaje.Error;
        AppScript.menuMensaje.texto = Localization.Get("MsgOnLineDesconectado");
        AppScript.SetUIMode(UIMode.Msg, false);
    }
}
