using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using Parchis.Engine;
using Parchis.Menus;

/// <summary>
/// Raíz de la escena: carga opciones, sonidos, pantallas, tableros y partidas, cambia de pantalla
/// (SetUIMode) y atiende la pantalla de espera. El juego en sí está en AppScriptJuego.cs.
/// </summary>
public partial class AppScript : MonoBehaviour
{
    //Partidas
    public static Partida partida, partidaNormal, partidaOnline;
    public static TipoPartida tipoPartida = TipoPartida.Normal;
    public static Opciones opciones = new Opciones();

    //Interfaz
    public static UIMode uiMode = UIMode.Splash;
    public static List<UIMode> uiModeList = new List<UIMode>();
    public static AppMode appMode = AppMode.Menu;
    public static TipoMenu tipoMenu = TipoMenu.Menu;
    public static Transform startUIMenu, nextUIMenu, panelGame;
    private static Transform panelActual;
    private static Dictionary<UIMode, Transform> paneles = new Dictionary<UIMode, Transform>();
    private static GameObject panelEspera;

    //Pantallas
    public static MenuSplash menuSplash;
    public static MenuIdioma menuIdioma;
    public static MenuMain menuMain;
    public static MenuGameOptions menuGameOptions;
    public static MenuPlayers menuPlayers;
    public static MenuGame menuGame;
    public static MenuPause menuPausa;
    public static MenuMsg menuMensaje;
    public static MenuOptions menuOptions;
    public static MenuAbout menuAbout;
    public static MenuHelp menuHelp;
    public static MenuStats menuStats;
    public static MenuOnLine menuOnLine;
    public static MenuOnLineSearch menuOnLineSearch;
    public static MenuEspera menuEspera;
    public static BarraMenu barraMenu;
    public static BarraTitulo barraTitulo;

    //Sonido
    public static GameObject audio, audioMusica;
    public static AudioSource audioSourceMusica;

    //Tableros: los datos de cada uno y el objeto del tablero en la escena
    public static Tablero tableroP4, tableroP6;
    public static GameObject tablero;

    //Límites de la cámara, alrededor de su posición inicial
    public static Vector3 posCamIni = new Vector3(0f, 12f, 0f);
    public static Vector3 posCamMin = posCamIni - new Vector3(4f, 4f, 4f);
    public static Vector3 posCamMax = posCamIni + new Vector3(4f, 4f, 4f);

    //Pantalla de espera
    public static bool bMostrarEspera, bCancelarEspera, bAceptarEspera;
    public static TipoEspera tipoEspera;

    //Online
    public static Player OnlinePlayer;
    public static string UltimaConexion = "-";
    public static PhotonManager photonManager;
    public static TurnManager turnManager;

    public static bool adsPack = false;
    public static bool onLinePruebas = false;
    public static bool primeraVez;

    private bool pantallaInicial;
    private static string excepcion;

    //Último error: se guarda y se escribe en el registro
    public static string Excepcion
    {
        get { return excepcion; }
        set
        {
            excepcion = value;
            Debug.LogError(value);
        }
    }

