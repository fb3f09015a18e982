// Stand-in for Photon PUN classic (PhotonNetwork, ExitGames.Client.Photon.Hashtable, RoomInfo/Room,
// PhotonPlayer): not the real service but an in-process lobby. This process is the one client; the
// rooms it creates are turn-based and live (listed even when empty) until the process ends. Answers
// come as on a network: queued, then delivered in the next frame as Unity messages (OnJoinedRoom...)
// to every MonoBehaviour of every active GameObject, and raised events to PhotonNetwork.OnEventCall.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace ExitGames.Client.Photon
{
    // Photon's table: a missing key reads as null instead of throwing.
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get { object v; return TryGetValue(key, out v) ? v : null; }
            set { base[key] = value; }
        }
    }
}

public enum ClientState { Disconnected, Connecting, ConnectedToMaster, JoinedLobby, Joining, Joined, Leaving, Disconnecting }

public enum ConnectionState { Disconnected, Connecting, Connected, Disconnecting }

public enum DisconnectCause { ExceptionOnConnect, DisconnectByClientTimeout }

/// <summary>
/// Only All is defined here, whereas PUN also has Others (value 0, the default in
/// RaiseEventOptions) and MasterClient. A fresh RaiseEventOptions here therefore holds the
/// undefined value 0, and RaiseEvent queues nothing for it.
/// </summary>
public enum ReceiverGroup { All = 1 }

// Only the default lobby exists.
public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
    /// <summary>
    /// The constructor is private here, so Default is the only lobby there can be, whereas PUN's
    /// TypedLobby has public constructors, one of them taking a lobby name and type.
    /// </summary>
    TypedLobby() { }
}

public class RoomOptions
{
    public byte MaxPlayers;                         // 0: sin límite
    public Hashtable CustomRoomProperties;
    public string[] CustomRoomPropertiesForLobby;   // las únicas propiedades que ve el listado
}

public class RaiseEventOptions
{
    public ReceiverGroup Receivers;
}

public class PhotonPlayer
{
    public readonly bool isLocal;
    public int ID { get; internal set; }
    public string name { get; internal set; }

    internal PhotonPlayer(bool local, int id, string nombre)
    {
        isLocal = local;
        ID = id;
        name = nombre;
    }
}

// A room as the lobby lists it: only the properties listed for the lobby.
public class RoomInfo
{
    internal string nombre;
    internal int cuenta;
    internal int maximo;
    internal bool abierta = true, vista = true;
    internal Hashtable propiedades = new Hashtable();

    public string name { get { return nombre; } }
    public int playerCount { get { return cuenta; } }
    public int maxPlayers { get { return maximo; } }
    public bool open { get { return abierta; } }
    public Hashtable customProperties { get { return propiedades; } }
}

// The room itself, as its players see it (PhotonNetwork.room).
public class Room : RoomInfo
{
    internal string version;
    internal string[] enLobby;
    internal List<PhotonPlayer> jugadores = new List<PhotonPlayer>();
    internal PhotonPlayer master;

    public new bool open { get { return abierta; } set { abierta = value; } }
    public bool visible { get { return vista; } set { vista = value; } }

    // Merges (a null value deletes the key); the room's players hear of it next frame.
    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        if (PhotonNetwork.room != this)
            return;
        Hashtable cambios = PhotonNetwork.Mezclar(propiedades, propertiesToSet);
        PhotonNetwork.EnCola(() => { if (PhotonNetwork.room == this) PhotonNetwork.Llamar("OnPhotonCustomRoomPropertiesChanged", cambios); });
    }
}

// The hidden object whose frames drive the network.
class PhotonMono : MonoBehaviour
{
    void Update()
    {
        PhotonNetwork.Procesar();
    }
}

public static class PhotonNetwork
{
    public delegate void EventCallback(byte eventCode, object content, int senderId);

    // Raised events that reach this client (not cleared by Reiniciar).
    public static EventCallback OnEventCall;

