/*
 * Holds the state of one Parchís match and moves it between local play and a Photon room. That
 * state covers six player slots, the ordered list of players actually in play, turn, round,
 * per-round progress rows and a capped message console. The constructor copies the menu options,
 * builds the board, seeds six players and the first progress row. CrearJugadores sets names or
 * bots and then OrdenarPlayersByColor fills PlayersJuego, which EstablecerOrdenJuego rotates so
 * the draw winner plays first. RoomProps and RoomStatus pack the state into short hashtable keys,
 * and SetStatus, SetStatusWhileWaiting and SetCheckedStatus read the same keys back in the same
 * slot order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Parchis.Dices;
using ExitGames.Client.Photon;

namespace Parchis.Engine
{
    /// <summary>
    /// Many members read and write static AppScript state (gameMode, tipoPartida, turnManager and
    /// the HUD and console refresh flags), so their effect depends on the current scene state as
    /// well as on this object.
    /// </summary>
    public class Partida
    {
        /// <summary>
        /// Filled from the menu by OpcionesToPartida and sent to the room as a six-character string
        /// by SerializarOpciones.
        /// </summary>
        public OpcionesPartida opciones;
        /// <summary>
        /// Kept apart from opciones.tipoTablero; NumMaxPlayers, ReasignarColores, CrearJugadores,
        /// OrdenarPlayersByColor and SerializarOpciones all read this field rather than the one
        /// inside opciones.
        /// </summary>
        public TipoTablero tipoTablero;
        private Tablero tablero;
        /// <summary>
        /// Every slot in construction order; the online keys n0, i0, c0, f0 and so on, and the
        /// ';'-separated type list, index into this order, so both peers must keep the same order.
        /// </summary>
        private List<Player> players=new List<Player>();
        /// <summary>
        /// Only slots whose type is not No, first sorted by color index and then rotated so the
        /// draw winner sits at index 0; turno indexes this list.
        /// </summary>
        private List<Player> playersJuego=new List<Player>();
        private List<Mensaje> mensajesConsola;
        /// <summary>
        /// Index into PlayersJuego of the player whose turn it is; -1 makes JugadorActual null.
        /// </summary>
        private int turno;
        /// <summary>
        /// Zero before the match starts (see Comenzada); CambiarRonda increments it.
        /// </summary>
        private int ronda;
        private bool acabada;
        private float segundos;
        /// <summary>
        /// One row of progress values per round, one value per slot in Players; row 0 is all zeros
        /// from InicializarProgresos and CambiarRonda appends a row.
        /// </summary>
        private List<List<float>> progresos;
        public GameState lastGameMode;
        /// <summary>
        /// Index in PlayersJuego that EstablecerOrdenJuego last rotated to the front; -1 means no
        /// draw winner yet, and it travels to the room under key s.
        /// </summary>
        private int ganadorSorteo=-1;

        public Partida()
        {
            this.mensajesConsola = new List<Mensaje>();
            this.opciones = new OpcionesPartida();
            // Must run before the board is built, because the Tablero constructor takes
            // tipoTablero, which OpcionesToPartida sets.
            this.OpcionesToPartida();
            this.Tab = new Tablero(tipoTablero);
            players = new List<Player>();
            // Six slots are created even for a four-player board; the last two start as type No,
            // so a four-player setup can leave them out.
            players.Add(new Player(1,"Player 1",TipoPlayer.Human,ColorJuego.Verde));
            players.Add(new Player(2, "CPU 1", TipoPlayer.CPU, ColorJuego.Amarillo));
            players.Add(new Player(3, "CPU 2", TipoPlayer.CPU, ColorJuego.Azul));
            players.Add(new Player(4, "CPU 3", TipoPlayer.CPU, ColorJuego.Rojo));
            players.Add(new Player(5, "CPU 4", TipoPlayer.No, ColorJuego.Morado));
            players.Add(new Player(6, "CPU 5", TipoPlayer.No, ColorJuego.Naranja));
            // Runs after the slots exist, so the first progress row gets one zero per slot, six
            // here.
            this.InicializarProgresos();
        }

        #region PROPIEDADES

        public List<Player> Players
        {
            get
            {
                return players;
            }
            set
            {
                this.players = value;
            }
        }

        public List<Player> PlayersJuego
        {
            get
            {
                return playersJuego;
            }
            set
            {
                this.playersJuego = value;
            }
        }

        public Player JugadorActual
        {
            get
            {
                // Null before a turn is assigned or when nobody is in play; otherwise turno must
                // stay below the PlayersJuego count, which ConsolidarPartida keeps by calling
                // CambiarRonda once turno runs past the end.
                return this.turno == -1 || PlayersJuego.Count == 0 ? null : PlayersJuego[this.turno];
            }
        }

        public Tablero Tab
        {
            get
            {
                return this.tablero;
            }
            set { this.tablero = value; }
        }

        public List<Mensaje> MensajesConsola
        {
            get { return this.mensajesConsola; }
            set { this.mensajesConsola = value; }
        }

        public int Turno { 
            get { return turno; } 
            set { turno = value; } 
        }

        public int Ronda
        {
            get { return ronda; }
            set { ronda = value; }
        }

        public int GanadorSorteo
        {
            get { return ganadorSorteo; }
            set { ganadorSorteo = value; }
        }

        //Metodo que indica si en la partida el jugador actual es Humano
        public bool isHuman
        {
            get { return JugadorActual == null ? false : JugadorActual.Tipo == TipoPlayer.Human; }
        }

        public bool Comenzada
        {
            // Reads only Ronda, so the match counts as started after the first CambiarRonda or
            // after a room status whose r is above zero.
            get { return Ronda > 0; }
        }

        //Todas las fichas de todos los jugadores
        public List<Ficha> Fichas
        {
            get
            {
                // Rebuilt on each access from every slot in Players, including slots of type No;
                // AllFichas covers only PlayersJuego.
                List<Ficha> fichas = new List<Ficha>();
                foreach (Player player in this.Players)
                {
                    fichas.AddRange(player.Fichas);
                }

                return fichas;
            }
        }

        public bool Acabada
        {
            get { return this.acabada; }
            set { this.acabada = value; }
        }

        public float Segundos
        {
            get { return this.segundos; }
            set { this.segundos = value; }
        }

        public int NumMaxPlayers
        {
            get
            {
                // Zero while no board exists, otherwise 4 for the simple board and 6 for any
                // other; JugadoresValidos uses it to require enough unused slots.
                int num = 0;
                if (this.Tab != null)
                {
                    if (this.tipoTablero == TipoTablero.sencillo)
                    {
                        num = 4;
                    }
                    else
                    {
                        num = 6;
                    }
                }
                return num;
            }
        }

        public int NumMaxDados
        {
            get
            {
                // One die unless the options select NumDados.dos.
                int num = 1;
                if (opciones.numDados == NumDados.dos)
                {
                    num = 2;
                }

                return num;
            }
        }


        public List<List<float>> Progresos
        {
            get { return progresos; }
            set { progresos = value; }
        }


        public ExitGames.Client.Photon.Hashtable RoomProps
        {
            get
            {
                // Keys: r round, t turn, m the current AppScript.gameMode as an int, g last
                // progress row, d player types, o options string. SetStatus reads the same keys,
                // so names must match on both sides.
                ExitGames.Client.Photon.Hashtable props = new ExitGames.Client.Photon.Hashtable();

                props.Add("r", Ronda);
                props.Add("t", Turno);
                props.Add("m", (int)AppScript.gameMode);
                props.Add("g", SerializarProgresos());
                props.Add("d", SerializarPlayers());
                props.Add("o", SerializarOpciones(this.opciones));

                return props;
            }
        }

        public ExitGames.Client.Photon.Hashtable TurnoRonda
        {
            get
            {
                // Smaller status with round, turn and the draw winner under s, in the shape
                // SetStatusWhileWaiting reads.
                ExitGames.Client.Photon.Hashtable roomStatus = new ExitGames.Client.Photon.Hashtable();

                roomStatus.Add("r", Ronda);
                roomStatus.Add("t", Turno);
                if (!roomStatus.ContainsKey("s") || (int)roomStatus["s"] != GanadorSorteo)
                    roomStatus.Add("s", GanadorSorteo);

                return roomStatus;
            }
        }

        //Actualiza la propiedad RoomProps para enviarlo
        public ExitGames.Client.Photon.Hashtable RoomStatus
        {
            get
            {
                // Starts from RoomProps and adds, for each slot index i, n name, i Photon id, c
                // color as int and f serialized pieces, so six slots give n0 to n5 and so on;
                // SetStatus reads them back with the same indexes.
                ExitGames.Client.Photon.Hashtable roomStatus = RoomProps;
                int i = 0;
                foreach (Player pl in Players)
                {
                    roomStatus.Add("n" + i.ToString(), pl.Nombre);
                    roomStatus.Add("i" + i.ToString(), pl.PhotonId);
                    roomStatus.Add("c" + i.ToString(), (int)pl.Color);
                    roomStatus.Add("f" + i.ToString(), pl.SerializarFichas());
                    i++;
                }
                // RoomProps adds no s key, so the draw winner is placed here.
                if (!roomStatus.ContainsKey("s") || (int)roomStatus["s"] != GanadorSorteo)
                    roomStatus.Add("s", GanadorSorteo);

                return roomStatus;
            }
        }

        public bool IsLocalPlayerRoomMaster
        {
            get
            {
                // False when AppScript.turnManager is null.
                if (AppScript.turnManager != null)
                    return AppScript.turnManager.IsLocalPlayerMaster();
                else
                    return false;
            }
        }
        
        public bool ControlarJuego
        {
            get
            {               
                // This peer drives play when it is room master and the current player is not a
                // remote Online one, when the match is a local Normal one, or when the current
                // player is this peer's Human in an online match.
                return ((IsLocalPlayerRoomMaster && JugadorActual.Tipo != TipoPlayer.Online) || AppScript.tipoPartida == TipoPartida.Normal || (isHuman && AppScript.tipoPartida == TipoPartida.OnLine));
            }
        }

        public bool MandarEventoOnline
        {
            get
            {
                // Same test as ControlarJuego without the local-match case, so in a Normal match
                // no event is sent unless the master condition holds.
                return (IsLocalPlayerRoomMaster && JugadorActual.Tipo != TipoPlayer.Online) || (isHuman && AppScript.tipoPartida == TipoPartida.OnLine);
            }
        }

        public object IsLocalOrMaster { get; private set; }
        #endregion

        //Pasa las opciones del menu a las opciones de partida
        public void OpcionesToPartida()
        {
            // Copies field by field from the menu options, so opciones stays its own object; the
            // board type is also mirrored into the tipoTablero field that the board code reads.
            this.opciones.barrerasBlancas = AppScript.opciones.opcionesPartida.barrerasBlancas;
            this.opciones.barrerasMulti = AppScript.opciones.opcionesPartida.barrerasMulti;
            this.opciones.contar6 = AppScript.opciones.opcionesPartida.contar6;
            this.opciones.dificultad = AppScript.opciones.opcionesPartida.dificultad;
            this.opciones.fichaSalida = AppScript.opciones.opcionesPartida.fichaSalida;
            this.opciones.numDados = AppScript.opciones.opcionesPartida.numDados;
            this.opciones.tipoTablero = AppScript.opciones.opcionesPartida.tipoTablero;
            this.tipoTablero = AppScript.opciones.opcionesPartida.tipoTablero;
        }

        //Representación textual del objeto
        public override string ToString()
        {
            // Multi-line text dump; it reads MandarEventoOnline, which calls into
            // AppScript.turnManager, and progresos.ToString prints the list type rather than its
            // values.
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(String.Format("\t turno: {0}", this.turno.ToString()));
            sb.AppendLine(String.Format("\t ronda: {0}", this.ronda.ToString()));
            sb.AppendLine(String.Format("\t acabada: {0}", this.acabada.ToString()));
            sb.AppendLine(String.Format("\t progresos: {0}", this.progresos.ToString()));
            sb.AppendLine(String.Format("\t ganadorSorteo: {0}", this.ganadorSorteo.ToString()));
            sb.AppendLine(String.Format("\t MandarEventoOnline: {0}", this.MandarEventoOnline.ToString()));
            sb.AppendLine(String.Format("\t lastGameMode: {0}", this.lastGameMode.ToString()));
            sb.AppendLine("\t Players:");
            foreach (Player p in this.Players)
            {
                sb.Append(p.ToString());
            }
            sb.AppendLine("\t PlayersJuego:");
            foreach (Player p in this.PlayersJuego)
            {
                sb.Append(p.ToString());
            }

            sb.AppendLine("\t opciones:");
            sb.AppendLine(this.opciones.ToString());

            return sb.ToString();
        }

        //Limpia el tablero, eliminando cualquier PREFAB, HALO o LINEA que estuviera en el
        public void LimpiarTablero()
        {
            // Walks every slot in Players, not only PlayersJuego, and also removes each player's
            // dice; LimpiarHalosLineas below leaves prefabs and dice in place.
            foreach (Player p in this.Players)
            {
                p.DestruirHalos();
                p.DestruirLineas();
                p.DestruirPrefabs();
                p.RemoveDados();

            }
        }

        //Limpia el tablero, eliminando cualquier  HALO o LINEA que estuviera en el
        public void LimpiarHalosLineas()
        {
            foreach (Player p in this.Players)
            {
                p.DestruirHalos();
                p.DestruirLineas();
            }
        }

        //Limpia los jugadores de la partida
        public void ReiniciarJugadores()
        {
            // Resets each slot through Player.ReiniciarJugador; turn, round and progress rows are
            // left as they are.
            foreach (Player pl in Players)
            {
                pl.ReiniciarJugador();
            }
        }

        //Rellena la ronda, el turno y el orden de juego desde el roomstatus
        public void SetStatusWhileWaiting(ExitGames.Client.Photon.Hashtable status)
        {
            // Expects r, t and s to hold ints, as TurnoRonda writes them.
            Ronda = (int)status["r"];
            Turno = (int)status["t"];

            int colorDecisor = (int)status["s"];
            // Reorders only when a winner is known and differs from the one already applied. For
            // example, with s=2 and GanadorSorteo=-1 the third entry of PlayersJuego moves to the
            // front and GanadorSorteo becomes 2, so receiving the same status again changes
            // nothing.
            if (colorDecisor > -1 && GanadorSorteo != colorDecisor)
            {
                EstablecerOrdenJuego(colorDecisor);
            }
        }

        //Rellena toda la información de la partida desde el roomstatus
        public void SetStatus(ExitGames.Client.Photon.Hashtable status)
        {

            //ACTUALIZA RONDA, TURNO Y GAMEMODE
            if (AppScript.gameMode == GameState.OnlineStandBy)
            {
                //Seteamos la ronda y el turno
                Ronda = (int)status["r"];
                Turno = (int)status["t"];
                // Mode m is adopted, except that SorteoRoll is replaced by Sorteo, so this peer
                // enters the draw in Sorteo rather than in the roll state.
                if (status.ContainsKey("m"))
                {
                    int gamemode = (int)status["m"];
                    AppScript.gameMode = (GameState)gamemode;
                    if(AppScript.gameMode == GameState.SorteoRoll)
                    {
                        AppScript.gameMode = GameState.Sorteo;
                    }
                }
                   
                // Progress rows are read only in OnlineStandBy; DeserializarProgresos appends a
                // row unless it gets the all-zero string while rows already exist.
                DeserializarProgresos(status["g"].ToString());
            }

            //DESERIALIZA EL TIPO DE PLAYERS
            DeserializarTipoPlayers(status["d"].ToString());

            //Actualiza el Playerid, y la posicion de las fichas de cada jugador (en caso de que el estado se haya cambiado por alguien)
            int i = 0;
            // Types are read first; then, for each slot, a Photon id equal to this peer's local
            // player ID makes that slot Human, so each peer sees its own slot as Human.
            foreach (Player pl in Players)
            {
                pl.Nombre = status["n" + i.ToString()].ToString();
                int playerid = (int)status["i" + i.ToString()];
                pl.PhotonId = playerid;
                if (AppScript.turnManager.LocalPlayer().ID == playerid)
                {
                    pl.Tipo = TipoPlayer.Human;
                }
                // The color arrives as an int and is cast back to ColorJuego.
                pl.Color = (ColorJuego)(int)status["c" + i.ToString()];
                pl.DeserializarFichas(status["f" + i.ToString()].ToString());
                i++;
            }

            // The rotation runs only when a winner is known and differs from the stored one; only
            // then is PlayersJuego[0] read, so at that point the list needs at least one entry.
            int colorDecisor = (int)status["s"];
            //Colocamos a cada uno en la posición que le ha decidido el sorteo
            if (colorDecisor > -1 && GanadorSorteo != colorDecisor && (int)PlayersJuego[0].Color != colorDecisor)
            {
                EstablecerOrdenJuego(colorDecisor);
            }

            // Reloads the screen and flags the HUD for refresh after every field is set.
            AppScript.menuGame.CargarPantalla();
            AppScript.actualizarHUD = true;
        }

        //Rellena toda la información de la partida desde el roomstatus
        public void SetCheckedStatus(ExitGames.Client.Photon.Hashtable status)
        {
            // Ignored while in standby, where SetStatus applies the full state instead.
            if (AppScript.gameMode == GameState.OnlineStandBy)
                return;
            // For each slot, the received pieces string is compared with what this peer would send
            // now; RoomStatus builds a full snapshot on every access, once per slot. Only slots
            // that differ are overwritten, each logging a console message.
            int i = 0;
            foreach (Player pl in Players)
            {
                //Colocamos los valores solo si no existen en el estado actual de la partida
                if (status["f" + i.ToString()].ToString() != RoomStatus["f" + i.ToString()].ToString())
                {
                    pl.DeserializarFichas(status["f" + i.ToString()].ToString());
                    NuevoMensaje(new Mensaje("Event not received", ColorJuego.Blanco));
                }
                i++;
            }
            AppScript.actualizarHUD = true;
        }

        //Método que termina de consolidar los datos cargados en la partida
        public void ConsolidarPartida()
        {
            try
            {
                // A saved mid-turn state restarts at dice throwing.
                if (AppScript.partidaNormal.lastGameMode == GameState.ElegirFicha || AppScript.partidaNormal.lastGameMode == GameState.ElegirDado
                    ||
                    AppScript.partidaNormal.lastGameMode == GameState.DecidirTurno || AppScript.partidaNormal.lastGameMode == GameState.MoverFicha ||
                     AppScript.partidaNormal.lastGameMode == GameState.MoverDado || AppScript.partidaNormal.lastGameMode == GameState.Roll)
                    AppScript.gameMode = GameState.TirarDados;

                // A saved draw state restarts at Inicio, though the else branch below can still
                // change it to TirarDados.
                if (AppScript.partidaNormal.lastGameMode == GameState.SorteoRoll || AppScript.partidaNormal.lastGameMode == GameState.Sorteo)
                    AppScript.gameMode = GameState.Inicio;

                //Controlar las casillas, por si se ha perdido la info
                if (JugadorActual != null && JugadorActual.UltimaTirada != null && JugadorActual.UltimaTirada.Procesada &&
                    AppScript.gameMode != GameState.TirarDados)
                {
                    // Reached only when the current player's last roll was processed and the mode
                    // is not TirarDados; each piece with a pending target CasTo is settled onto
                    // it.
                    foreach (Ficha ficha in JugadorActual.Fichas)
                    {

                        if (ficha.CasTo != null)
                        {
                            //POS 2

                            if (ficha.CasTo.Ocupada())
                            {
                                // An occupied target means the arriving piece takes the second
                                // position.
                                ficha.PosFicha = PosicionFicha.Segunda;
                            }

                            // With mueve at 20 and the target occupied, the piece in first
                            // position is checked. If it has another color it goes home to
                            // casas[Id-1], so piece Id 1 takes the first home cell, and the
                            // arriving piece takes first position.
                            if (JugadorActual.mueve == 20 && ficha.CasTo.Ocupada())
                            {
                                //COMER
                                Ficha fichaCome = ficha.CasTo.getFichaPos1();
                                if (fichaCome.Jugador.Color != ficha.Jugador.Color)
                                {
                                    fichaCome.Cas = fichaCome.Jugador.casas[fichaCome.Id - 1];
                                    fichaCome.PosFicha = PosicionFicha.Primera;

                                    
                                    // Both texts come from Localization with {0} replaced: Comido
                                    // with the captured player's name, Comer with the current
                                    // player's name.
                                    NuevoMensaje(new Mensaje(Localization.Get("Comido").Replace("{0}", fichaCome.Jugador.Nombre), fichaCome.Jugador.Color));
                                    NuevoMensaje(new Mensaje(Localization.Get("Comer").Replace("{0}", JugadorActual.Nombre), JugadorActual.Color));
                                    ficha.PosFicha = PosicionFicha.Primera;
                                }
                            }

                            // The move is committed by copying CasTo into Cas, whether or not a
                            // capture happened.
                            ficha.Cas = ficha.CasTo;
                        }
                    }

                    // The turn passes only when no moves and no sixes remain. For example, with
                    // three players in play and turno 2, turno becomes 3, which equals the count,
                    // so CambiarRonda records progress, increments the round and resets turno to
                    // 0.
                    if (JugadorActual.mueve <= 0 && JugadorActual.Seises <= 0)
                    {
                        turno++;
                        
                        if (Turno >= PlayersJuego.Count)
                        {
                            CambiarRonda();                           
                        }
                        AppScript.gameMode = GameState.TirarDados;
                    }
                }
                else
                {
                    
                    // With no processed roll, or already in TirarDados, play resumes at dice
                    // throwing.
                    AppScript.gameMode = GameState.TirarDados;
                }

            }
            catch(Exception ex)
            {
                // Errors are not rethrown; only the message is stored in AppScript.Excepcion, so
                // gameMode and the pieces may be left partly updated.
                AppScript.Excepcion = ex.Message;
            }

        }

        //Método para posicionar las fichas en la salida y en sus posiciones iniciales
        public void ColocarFichasInicio()
        {
            // Players of type No get their piece prefabs moved to the world origin; the others are
            // placed at home as below.
            foreach (Player player in PlayersJuego)
            {
                if (player.Tipo != TipoPlayer.No)
                {
                    
                    //FICHAS EN SU POSICION INICIAL
                    int numero = 0;
                    foreach (Ficha f in player.Fichas)
                    {
                        // Piece n goes to the n-th home cell of its color on the board, in first
                        // position, so the board needs at least as many home cells per color as a
                        // player has pieces.
                        f.Cas = Tab.CasasByColor(player.Color)[numero];
                        f.prefab.transform.position = f.Cas.Position;
                        f.PosFicha = PosicionFicha.Primera;
                        numero++;
                    }

                    //COGEMOS LA FICHA NUMERO 1 Y LA COLOCAMOS EN LA SALIDA
                    if (this.opciones.fichaSalida == FichaSalida.Una)
                    {
                        // With one starting piece, piece 0 moves to trayecto[0], the first cell of
                        // its path.
                        player.Fichas[0].Cas = player.trayecto[0];
                        player.Fichas[0].prefab.transform.position = player.Fichas[0].Cas.Position;
                    }
                    else if (this.opciones.fichaSalida == FichaSalida.Dos)
                    {
                        // With two, pieces 0 and 1 share trayecto[0], piece 0 at Position in first
                        // place and piece 1 at Position2 in second place; any other FichaSalida
                        // value leaves every piece at home.
                        player.Fichas[0].Cas = player.trayecto[0];
                        player.Fichas[0].prefab.transform.position = player.Fichas[0].Cas.Position;
                        player.Fichas[0].PosFicha = PosicionFicha.Primera;

                        player.Fichas[1].Cas = player.trayecto[0];
                        player.Fichas[1].prefab.transform.position = player.Fichas[1].Cas.Position2;
                        player.Fichas[1].PosFicha = PosicionFicha.Segunda;
                    }
                }
                else
                {
                    foreach(Ficha f in player.Fichas)
                        f.prefab.transform.position = Vector3.zero;
                }
            }
        }

        public void ColocarFichas()
        {
            // Unlike ColocarFichasInicio, covers every slot in Players and leaves placement to
            // each Player.
            foreach (Player player in Players)
            {
                player.ColocarFichas();
            }
        }

        //Ejecuta todo lo necesario para terminar la ronda y cambiar a la siguiente
        public void CambiarRonda()
        {
            // Progress is recorded before the round number changes, so the new row holds the
            // values at the end of the finished round. For example, ending round 3 appends a row,
            // sets Ronda to 4 and logs the localized NuevaRonda text followed by 4.
            GenerarProgresos();
            this.Ronda++;
            this.Turno = 0;
            NuevoMensaje(new Mensaje(Localization.Get("NuevaRonda") + " " + this.Ronda.ToString(), ColorJuego.Blanco));
        }

        //Inicializa el registro de progresos de cada jugador
        public void InicializarProgresos()
        {
            // Replaces any earlier history with a single zero row sized to Players, so every later
            // row starts from this baseline.
            this.Progresos = new List<List<float>>();
            List<float> listProgresosInicial = new List<float>();
            foreach (Player pl in Players)
            {
                listProgresosInicial.Add(0);
            }
            this.Progresos.Add(listProgresosInicial);
        }

        //Metodo para registrar el progreso de cada jugador en cada ronda
        public void GenerarProgresos()
        {
            // Reads every slot, including unused ones, so each row has one value per slot in
            // Players order.
            List<float> listProgresos = new List<float>();
            foreach (Player pl in Players)
            {                
                listProgresos.Add(pl.StatPartida.Progreso);
            }
            this.Progresos.Add(listProgresos);
        }

        public List<Ficha> getFichaCasilla(Casilla casilla)
        {
            // Matches pieces by cell Id, not by reference, across every slot's pieces; returns an
            // empty list when none match.
            IEnumerable<Ficha> fichasByCasilla = from f in this.Fichas
                    where f.Cas.Id==casilla.Id
                    select f;

            return fichasByCasilla.ToList();
        }

        //Metodo para comprobar si los jugadores son validos para comenzar la partida
        public bool JugadoresValidos()
        {
            bool valida = false;

            bool HumanPlayer = false;
            int noPlayers = 0;
            foreach(Player pl in Players)
            {
                if(pl.Tipo==TipoPlayer.Human)
                {
                    HumanPlayer = true;
                }

                if (pl.Tipo == TipoPlayer.No)
                {
                    noPlayers++;
                }
            }

            // Requires at least one Human, fewer than five No slots (so at least two players), and
            // at least 6 - NumMaxPlayers No slots. On the simple board that means at least two No
            // slots; with no board NumMaxPlayers is 0 and no setup passes.
            valida = HumanPlayer && noPlayers < 5 && !(noPlayers < 6-NumMaxPlayers);
            if(valida) //Miramos si hay jugadores con color repetido
            {
                // Colors are corrected only for a valid setup; the result of ReasignarColores is
                // not used.
                ReasignarColores();
            }

            return valida;
        }

        //Metodo para reasignar los colores si hubiera repetidos
        public bool ReasignarColores()
        {
            bool reasignado = false;
            int MaxColors=0;
            // On the simple board the last two slots are forced to Morado and Naranja and only the
            // first four color values are checked; on other boards six are checked.
            if(tipoTablero == TipoTablero.sencillo)
            {
                MaxColors = 4;
                Players[4].Color = ColorJuego.Morado;
                Players[5].Color = ColorJuego.Naranja;
            }
            else
            {
                MaxColors = 6;                
            }
                        
            // Each color index that no slot owns goes to the first slot, in Players order, whose
            // color is shared. For example, with two Verde players and none Azul, the first Verde
            // slot becomes Azul. Players[4] and Players[5] above need six slots.
            for(int c = 0; c<MaxColors; c++)
            {                
                //Si no hay ninguno con ese color, hay que asignarle uno
                int count = CountPlayerByColor((ColorJuego)c);
                if(count==0)
                {
                    reasignado = true;
                    Player pl = GetFirstDuplicatePlayer();
                    pl.Color = (ColorJuego)c;
                }
                
            }
            return reasignado;
        }

        //Actualiza la totalidad de las estadisticas de cada jugador 
        public void ActualizarEstadisticas()
        {
            // Match stats are updated only for players in play, total stats for every slot, then
            // the online player's own stats through AppScript.OnlinePlayer.
            foreach(Player p in PlayersJuego)
            {
                p.ActualizarEstadisticaPartida();
            }
            foreach(Player p in Players)
            {
                p.ActualizarEstadistica();
            }

            AppScript.OnlinePlayer.ActualizarEstadistica();
        }

        //Devolvemos el jugador que tiene un color en concreto de los que juega
        public Player PlayerJuegoByColor(ColorJuego color)
        {
            return playersJuego.Where(p => p.Color == color).FirstOrDefault();
        }

        //Devolvemos el jugador que tiene un color en concreto de la lista de jugadores
        public Player PlayerByColor(ColorJuego color)
        {
            return players.Where(p => p.Color == color).FirstOrDefault();
        }

        //Devolvemos el primer jugador que tiene un color en concreto de la lista de jugadores
        public Player FirstPlayerByColor(ColorJuego color)
        {
            // Same query as PlayerByColor; null when no slot has that color.
            return players.Where(p => p.Color == color).FirstOrDefault();
        }

        //Devolvemos el primer jugador disponible
        public Player FirstOnlineEmptyPlayer()
        {
            // A slot counts as free when its Photon id is zero or negative; CrearJugadores sets -1
            // on every slot in a non-Normal match.
            return players.Where(p => p.PhotonId <= 0).FirstOrDefault();
        }

        //Devolvemos el jugador que tiene un photonid en concreto 
        public Player PlayerByPhotonId(int photonId)
        {
            // Null when no slot has that Photon id.
            return players.Where(p => p.PhotonId == photonId).FirstOrDefault();
        }

        //Devolvemos el jugador que tiene el colo duplicado
        public Player GetFirstDuplicatePlayer()
        {
            // The join with every ColorJuego value keeps only players whose color is a defined
            // enum value, and the filter keeps those whose color more than one slot holds; null
            // when colors are unique.
            var colors =
                Enum.GetValues(typeof(ColorJuego)).Cast<ColorJuego>().ToList();

            var duplicates =
                from p in players
                join c in colors
                    on p.Color equals c
                where CountPlayerByColor(c) > 1
                select p;

            return duplicates.FirstOrDefault();
        }

        //Devolvemos el primer jugador humano
        public Player FirstHumanPlayer()
        {
            return players.Where(p => p.Tipo == TipoPlayer.Human).FirstOrDefault();           
        }

        //Cuantos jugadores con un color especifico hay
        public int CountPlayerByColor(ColorJuego color)
        {
            // Counts across all slots, including type No ones, so unused slots also count toward
            // duplicates.
            return players.Where(p => p.Color == color).Count();
        }        

        //Devuelve la lista de todas las fichas
        public List<Ficha> AllFichas()
        {
            // Only pieces of players in play, unlike the Fichas property.
            List<Ficha> fichas = new List<Ficha>();
            foreach(Player pl in PlayersJuego)
            {
                fichas.AddRange(pl.Fichas);
            }

            return fichas;
        }

        //Actualizar todos los trayectos de los jugadores que juegan
        public void ActualizarTrayectos()
        {
            foreach (Player p in PlayersJuego)
            {
                p.ActualizarTrayecto();
            }
        }

        //Metodo que crea los jugadores antes de comenzar la partida, y les alteran los nombres en caso de haberlos cambiado por el usuario
        public void CrearJugadores()
        {
            // In a local match, names come from the six menu text fields when the first one
            // exists, blank ones falling back to Player n; names are trimmed, and types and colors
            // keep the values set in the menu.
            if (AppScript.tipoPartida == TipoPartida.Normal)
            {
                if(MenuPlayers.txtPlayer1!=null)
                    foreach (Player pl in this.Players)
                    {
                        switch (pl.Id)
                        {
                            case 1: pl.Nombre = String.IsNullOrEmpty(MenuPlayers.txtPlayer1.value) ? "Player 1" : MenuPlayers.txtPlayer1.value.Trim(); break;
                            case 2: pl.Nombre = String.IsNullOrEmpty(MenuPlayers.txtPlayer2.value) ? "Player 2" : MenuPlayers.txtPlayer2.value.Trim(); break;
                            case 3: pl.Nombre = String.IsNullOrEmpty(MenuPlayers.txtPlayer3.value) ? "Player 3" : MenuPlayers.txtPlayer3.value.Trim(); break;
                            case 4: pl.Nombre = String.IsNullOrEmpty(MenuPlayers.txtPlayer4.value) ? "Player 4" : MenuPlayers.txtPlayer4.value.Trim(); break;
                            case 5: pl.Nombre = String.IsNullOrEmpty(MenuPlayers.txtPlayer5.value) ? "Player 5" : MenuPlayers.txtPlayer5.value.Trim(); break;
                            case 6: pl.Nombre = String.IsNullOrEmpty(MenuPlayers.txtPlayer6.value) ? "Player 6" : MenuPlayers.txtPlayer6.value.Trim(); break;
                        }
                    }
            }
            else
            {
                // Any other match type turns the first four slots into bots with Photon id -1;
                // slots 5 and 6 become bots only on a six-player board and No otherwise.
                Players[0].Nombre = "Bot 1";
                Players[0].Tipo = TipoPlayer.Bot;
                Players[0].PhotonId = -1;
                Players[1].Nombre = "Bot 2";
                Players[1].Tipo = TipoPlayer.Bot;
                Players[1].PhotonId = -1;
                Players[2].Nombre = "Bot 3";
                Players[2].Tipo = TipoPlayer.Bot;
                Players[2].PhotonId = -1;
                Players[3].Nombre = "Bot 4";
                Players[3].Tipo = TipoPlayer.Bot;
                Players[3].PhotonId = -1;
                Players[4].Nombre = "Bot 5";
                Players[5].Nombre = "Bot 6";
                Players[4].PhotonId = -1;
                Players[5].PhotonId = -1;

                if (tipoTablero == TipoTablero.sencillo)
                {
                    Players[4].Tipo = TipoPlayer.No;
                    Players[5].Tipo = TipoPlayer.No;
                }
                else
                {
                    Players[4].Tipo = TipoPlayer.Bot;
                    Players[5].Tipo = TipoPlayer.Bot;
                }
            }

            // PlayersJuego is rebuilt after the types are final, so No slots are left out.
            this.OrdenarPlayersByColor();
        }

        //Ordena los jugadores de la partida en orden de colores
        public void OrdenarPlayersByColor()
        {
            // Clears and refills the same list instance.
            PlayersJuego.Clear();            
      
            int NumPlayers = 0;
            if (tipoTablero == TipoTablero.sencillo)
            {
                NumPlayers = 4;
            }
            else
            {
                NumPlayers = 6;
            }

            List<Player> maxOrderedPlayers = new List<Player>();
            //De todos los jugadores, seleccionamos los que no estan al NO y los ordenamos en PlayersJuego
            for (int i = 0; i < NumPlayers; i++)
            {
                // For each color index below the board size, the first slot with that color is
                // taken; for example, on the simple board with color index 2 set to No,
                // PlayersJuego holds colors 0, 1 and 3. Every color needs an owner here, as
                // ReasignarColores ensures.
                Player pl = FirstPlayerByColor((ColorJuego)i);
                if (pl.Tipo != TipoPlayer.No)
                {
                    maxOrderedPlayers.Add(pl);
                }
            }

            //Añadimos a la partida los jugadores
            PlayersJuego.AddRange(maxOrderedPlayers);

            //Reasignamos el orden del juego
            if(ganadorSorteo>-1)
            {
                // A known draw winner reapplies the rotation, so the turn order survives the
                // rebuild.
                EstablecerOrdenJuego(ganadorSorteo);
            }
        }

        public void CrearPrefabs()
        {
            // Gives each player in play a new list of two Dado objects, indexes 0 and 1, in the
            // player's color, regardless of NumMaxDados.
            foreach (Player pl in PlayersJuego)
            {

                //datos de dado
                pl.dados = new List<Dado>();
                //Actualizamos la propiedad Dados del Jugador (clase Dado)
                for (int j = 0; j < 2; j++)
                {
                    pl.dados.Add(new Dado(j, pl.Color));
                }
            }
        }

        //En caso de desempate, utilizamos esa función que crear los empates necesarios hasta que gane uno
        public bool HayEmpateSorteo()
        {
            // Collects the Movimiento of every player flagged Empate to find the highest roll
            // among the tied players.
            int colorDecisor = -1;
            List<int> dadosEmpate = new List<int>();
            foreach (Player pl in PlayersJuego)
            {
                if (pl.Empate)
                {
                    dadosEmpate.Add(pl.Movimiento);
                }
            }
            int contador = 0;
            int j = 0;
            // Tied players below the maximum lose the flag, their first die is removed and their
            // HUD turn marker is hidden; those at the maximum stay tied and are counted, and j
            // keeps the index in PlayersJuego of the last one.
            foreach (Player pl in PlayersJuego)
            {
                if (pl.Empate)
                {

                    pl.Empate = dadosEmpate.Max() == pl.Movimiento;
                    //Si vuelve a salir empate, se repite el dado
                    if (pl.Empate)
                    {
                        contador++;
                        colorDecisor = j;
                    }
                    else
                    {
                        {
                            AppScript.RemoveDice(pl.dados[0]);
                            NGUITools.SetActive(pl.hud.Turno.gameObject, false);
                            pl.Empate = false;
                        }
                    }
                }
                j++;
            }
            // More than one player at the maximum keeps the tie going. Otherwise the single
            // winner's die is removed too and the order starts from them. Example: tied rolls 5,
            // 6, 6 return true for another roll; rolls 5, 6, 4 make the player who rolled 6 the
            // winner.
            if (contador > 1)
            {
                colorDecisor = -1;
            }
            else
            {
                AppScript.RemoveDice(PlayersJuego[colorDecisor].dados[0]);
            }

            if (colorDecisor != -1)
            {
                EstablecerOrdenJuego(colorDecisor);
            }

            return (colorDecisor == -1);
        }

        //Método que ordena el juego de los jugadores desde un jugador inicial (decidido en el sorteo o por la ronda actual)
        public void EstablecerOrdenJuego(int colorPrimero)
        {
            // Rotates PlayersJuego to start at index colorPrimero, wrapping to 0; with four
            // players and colorPrimero 2 the order becomes entries 2, 3, 0, 1. The argument must
            // be below the count, and applying the same value twice rotates twice.
            List<Player> ordered = new List<Player>();
            int numOrden = colorPrimero;
            for (int i = 0; i < PlayersJuego.Count; i++)
            {
                ordered.Add(PlayersJuego[numOrden]);
                numOrden++;
                if (numOrden > PlayersJuego.Count - 1)
                {
                    numOrden = 0;
                }
            }

            // A new list replaces PlayersJuego, so any held reference to the old list keeps the
            // old order; GanadorSorteo records the index used.
            PlayersJuego = ordered;
            GanadorSorteo = colorPrimero;
        }

        public void NuevoMensaje(Mensaje mensaje)
        {
            // Once the console holds more than 350 messages the oldest is dropped before adding,
            // so it stays at 351 at most.
            if(this.MensajesConsola.Count > 350)
            {
                this.MensajesConsola.RemoveAt(0);
            }
            this.MensajesConsola.Add(mensaje);
            AppScript.actualizarConsola = true;
        }

        //Devuelve la lista de mensajes con sus colores renderizados en NGUI
        public string GetMensajesFormateados()
        {
            // Each message becomes one line starting with a dash, colored by Utilidades.textoNGUI
            // and ended with CRLF.
            string listaMensajes = string.Empty;
            foreach (Mensaje mensaje in this.MensajesConsola)
            {
                listaMensajes += Utilidades.textoNGUI(mensaje.Color, "- " + mensaje.Texto) + "\r\n";
            }

            return listaMensajes;
        }

        //Devuelve en formato string todas las stats en la partida
        public string GetStats()
        {
            // One block per slot in Players, including unused slots, each followed by a blank
            // line.
            string stat = string.Empty;
            foreach (Player pl in this.Players)
            {                
                stat += pl.StatPartida.TextoEstadistica + "\r\n\r\n";
            }
            return stat;
        }

        //Devuelve en formato string todas las stats Totales
        public string GetTotalStats()
        {
            string stat = string.Empty;
            foreach (Player pl in this.Players)
            {
                stat += pl.StatTotal.TextoEstadistica + "\r\n\r\n";
            }   
            
            return stat;
        }

        //Cuenta los jugadores que han acabado
        public int JugadoresHanAcabado()
        {
            int cont = 0;
            foreach (Player pl in PlayersJuego)
            {
                if (pl.HaGanado())
                {
                    cont++;
                }
            }
            return cont;
        }

        //Detecta si los humanos han finalizado
        public bool quedanHumanosPorAcabar()
        {
            // True if any Human in play has not won; false when no Human is in play.
            bool queda = false;
            foreach (Player pl in PlayersJuego)
            {
                if (!pl.HaGanado() && pl.Tipo == TipoPlayer.Human)
                {
                    queda = true;
                }
            }

            return queda;
        }

        //En caso de que sea multijugador online, Se deserializan los progresos
        public void DeserializarProgresos(string progs)
        {                        
            //Si hay más de una ronda, no hay necesidad de limpiar los progresos. La partida online no lo necesita
            if(progs == "0.00;0.00;0.00;0.00;0.00;0.00" && this.Progresos.Count>0)
            {
                // The six-zero string is what SerializarProgresos sends when this list is empty or
                // the last row is all zeros, so it adds nothing when rows already exist.
                return;
            }

            string[] vals = progs.Split(new char[] { ';' });
            List<float> progResult = new List<float>();
            foreach (string v in vals)
            {
                float val = 0;
                // TryParse leaves val at 0 on failure, so a bad part becomes 0 rather than an
                // error; it uses the current culture, as ToString does when serializing.
                float.TryParse(v, out val);
                progResult.Add(val);
            }
            // Every call appends, so the same status received twice adds two rows.
            this.Progresos.Add(progResult);
        }

        //En caso de que el juego sea online, se serializan los progresos (solo el último progreso)
        public string SerializarProgresos()
        {
            string result = string.Empty;
            // Only the last row is sent, each value with two decimals joined by ';'; for example,
            // row 0, 12.5, 3 gives 0.00;12.50;3.00 once the trailing separator is cut.
            if (this.progresos.Count > 0)
            {
                List<float> progresosToSerializar = this.progresos.Last<List<float>>();
                foreach (float progreso in progresosToSerializar)
                {
                    result += progreso.ToString("0.00") + ";";
                }
            }
            else
            {
                result = "0.00;0.00;0.00;0.00;0.00;0.00;";
            }
            // Removes the final ';' left by the loop or the fallback.
            result = result.Substring(0, result.Length - 1);
            return result;
        }

        //Deserializamos los diferentes TipoPlayers
        public void DeserializarTipoPlayers(string tipos)
        {
            // Parts map to slots by position; Human slots keep their type, so this peer's own
            // player stays Human, and every other slot takes the sent value.
            int i = 0;
            string[] vals = tipos.Split(new char[] { ';' });
            foreach (string val in vals)
            {
                //Solamente actualizo si no es el del Master
                if(this.Players[i].Tipo != TipoPlayer.Human)
                    this.Players[i].Tipo = (TipoPlayer)Int32.Parse(val);
                i++;
            }
        }

        //En caso de multijugador online lo serializo para mardarlo
        public string SerializarPlayers()
        {
            string result = string.Empty;
            foreach (Player pl in this.Players)
            {
                // Human, CPU and Online are all sent as 3, so peers cannot tell them apart; other
                // types, such as No or Bot, go as their own int value.
                switch (pl.Tipo)
                {
                    //quitamos el TipoPlayer del master para que el otro jugador no lo sepa
                    case TipoPlayer.Human:
                    case TipoPlayer.CPU:
                    case TipoPlayer.Online: result += 3 + ";"; break;
                    default: result += (int)pl.Tipo + ";"; break;
                }

            }
            result = result.Substring(0, result.Length - 1);
            return result;
        }

        //En caso de siendo un juego en línea, deserializamos las opciones iniciales
        public OpcionesPartida DeserializarOpciones(string props)
        {            
            // Reads the string from SerializarOpciones by fixed position: 0 board, 1 dice, 2
            // starting pieces, 3 contar6, 4 white barriers, 5 multi barriers; each enum takes one
            // digit.
            OpcionesPartida opciones = new OpcionesPartida();

            opciones.barrerasMulti = props.Substring(5, 1) == "1" ? true : false;
            opciones.barrerasBlancas = props.Substring(4, 1) == "1" ? true : false;
            opciones.contar6 = props.Substring(3, 1) == "1" ? true : false;
            opciones.fichaSalida = (FichaSalida)Int32.Parse(props.Substring(2, 1));
            opciones.numDados = (NumDados)Int32.Parse(props.Substring(1, 1));
            opciones.tipoTablero = (TipoTablero)Int32.Parse(props.Substring(0, 1));
            // Also sets this match's board type, then gives AppScript.partida the shared four- or
            // six-player board.
            this.tipoTablero = (TipoTablero)Int32.Parse(props.Substring(0, 1));

            if(this.tipoTablero == TipoTablero.sencillo)
            {
                AppScript.partida.Tab = AppScript.tableroP4;
            }
            else
            {
                AppScript.partida.Tab = AppScript.tableroP6;
                // In an online six-player match, slots 5 and 6 become bots.
                if (AppScript.tipoPartida == TipoPartida.OnLine)
                {
                    Players[4].Tipo = TipoPlayer.Bot;
                    Players[5].Tipo = TipoPlayer.Bot;
                }
            }

            // The parsed options are returned, not stored in opciones.
            return opciones;
        }

        //Serializamos las opciones iniciales del juego        
        public string SerializarOpciones(OpcionesPartida opc)
        {
            // Same positions as DeserializarOpciones; the board digit comes from this.tipoTablero,
            // not from opc. For example, board 1, dice 2, starting pieces 1, contar6 true and both
            // barriers false gives 121100.
            string result = "000000";
            result = ((int)this.tipoTablero).ToString();
            result += ((int)opc.numDados).ToString();
            result += ((int)opc.fichaSalida).ToString();
            result += (opc.contar6) ? "1" : "0";
            result += (opc.barrerasBlancas) ? "1" : "0";
            result += (opc.barrerasMulti) ? "1" : "0";
            return result;
        }

        //Obtenemos el progreso de la partida actual como la suma ponderada del progreso de cada jugador
        public float GetGameProgress()
        {
            // Plain mean of Progreso over players in play; for example, 20, 40 and 60 give 40, and
            // with nobody in play float division gives NaN.
            float progreso = 0;
            progreso = PlayersJuego.Select(p => p.StatPartida.Progreso).Sum();
            return progreso/PlayersJuego.Count;
        }
    }
}
