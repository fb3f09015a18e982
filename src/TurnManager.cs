using System.Linq;
using UnityEngine;
using ExitGames.Client.Photon;
using Parchis.Engine;
using Parchis.Dices;

/// <summary>
/// La partida online en la sala: los eventos de color, tirada, movimiento y fin de turno, el estado
/// de la partida en las propiedades de la sala y el reloj del turno del humano local.
/// </summary>
public class TurnManager : MonoBehaviour
{
    const byte EvColor = 1, EvTirada = 2, EvMover = 3, EvCancelarTurno = 4;

    CuentaAtras cuentaAtras;
    //Lo último que el master puso en la sala (ronda, turno, sorteo y asientos)
    string estadoPublicado = string.Empty;
    //Estado de la sala que recibe quien entra, a aplicar ya en la pantalla del juego
    Hashtable estadoPendiente;
    bool creador;
    GameState modoAnterior;

    //Al crearlo AppScript, con las pantallas ya encontradas
    void Awake()
    {
        PhotonNetwork.OnEventCall += OnEvent;
        //El reloj del turno, en su etiqueta de la pantalla del juego
        cuentaAtras = GameObject.Find("lblCuentaAtras").GetComponent<CuentaAtras>();
        cuentaAtras.transform.SetParent(AppScript.menuGame.transform, false);
    }

    void OnDestroy()
    {
        PhotonNetwork.OnEventCall -= OnEvent;
    }

    void Update()
    {
        if (!PhotonNetwork.inRoom || AppScript.tipoPartida != TipoPartida.OnLine)
            return;
        //Una partida acabada ya no se ofrece en el listado
        if (AppScript.partidaOnline.Acabada && IsLocalPlayerMaster())
        {
            PhotonNetwork.room.open = false;
            PhotonNetwork.room.visible = false;
        }
        if (AppScript.uiMode != UIMode.Game)
            return;
        Partida partida = AppScript.partida;

        //Quien entra se pone al día cuando la pantalla del juego ya ha empezado la partida
        if (estadoPendiente != null)
        {
            AppScript.gameMode = GameState.OnlineStandBy;
            AplicarEstado(estadoPendiente);
            estadoPendiente = null;
        }

        //El reloj empieza con cada tirada del humano local
        if (AppScript.gameMode != modoAnterior)
        {
            modoAnterior = AppScript.gameMode;
            if (modoAnterior == GameState.TirarDados && partida.isHuman)
                cuentaAtras.Enable();
        }
        //Quien se sienta con la tirada del Bot ya hecha elige con el reloj en marcha
        if (AppScript.gameMode == GameState.ElegirFicha && partida.isHuman && !cuentaAtras.habilitado)
            cuentaAtras.Enable();
        //Se acabó el reloj sin que el humano tirase: se tira por él y el reloj sigue hasta que mueva
        if (AppScript.gameMode == GameState.TirarDados && partida.isHuman && !cuentaAtras.habilitado && !AppScript.isRolling)
        {
            MenuGame.ClickTirar();
            cuentaAtras.Enable();
        }

        //El master deja en la sala el estado de la partida a cada cambio de turno o de asientos
        if (IsLocalPlayerMaster())
        {
            string estado = partida.Ronda + "/" + partida.Turno + "/" + partida.GanadorSorteo + "/" + partida.SerializarPlayers();
            if (estado != estadoPublicado)
            {
                estadoPublicado = estado;
                PhotonNetwork.room.SetCustomProperties(partida.RoomStatus);
            }
        }
    }

    public bool IsLocalPlayerMaster()
    {
        return PhotonNetwork.isMasterClient;
    }

    public PhotonPlayer LocalPlayer()
    {
        return PhotonNetwork.player;
    }

    //Pide el asiento de ese color; lo da el master
    public void SendColorEv(ColorJuego color)
    {
        Enviar(EvColor, (int)color);
    }

    //Manda la tirada que se acaba de hacer aquí (tipo 1: la del jugador del turno; el sorteo lo hace el master)
    public void SendRollEv(int tipo)
    {
        Partida partida = AppScript.partida;
        if (AppScript.gameMode != GameState.Roll || !partida.MandarEventoOnline)
            return;
        TiradaDados tirada = partida.JugadorActual.UltimaTirada;
        Enviar(EvTirada, new int[] { tirada.Tiradas[0].Valor, tirada.Tiradas.Count > 1 ? tirada.Tiradas[1].Valor : 0 });
    }

    //Manda el movimiento que se acaba de hacer aquí (ficha 1..4, dado 0 o 1, -1 la bonificación)
    public void SendMoverEv(int idFicha, int dado)
    {
        if (AppScript.tipoPartida == TipoPartida.OnLine && AppScript.partida.MandarEventoOnline)
            Enviar(EvMover, new int[] { idFicha, dado });
    }

    //Se acabó el tiempo del turno: pasa al siguiente aquí y en los demás
    public void SendCancelarTurnoEv(bool porTiempo)
    {
        if (CancelarTurno(porTiempo))
            Enviar(EvCancelarTurno, porTiempo);
    }

    void Enviar(byte codigo, object contenido)
    {
        PhotonNetwork.RaiseEvent(codigo, contenido, true, new RaiseEventOptions { Receivers = ReceiverGroup.All });
    }