    static ClientState estado;
    static string version;
    static int ultimoId;
    static List<Room> salas = new List<Room>();
    static Dictionary<string, RoomInfo> listado = new Dictionary<string, RoomInfo>();
    static List<KeyValuePair<double, Action>> cola = new List<KeyValuePair<double, Action>>();    // {frame que la pidió, acción}
    static PhotonMono mono;

    public static PhotonPlayer player { get; private set; } = new PhotonPlayer(true, -1, "");
    public static Room room { get; private set; }

    public static ConnectionState connectionState
    {
        get
        {
            switch (estado)
            {
                case ClientState.Disconnected: return ConnectionState.Disconnected;
                case ClientState.Connecting: return ConnectionState.Connecting;
                case ClientState.Disconnecting: return ConnectionState.Disconnecting;
                default: return ConnectionState.Connected;
            }
        }
    }

    public static bool connected { get { return connectionState == ConnectionState.Connected; } }
    public static bool insideLobby { get { return estado == ClientState.JoinedLobby; } }
    public static bool inRoom { get { return estado == ClientState.Joined; } }

    public static string playerName
    {
        get { return player.name; }
        set { player.name = value; }
    }

    public static bool isMasterClient { get { return inRoom && room.master == player; } }
    public static PhotonPlayer[] playerList { get { return room == null ? new PhotonPlayer[0] : room.jugadores.ToArray(); } }

    public static int countOfRooms { get { return connected ? Salas().Count() : 0; } }
    /// <summary>
    /// This is a fixed count of this one client: 1 when connected and outside a room, otherwise 0.
    /// PUN reports the number of players on the master server as the server sends it.
    /// </summary>
    public static int countOfPlayersOnMaster { get { return connected && room == null ? 1 : 0; } }

    static bool EnMaster { get { return estado == ClientState.ConnectedToMaster || estado == ClientState.JoinedLobby; } }