    //Las pantallas se buscan aquí para que su Start corra antes del primer Update
    void Awake()
    {
        //Un arranque nuevo no hereda la interfaz de otro anterior
        uiMode = UIMode.Splash;
        uiModeList.Clear();
        appMode = AppMode.Menu;
        tipoPartida = TipoPartida.Normal;
        panelActual = startUIMenu = nextUIMenu = null;
        Tile.listaTilesOn.Clear();
        Tile.listaTilesOff.Clear();
        bMostrarEspera = bCancelarEspera = bAceptarEspera = false;
        Sonido.timePause = 0f;
        Sonido.pauseMusic = false;

        //Opciones e idioma
        primeraVez = !PlayerPrefs.HasKey("Idioma");
        opciones = Opciones.Cargar();
        Utilidades.EstablecerCalidad();
        string idioma = PlayerPrefs.GetString("Idioma", string.Empty);
        //Un idioma que no está en Localization.csv sólo queda guardado
        LocalizationManager.CurrentLanguage = LocalizationManager.HasLanguage(idioma, true, true) ? idioma : MenuIdioma.idiomas[0];
        UltimaConexion = PlayerPrefs.GetString("UltimaConexion", "-");
        OnlinePlayer = new Player(0, PlayerPrefs.GetString("OnlineName", string.Empty), TipoPlayer.Online, ColorJuego.Blanco);

        //Sonidos
        audio = GameObject.Find("Audio");
        audioMusica = GameObject.Find("AudioMusica");
        Sonido.cargarSonidos();

        //Pantallas
        menuSplash = GameObject.Find("PanelSplash").GetComponent<MenuSplash>();
        menuIdioma = GameObject.Find("PanelLanguage").GetComponent<MenuIdioma>();
        menuMain = GameObject.Find("PanelMain").GetComponent<MenuMain>();
        menuGameOptions = GameObject.Find("PanelGameOptions").GetComponent<MenuGameOptions>();
        menuPlayers = GameObject.Find("PanelPlayers").GetComponent<MenuPlayers>();
        menuGame = GameObject.Find("PanelGame").GetComponent<MenuGame>();
        menuPausa = GameObject.Find("PanelPause").GetComponent<MenuPause>();
        menuMensaje = GameObject.Find("PanelMsg").GetComponent<MenuMsg>();
        menuOptions = GameObject.Find("PanelOptions").GetComponent<MenuOptions>();
        menuAbout = GameObject.Find("PanelAbout").GetComponent<MenuAbout>();
        menuHelp = GameObject.Find("PanelHelp").GetComponent<MenuHelp>();
        menuStats = GameObject.Find("PanelStats").GetComponent<MenuStats>();
        menuOnLine = GameObject.Find("PanelOnLine").GetComponent<MenuOnLine>();
        menuOnLineSearch = GameObject.Find("PanelOnLineSearch").GetComponent<MenuOnLineSearch>();
        menuEspera = GameObject.Find("PanelEspera").GetComponent<MenuEspera>();
        panelEspera = menuEspera.gameObject;
        panelGame = menuGame.transform;
        paneles = new Dictionary<UIMode, Transform>
        {
            { UIMode.Splash, menuSplash.transform }, { UIMode.Language, menuIdioma.transform },
            { UIMode.Main, menuMain.transform }, { UIMode.GameOptions, menuGameOptions.transform },
            { UIMode.Players, menuPlayers.transform }, { UIMode.Game, menuGame.transform },
            { UIMode.Pause, menuPausa.transform }, { UIMode.Msg, menuMensaje.transform },
            { UIMode.Options, menuOptions.transform }, { UIMode.About, menuAbout.transform },
            { UIMode.Help, menuHelp.transform }, { UIMode.Stats, menuStats.transform },
            { UIMode.OnLine, menuOnLine.transform }, { UIMode.OnLineSearch, menuOnLineSearch.transform }
        };
        //La escena: lo que se oculta con su padre (los puestos 5 y 6, la dificultad en línea)
        Colgar(menuPlayers.transform, "Player5", "Player6");
        for (int i = 5; i <= 6; i++)
            Colgar(GameObject.Find("Player" + i).transform, "imgPlayer" + i, "imgColor" + i, "txtPlayer" + i, "subColor" + i, "subTipo" + i, "btnTipoPlayer" + i, "btnColorPlayer" + i);
        //El resumen de la partida guardada se oculta con su tile
        Colgar(menuMain.transform, "tileMainContinuar");
        Colgar(GameObject.Find("tileMainContinuar").transform, "txtMainTablero", "txtMainDados", "txtMainDificultad", "txtMainProgreso", "BarraMainProgreso");
        Colgar(menuGameOptions.transform, "tileDificultad");
        Colgar(GameObject.Find("tileDificultad").transform, "txtDificultad", "imgDificultad");
        //Las páginas de estadísticas
        Colgar(menuStats.transform, "pnlStatsConsola", "pnlStatsPartida", "pnlStatsGrafica", "pnlStatsTotal", "pnlStatsOnline");
        Colgar(GameObject.Find("pnlStatsConsola").transform, "lblStatsConsola");
        Colgar(GameObject.Find("pnlStatsGrafica").transform, "pnlStatsGraficaLabels", "StatsLinea1", "StatsLinea2", "StatsLinea3", "StatsLinea4", "StatsLinea5", "StatsLinea6");
        Colgar(GameObject.Find("pnlStatsOnline").transform, "StatDatosOL", "lblNombreStatsOL");
        for (int i = 1; i <= 6; i++)
        {
            Colgar(GameObject.Find("pnlStatsPartida").transform, "Player" + i + "Stats");
            Colgar(GameObject.Find("Player" + i + "Stats").transform, "StatsBarra" + i, "StatsDatos" + i, "StatsNombre" + i, "StatsPorc" + i, "StatsIcono" + i);
            Colgar(GameObject.Find("pnlStatsTotal").transform, "TotalStatsDatos" + i, "TotalStatsColor" + i);
        }
        barraMenu = GameObject.Find("BarraMenu").GetComponent<BarraMenu>();
        //Con btnAtras ya puesto, su Start no busca el resto de la barra
        barraMenu.CargarComponentes();
        //Los fondos no cuelgan de la barra del título: se ven sin ella (splash, idioma)
        Colgar(transform, "Background", "BackgroundTex");
        barraTitulo = GameObject.Find("BarraTitulo").GetComponent<BarraTitulo>();
        GameObject.Find("AtlasSwitch").GetComponent<AtlasSwitch>();

        //Cámara
        GameObject camara = GameObject.Find("Main Camera");
        camara.GetComponent<Camera>();
        camara.transform.position = posCamIni;
        camara.GetComponent<CameraMove>();
        camara.GetComponent<CameraZoom>();

        //Online
        photonManager = GameObject.Find("PhotonManager").GetComponent<PhotonManager>();
        turnManager = GameObject.Find("TurnManager").GetComponent<TurnManager>();

        //Tableros y partidas
        tableroP4 = new Tablero(TipoTablero.sencillo);
        tableroP6 = new Tablero(TipoTablero.doble);
        partidaNormal = new Partida();
        partidaOnline = new Partida();
        partida = partidaNormal;
        //La partida guardada sustituye a la nueva; si no se puede leer, queda la nueva
        if (PlayerPrefs.HasKey("PartidaNormal"))
        {
            try
            {
                Ficheros.DeserializarPartida(PlayerPrefs.GetString("PartidaNormal"));
                partidaNormal.ConsolidarPartida();
            }
            catch (Exception e)
            {
                Excepcion = e.Message;
            }
        }
        tablero = GameObject.Find("Tablero");
        tablero.GetComponent<Renderer>().material = TableroMaterial();
    }

