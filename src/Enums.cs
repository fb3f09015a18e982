//Enumerados del juego

public enum GameState { Inicio, Sorteo, SorteoRoll, DecidirTurno, TirarDados, Roll, ElegirDado, ElegirFicha, MoverDado, MoverFicha, CambioTurno, OnlineStandBy }

public enum UIMode { Splash, Language, Main, GameOptions, Players, Game, Pause, Msg, Options, About, Help, Stats, OnLine, OnLineSearch }

public enum AppMode { Menu, Game }

public enum TipoMenu { Menu }

public enum TipoPartida { Normal, OnLine }

/// <summary>
/// Saved games store this as its integer value, so the members must keep their order, and new ones
/// go at the end.
/// </summary>
public enum TipoPlayer { Human, CPU, No, Online, Bot }

/// <summary>
/// Saved as an integer for each player and for each console message, so reordering the members
/// recolours loaded games.
/// </summary>
public enum ColorJuego { Verde, Amarillo, Azul, Rojo, Morado, Naranja, Blanco }

/// <summary>
/// Saved as an integer in the options; sencillo loads AppScript.tableroP4 and any other value loads
/// tableroP6.
/// </summary>
public enum TipoTablero { sencillo, doble }

public enum NumDados { uno, dos }

public enum FichaSalida { Ninguna, Una, Dos }

public enum Dificultad { Facil, Normal, Dificil }

//Movimiento de camara: tablero fijo, gira hacia el jugador actual, sigue a la ficha que se mueve
public enum CameraMovement { Fija, Jugador, Ficha }

/// <summary>
/// Saved for each token as its integer value, so Primera is 0 and Segunda is 1.
/// </summary>
public enum PosicionFicha { Primera, Segunda }

public enum TouchState { Idle, Dice, Select, Move }

public enum TouchInputState { Idle, Allow }

public enum TileFadeType { MoveLeft, MoveRight, Up, RotateLeft, RotateRight }

public enum MsgMode { Gracias, ReiniciarStats, ReiniciarPartida, OnLinePruebas, UsoDatos, NuevaPartida, AbandonarPartida, ContinuarPartida, PartidaPerdida, PartidaGanada, OnLineDesconectado, Error }

public enum IconoMensaje { SinIcono, Alegre, Aviso, Error, Info, Pregunta, Reloj }

public enum TipoEspera { ConectandoServidorPhoton, UniendoSala, EsperandoRival, CargandoDatosRival, RealizandoCompra, MostrandoAds }

public enum tipoSonido { Add, Delete, Block, Error, Select, Click, Disenchant, Gun, Miss, Notice, Powerup, Victory, SelectDado, Ficha, Muerte, Pop, Extra1, CheckIn, CheckOut, DadosOut, BadTouch, SlideIn, SlideOut, Barrera, Ficha2, Meta, Rayo, Extra, Aviso, Pregunta }