    // Rooms of this game version.
    static IEnumerable<Room> Salas() { return salas.Where(s => s.version == version); }
    static Room Sala(string nombre) { return Salas().FirstOrDefault(s => s.nombre == nombre); }
    static bool Cabe(Room s) { return s.abierta && (s.maximo == 0 || s.cuenta < s.maximo); }

    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (estado != ClientState.Disconnected)
            return false;
        version = gameVersion;
        estado = ClientState.Connecting;
        EnCola(() =>
        {
            if (estado != ClientState.Connecting)
                return;
            // The only way to fail here is Unity reporting no network at all, whereas PUN's
            // ConnectUsingSettings connects to the server named in its PhotonServerSettings and
            // fails when that server can't be reached.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                estado = ClientState.Disconnected;
                Llamar("OnFailedToConnectToPhoton", DisconnectCause.ExceptionOnConnect);
                Llamar("OnDisconnectedFromPhoton");
                return;
            }
            // The ID is given once, at the first connection, and kept in and out of rooms, whereas
            // in PUN the local player's ID is the actor number the server assigns on each room
            // join.
            if (player.ID < 0)
                player.ID = ++ultimoId;
            Llamar("OnConnectedToPhoton");
            AlMaster();
        });
        return true;
    }

    static void AlMaster()
    {
        estado = ClientState.ConnectedToMaster;
        EnCola(() =>
        {
            if (estado != ClientState.ConnectedToMaster)
                return;
            estado = ClientState.JoinedLobby;
            Llamar("OnJoinedLobby");
            Llamar("OnReceivedRoomListUpdate");
        });
    }

    public static void Disconnect()
    {
        if (estado == ClientState.Disconnected)
            return;
        estado = ClientState.Disconnecting;
        EnCola(() =>
        {
            if (estado != ClientState.Disconnecting)
                return;
            Cortar();
            Llamar("OnDisconnectedFromPhoton");
        });
    }

    static void Cortar()
    {
        if (room != null)
            Sacar(room, player);
        room = null;
        listado.Clear();
        estado = ClientState.Disconnected;
    }

    // The rooms listed in the lobby; kept from the last time in the lobby.
    public static RoomInfo[] GetRoomList()
    {
        if (insideLobby)
        {
            foreach (Room s in Salas())
            {
                RoomInfo ri;
                bool esta = listado.TryGetValue(s.nombre, out ri);
                if (!s.vista)
                {
                    listado.Remove(s.nombre);
                    continue;
                }
                if (!esta)
                    listado[s.nombre] = ri = new RoomInfo();
                ri.nombre = s.nombre;
                ri.cuenta = s.cuenta;
                ri.maximo = s.maximo;
                ri.abierta = s.abierta;
                ri.vista = s.vista;
                ri.propiedades.Clear();
                foreach (string clave in s.enLobby)
                    if (s.propiedades.ContainsKey(clave))
                        ri.propiedades[clave] = s.propiedades[clave];
            }
        }
        return listado.Values.ToArray();
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!EnMaster)
            return false;
        RoomOptions op = roomOptions ?? new RoomOptions();
        Room s = new Room();
        s.nombre = string.IsNullOrEmpty(roomName) ? Guid.NewGuid().ToString() : roomName;
        s.version = version;
        s.maximo = op.MaxPlayers;
        s.enLobby = op.CustomRoomPropertiesForLobby == null ? new string[0] : op.CustomRoomPropertiesForLobby.ToArray();
        if (op.CustomRoomProperties != null)
            Mezclar(s.propiedades, op.CustomRoomProperties);
        Pedir("OnPhotonCreateRoomFailed", () =>
        {
            if (Sala(s.nombre) != null)
                return new object[] { (short)32766, "A game with the specified id already exist." };
            salas.Add(s);
            Entrar(s, "OnCreatedRoom");
            return null;
        });
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        if (!EnMaster || string.IsNullOrEmpty(roomName))
            return false;
        Pedir("OnPhotonJoinRoomFailed", () =>
        {
            Room s = Sala(roomName);
            if (s == null)
                return new object[] { (short)32758, "Game does not exist" };
            if (!s.abierta)
                return new object[] { (short)32764, "Game closed" };
            if (!Cabe(s))
                return new object[] { (short)32765, "Game full" };
            Entrar(s, null);
            return null;
        });
        return true;
    }

    // The oldest visible room, open and with a free place.
    public static bool JoinRandomRoom()
    {
        if (!EnMaster)
            return false;
        Pedir("OnPhotonRandomJoinFailed", () =>
        {
            Room s = Salas().FirstOrDefault(x => x.vista && Cabe(x));
            if (s == null)
                return new object[] { (short)32760, "No match found" };
            Entrar(s, null);
            return null;
        });
        return true;
    }

    // A request to the server: answered next frame, by the join or by the failure callback.
    static void Pedir(string fallo, Func<object[]> peticion)
    {
        ClientState previo = estado;
        estado = ClientState.Joining;
        EnCola(() =>
        {
            if (estado != ClientState.Joining)
                return;
            object[] error = peticion();
            if (error == null)
                return;
            estado = previo;
            Llamar(fallo, error);
        });
    }

    static void Entrar(Room s, string creada)
    {
        Meter(s, player);
        room = s;
        estado = ClientState.Joined;
        if (creada != null)
            Llamar(creada);
        Llamar("OnJoinedRoom");
    }

    static void Meter(Room s, PhotonPlayer p)
    {
        s.jugadores.Add(p);
        s.cuenta = s.jugadores.Count;
        if (s.master == null)
            s.master = p;
    }

    static void Sacar(Room s, PhotonPlayer p)
    {
        s.jugadores.Remove(p);
        s.cuenta = s.jugadores.Count;
        if (s.master == p)
            s.master = s.jugadores.OrderBy(j => j.ID).FirstOrDefault();
    }

    public static bool LeaveRoom()
    {
        if (!inRoom)
            return false;
        estado = ClientState.Leaving;
        Room s = room;
        EnCola(() =>
        {
            if (estado != ClientState.Leaving)
                return;
            Sacar(s, player);
            room = null;
            Llamar("OnLeftRoom");
            AlMaster();
        });
        return true;
    }

    // Only in a room. Receivers.All delivers it back to this client next frame; no other
    // client is connected.
    public static bool RaiseEvent(byte eventCode, object eventContent, bool sendReliable, RaiseEventOptions options)
    {
        if (!inRoom || eventCode >= 200)
            return false;
        RaiseEventOptions op = options ?? new RaiseEventOptions();
        Room s = room;
        int emisor = player.ID;
        object contenido = eventContent;
        if (contenido is Hashtable)
            contenido = Mezclar(new Hashtable(), (Hashtable)contenido);
        else if (contenido is Array)
            contenido = ((Array)contenido).Clone();
        if (op.Receivers == ReceiverGroup.All)
            EnCola(() => Recibir(s, eventCode, contenido, emisor));
        return true;
    }

    static void Recibir(Room s, byte codigo, object contenido, int emisor)
    {
        if (room != s || OnEventCall == null)
            return;
        foreach (EventCallback d in OnEventCall.GetInvocationList())
            Escena.Ejecutar(d.Target as MonoBehaviour, () => d(codigo, contenido, emisor));
    }

    // Tests only: forgets rooms, connection, local player and pending answers.
    public static void Reiniciar()
    {
        salas.Clear();
        listado.Clear();
        cola.Clear();
        estado = ClientState.Disconnected;
        version = null;
        ultimoId = 0;
        room = null;
        player = new PhotonPlayer(true, -1, "");
    }

    // Merges origen into destino (a null value deletes the key); returns the changes.
    internal static Hashtable Mezclar(Hashtable destino, Hashtable origen)
    {
        Hashtable cambios = new Hashtable();
        foreach (KeyValuePair<object, object> kv in origen)
        {
            if (kv.Value == null)
                destino.Remove(kv.Key);
            else
                destino[kv.Key] = kv.Value;
            cambios[kv.Key] = kv.Value;
        }
        return cambios;
    }

    internal static void EnCola(Action a)
    {
        if (mono == null)
            mono = new GameObject("PhotonMono").AddComponent<PhotonMono>();
        cola.Add(new KeyValuePair<double, Action>(Time.t, a));
    }

    // One frame: a lost network drops the connection, then what was queued before this frame runs.
    internal static void Procesar()
    {
        if (estado != ClientState.Disconnected && estado != ClientState.Connecting
            && Application.internetReachability == NetworkReachability.NotReachable)
        {
            Cortar();
            Llamar("OnConnectionFail", DisconnectCause.DisconnectByClientTimeout);
            Llamar("OnDisconnectedFromPhoton");
        }
        while (cola.Count > 0 && cola[0].Key != Time.t)
        {
            Action a = cola[0].Value;
            cola.RemoveAt(0);
            try
            {
                a();
            }
            catch (Exception ex)
            {
                Escena.Registrar(ex);
            }
        }
    }

    internal static void Llamar(string metodo)
    {
        Enviar(metodo, new object[0]);
    }

    internal static void Llamar(string metodo, object arg)
    {
        Enviar(metodo, new object[] { arg });
    }

    // As a Unity message: the method of that name, public or not, on every MonoBehaviour.
    static void Enviar(string metodo, object[] args)
    {
        foreach (GameObject go in Escena.Objetos.ToArray())
        {
            if (go == null || !go.activeInHierarchy)
                continue;
            foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
            {
                MethodInfo m = null;
                for (Type t = mb.GetType(); m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(metodo, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (m == null)
                    continue;
                int n = m.GetParameters().Length;
                if (n == 0 || n == args.Length)
                    Escena.Ejecutar(mb, () => m.Invoke(mb, n == 0 ? null : args));
            }
        }
    }
}