    //Pone esos objetos de la escena bajo el padre
    static void Colgar(Transform padre, params string[] hijos)
    {
        foreach (string hijo in hijos)
            GameObject.Find(hijo).transform.SetParent(padre, false);
    }

    void Update()
    {
        //Primer frame: las pantallas ya han hecho su Start
        if (!pantallaInicial)
        {
            pantallaInicial = true;
            foreach (Transform t in paneles.Values)
                NGUITools.SetActive(t.gameObject, false);
            NGUITools.SetActive(panelEspera, false);
            SetUIMode(primeraVez ? UIMode.Language : UIMode.Splash, true);
        }

        if (nextUIMenu != null)
        {
            //Un tile que se oculta mientras se mueve ya no acabará: cuenta como parado
            foreach (Tile t in Tile.listaTilesOn.Concat(Tile.listaTilesOff).ToList())
                if (!t.stopped && !t.objeto.gameObject.activeInHierarchy)
                    t.OnFinished();
            Tile.FinishTileMovement();
            //Sin tiles que muevan (p.e. al ir al juego) la pantalla anterior se oculta aquí
            if (nextUIMenu == null)
                Tile.RecuperarPosicionInicial();
        }

        ControlEspera();
        ControlJuego();

        //En el juego suena música: al entrar y con otra canción cuando acaba una (respetando la pausa tras parar)
        if (appMode == AppMode.Game && opciones.Music && audioSourceMusica != null && !audioSourceMusica.isPlaying && Sonido.timePause == 0f)
            Sonido.sonarMusica(Utilidades.RandomInt(1, 6), Time.deltaTime);
    }