    //Los eventos vuelven también a quien los manda: lo propio ya está hecho, salvo el color, que decide el master
    void OnEvent(byte codigo, object contenido, int emisor)
    {
        if (AppScript.tipoPartida != TipoPartida.OnLine)
            return;
        if (codigo == EvColor)
        {
            if (IsLocalPlayerMaster())
                Sentar((ColorJuego)(int)contenido, emisor);
            return;
        }
        if (emisor == LocalPlayer().ID)
            return;
        switch (codigo)
        {
            case EvTirada:
                AppScript.AplicarTirada(((int[])contenido)[0], ((int[])contenido)[1]);
                break;
            case EvMover:
                AppScript.AplicarMovimiento(((int[])contenido)[0], ((int[])contenido)[1]);
                break;
            case EvCancelarTurno:
                CancelarTurno((bool)contenido);
                break;
        }
    }

    //El que pide el color se sienta en lugar de su Bot, aunque la partida ya haya empezado
    void Sentar(ColorJuego color, int emisor)
    {
        Partida partida = AppScript.partida;
        Player pl = partida.PlayerByColor(color);
        PhotonPlayer jugador = PhotonNetwork.playerList.FirstOrDefault(p => p.ID == emisor);
        if (pl == null || pl.Tipo != TipoPlayer.Bot || jugador == null || partida.PlayerByPhotonId(emisor) != null)
            return;
        pl.Tipo = jugador.isLocal ? TipoPlayer.Human : TipoPlayer.Online;
        pl.PhotonId = emisor;
        pl.Nombre = jugador.name;
        AppScript.actualizarHUD = true;
        if (pl.Tipo != TipoPlayer.Human)
            return;
        AppScript.menuGame.CargarPantalla();
        //Si le tocaba tirar al Bot, ahora tira el humano con el botón
        if ((AppScript.gameMode == GameState.TirarDados && partida.JugadorActual == pl) || (AppScript.gameMode == GameState.Sorteo && pl.Empate))
        {
            AppScript.touchstate = TouchState.Idle;
            MenuGame.TweenButton();
            if (AppScript.gameMode == GameState.TirarDados)
                cuentaAtras.Enable();
        }
    }

    //Fin del turno mientras el jugador elige; no a mitad de una tirada o de un movimiento
    bool CancelarTurno(bool porTiempo)
    {
        GameState modo = AppScript.gameMode;
        Player pl = AppScript.partida.JugadorActual;
        if (pl == null || (modo != GameState.TirarDados && modo != GameState.ElegirDado && modo != GameState.ElegirFicha))
            return false;
        cuentaAtras.Disable();
        if (porTiempo)
            AppScript.partida.NuevoMensaje(new Mensaje(Localization.Get("TiempoAgotado").Replace("{0}", pl.Nombre), pl.Color));
        AppScript.touchstate = TouchState.Idle;
        AppScript.gameMode = GameState.CambioTurno;
        return true;
    }

    //El estado de la sala: los asientos y las fichas; quien espera (OnlineStandBy) también ronda y turno
    void AplicarEstado(Hashtable estado)
    {
        Partida partida = AppScript.partida;
        bool espera = AppScript.gameMode == GameState.OnlineStandBy;
        if (estado.ContainsKey("n0"))
        {
            if (espera || estado["d"].ToString() != partida.SerializarPlayers())
            {
                partida.SetStatus(estado);
                LiberarAsientos(-1);
            }
            else
            {
                partida.SetCheckedStatus(estado);
            }
            //El progreso de las fichas que se han colocado
            foreach (Player pl in partida.Players)
                pl.ActualizarProgreso();
        }
        //El turno empieza de nuevo; el sorteo lo hace el master y los demás esperan
        if (espera)
            AppScript.gameMode = partida.Ronda > 0 ? GameState.DecidirTurno : IsLocalPlayerMaster() ? GameState.Inicio : GameState.OnlineStandBy;
    }

    //Los asientos de quien ya no está en la sala, o de quien la deja, vuelven a ser Bots
    public void LiberarAsientos(int idSale)
    {
        foreach (Player pl in AppScript.partidaOnline.Players)
        {
            if (pl.PhotonId > 0 && (pl.PhotonId == idSale || !PhotonNetwork.playerList.Any(p => p.ID == pl.PhotonId)))
            {
                pl.Tipo = TipoPlayer.Bot;
                pl.PhotonId = -1;
                pl.Nombre = "Bot " + pl.Id;
            }
        }
        AppScript.actualizarHUD = true;
    }

    void OnCreatedRoom()
    {
        creador = true;
    }

    //Quien entra en una sala ya creada prepara la partida con sus opciones y espera su estado
    void OnJoinedRoom()
    {
        estadoPublicado = string.Empty;
        if (creador)
        {
            creador = false;
            return;
        }
        Hashtable estado = PhotonNetwork.room.customProperties;
        AppScript.tipoPartida = TipoPartida.OnLine;
        AppScript.NuevaPartida();
        Partida partida = AppScript.partida;
        partida.opciones = partida.DeserializarOpciones(estado["o"].ToString());
        partida.CrearJugadores();
        partida.CrearPrefabs();
        partida.ActualizarTrayectos();
        AppScript.tablero.GetComponent<Renderer>().material = AppScript.TableroMaterial();
        estadoPendiente = estado;
        AppScript.bAceptarEspera = true;
    }

    void OnLeftRoom()
    {
        estadoPendiente = null;
        cuentaAtras.Disable();
    }

    void OnDisconnectedFromPhoton()
    {
        OnLeftRoom();
    }

    //Lo que el master pone en la sala corrige aquí lo que falte (eventos perdidos, asientos nuevos)
    void OnPhotonCustomRoomPropertiesChanged(Hashtable cambios)
    {
        if (!IsLocalPlayerMaster() && estadoPendiente == null && AppScript.tipoPartida == TipoPartida.OnLine)
            AplicarEstado(PhotonNetwork.room.customProperties);
    }
}