    void OnApplicationQuit()
    {
        if (partidaNormal != null)
            GuardarPartida();
        opciones.Guardar();
        PlayerPrefs.Save();
    }

    //Muestra u oculta la pantalla de espera según las señales de MenuEspera y del online
    void ControlEspera()
    {
        if (bCancelarEspera)
        {
            bCancelarEspera = false;
            NGUITools.SetActive(panelEspera, false);
            menuEspera.Cancelar();
            if (tipoEspera == TipoEspera.UniendoSala || tipoEspera == TipoEspera.EsperandoRival || tipoEspera == TipoEspera.CargandoDatosRival)
            {
                if (uiMode != UIMode.OnLine)
                    SetUIMode(UIMode.OnLine);
                barraMenu.MensajeInfo(Localization.Get("ErrJoinRoom"), true);
            }
        }
        if (bAceptarEspera)
        {
            bAceptarEspera = false;
            NGUITools.SetActive(panelEspera, false);
            menuEspera.Continuar();
        }
        if (bMostrarEspera)
        {
            bMostrarEspera = false;
            NGUITools.SetActive(panelEspera, true);
            menuEspera.ActivarEspera();
        }
    }

    public static void SetUIMode(UIMode mode)
    {
        SetUIMode(mode, false);
    }

    //Cambia de pantalla: mueve los tiles, guarda el historial, actualiza las barras y carga la nueva
    public static void SetUIMode(UIMode mode, bool reset)
    {
        //Un cambio anterior sin acabar se termina de golpe
        if (nextUIMenu != null)
            TerminarTransicion();

        UIMode anterior = uiMode;
        Transform entrante = paneles[mode];
        Transform saliente = panelActual;

        if (saliente != null && anterior == UIMode.Game && mode != UIMode.Game && tipoPartida == TipoPartida.Normal)
            GuardarPartida();
        //Las opciones elegidas se guardan para la próxima partida
        if (anterior == UIMode.GameOptions && mode != UIMode.GameOptions)
            opciones.opcionesPartida = partida.opciones.Copia();
        //Las opciones cambian en las pantallas: se guardan al salir de cada una
        opciones.Guardar();
        //En el primer arranque el idioma queda guardado al salir del selector
        if (anterior == UIMode.Language && !PlayerPrefs.HasKey("Idioma"))
        {
            PlayerPrefs.SetString("Idioma", LocalizationManager.CurrentLanguage);
            PlayerPrefs.Save();
        }

        uiMode = mode;
        if (reset || mode == UIMode.Main)
            uiModeList.Clear();
        //Un diálogo contestado no se vuelve a ver al ir atrás
        uiModeList.Remove(UIMode.Msg);
        uiModeList.Add(mode);
        appMode = mode == UIMode.Game ? AppMode.Game : AppMode.Menu;

        //El mensaje de la pantalla anterior no pasa a la nueva
        barraMenu.BorrarMensaje();
        barraMenu.ActualizarEstado();
        barraTitulo.ActualizarEstado();
        //La pantalla se carga antes de entrar, así sólo se mueven los tiles que quedan visibles
        CargarPantalla(mode, anterior);

        if (entrante != saliente)
        {
            startUIMenu = saliente;
            nextUIMenu = entrante;
            //Con efectos, MoveTiles no muestra estas pantallas
            if (mode == UIMode.Splash || mode == UIMode.Language)
                NGUITools.SetActive(entrante.gameObject, true);
            Tile.MoveTiles(entrante, saliente, anterior, mode);
        }
        panelActual = entrante;
    }

    static void CargarPantalla(UIMode mode, UIMode anterior)
    {
        switch (mode)
        {
            case UIMode.Language:
                menuIdioma.CargarPantalla();
                break;
            case UIMode.Main:
                //El menú principal es el de la partida normal
                partida = partidaNormal;
                menuMain.CargarPantalla();
                break;
            case UIMode.GameOptions:
                menuGameOptions.CargarPantalla(true);
                break;
            case UIMode.Players:
                menuPlayers.CargarPantalla();
                break;
            case UIMode.Game:
                menuGame.CargarPantalla();
                break;
            case UIMode.Pause:
                menuPausa.CargarPantalla();
                break;
            case UIMode.Msg:
                menuMensaje.CargarPantalla();
                break;
            case UIMode.Options:
                menuOptions.CargarPantalla();
                break;
            case UIMode.About:
                menuAbout.CargarPantalla();
                break;
            case UIMode.Help:
                menuHelp.EstablecerAyuda();
                break;
            case UIMode.Stats:
                menuStats.CargarPantalla();
                break;
            case UIMode.OnLine:
                //Las pantallas online son las de la partida online
                partida = partidaOnline;
                //Sólo al llegar desde el menú (o su aviso) se conecta
                menuOnLine.CargarPantalla(anterior == UIMode.Main || anterior == UIMode.Msg);
                PlayerPrefs.SetString("UltimaConexion", DateTime.Now.ToString("dd/MM/yyyy HH:mm"));
                break;
            case UIMode.OnLineSearch:
                partida = partidaOnline;
                //La lista de salas se llena con sus filas visibles
                NGUITools.SetActive(menuOnLineSearch.gameObject, true);
                menuOnLineSearch.CargarPantalla(true);
                break;
        }
    }

    //Deja cada tile en su sitio, como si hubiera acabado, y oculta la pantalla que salía
    static void TerminarTransicion()
    {
        foreach (Tile t in Tile.listaTilesOn.Concat(Tile.listaTilesOff).ToList())
        {
            if (t.stopped)
                continue;
            t.objeto.localPosition = t.posIni;
            t.objeto.localRotation = Quaternion.identity;
            t.OnFinished();
        }
        Tile.RecuperarPosicionInicial();
        Tile.FinishTileMovement();
    }

    //Nueva partida del tipo actual, con las opciones guardadas; la anterior deja el tablero limpio
    public static void NuevaPartida()
    {
        if (tipoPartida == TipoPartida.Normal)
        {
            partidaNormal.LimpiarTablero();
            partidaNormal = new Partida();
            partida = partidaNormal;
            GuardarPartida();
        }
        else
        {
            partidaOnline.LimpiarTablero();
            partidaOnline = new Partida();
            partida = partidaOnline;
        }
    }

    //Guarda la partida normal en PlayerPrefs
    public static void GuardarPartida()
    {
        try
        {
            PlayerPrefs.SetString("PartidaNormal", Ficheros.SerializarPartida());
            PlayerPrefs.Save();
        }
        catch (Exception e)
        {
            Excepcion = e.Message;
        }
    }

    //Material del tablero de la partida actual (cuatro o seis jugadores)
    public static Material TableroMaterial()
    {
        return Resources.Load(partida.tipoTablero == TipoTablero.sencillo ? "Materiales/Tablero4" : "Materiales/Tablero6") as Material;
    }
}
