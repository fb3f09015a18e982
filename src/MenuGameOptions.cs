/*
 * Drives the game-options screen. Start caches the screen's labels, sprites and tiles once. Each
 * tile click cycles or flips one value in a working set of options, then redraws every label and
 * sprite from that set. Each redraw after the first also copies the working options into
 * AppScript.partida.opciones, so the match options follow every click. Continue picks the board
 * from those options, checks the players for a local game, and either starts it or runs the same
 * local setup and then opens an online turn-based room. Errors inside the click handlers are
 * stored as a message in AppScript.Excepcion instead of being thrown.
 */
using UnityEngine;

public class MenuGameOptions : MonoBehaviour {
    
    //Objetos de la pantalla 
    private GameObject panelOptions;
    private UILabel lblGOTipoPartida;

    private UILabel txtDificultad;
    private UISprite imgDificultad;

    private GameObject tileDificultad;
    private GameObject tilePlayers;

    private UILabel txtTipoTablero;
    private UISprite imgTipoTablero;

    private UILabel txtNumDados;
    private UISprite imgNumDados;

    private UILabel txtBarrerasBlancas;
    private UISprite imgBarrerasBlancas;

    private UILabel txtBarrerasMulti;
    private UISprite imgBarrerasMulti;

    private UILabel txtContar6;
    private UISprite imgContar6;

    private UILabel txtFichaSalida;
    private UISprite imgFichaSalida;
    
    /// <summary>
    /// Working copy edited by the Click methods. The first load takes it from
    /// AppScript.partida.opciones, and later loads write it back field by field through
    /// OpcionesToPartida.
    /// </summary>
    public OpcionesPartida opcionesActuales = new OpcionesPartida();
    
    void Start ()
    {
        // GameObject.Find only returns active objects, so Start must run while the screen is
        // active. The two tiles are kept as references because, once CargarPantalla hides them,
        // they could not be found by name again.
        panelOptions = GameObject.Find("pnlGameOptions");
        lblGOTipoPartida = GameObject.Find("lblGOTipoPartida").GetComponent<UILabel>();
        
        txtDificultad = GameObject.Find("txtDificultad").GetComponent<UILabel>();
        imgDificultad = GameObject.Find("imgDificultad").GetComponent<UISprite>();

        txtTipoTablero = GameObject.Find("txtTipoTablero").GetComponent<UILabel>();
        imgTipoTablero = GameObject.Find("imgTipoTablero").GetComponent<UISprite>();

        txtNumDados = GameObject.Find("txtNumDados").GetComponent<UILabel>();
        imgNumDados = GameObject.Find("imgNumDados").GetComponent<UISprite>();

        txtBarrerasBlancas = GameObject.Find("txtBarrerasBlancas").GetComponent<UILabel>();
        imgBarrerasBlancas = GameObject.Find("imgBarrerasBlancas").GetComponent<UISprite>();

        txtBarrerasMulti = GameObject.Find("txtBarrerasMulti").GetComponent<UILabel>();
        imgBarrerasMulti = GameObject.Find("imgBarrerasMulti").GetComponent<UISprite>();

        txtContar6 = GameObject.Find("txtContar6").GetComponent<UILabel>();
        imgContar6 = GameObject.Find("imgContar6").GetComponent<UISprite>();

        txtFichaSalida = GameObject.Find("txtFichaSalida").GetComponent<UILabel>();
        imgFichaSalida = GameObject.Find("imgFichaSalida").GetComponent<UISprite>();

        tileDificultad = GameObject.Find("tileDificultad");
        tilePlayers = GameObject.Find("tileGamePlayers");
    }
	
    // Update is called once per frame
    void Update () {

    }

    public void MyClickFunction()
    {
        // Dispatch is by the name of the button that raised the NGUI click, and a name not listed
        // does nothing. Option tiles pass true so the value advances before the redraw.
        switch (UIButton.current.name) {
            case "tileBarrerasBlancas":
                ClickBarrerasBlancas(true);
                break;
            case "tileBarrerasMulti":
                ClickBarrerasMulti(true);
                break;
            case "tileContar6":
                ClickContar6(true);
                break;
            case "tileFichaSalida":
                ClickFichaSalida(true);
                break;
            case "tileDificultad":
                ClickDificultad(true);
                break;
            case "tileNumDados":
                ClickNumDados(true);
                break;
            case "tileTipoTablero":
                ClickTablero(true);
                break;
            case "tileGamePlayers":
                AppScript.SetUIMode(UIMode.Players, false);
                break;
        }
    }


    /// <summary>
    /// PrimeraVez is true when the screen opens for a match: it takes the match's options and shows
    /// the hint message. The Click methods pass false for a redraw that first pushes the working
    /// options back to the match.
    /// </summary>
    public void CargarPantalla(bool PrimeraVez)
    {
        NGUITools.SetActive(panelOptions, true); 
        // The working copy is settled first, so every label below, difficulty included, shows it.
        if (PrimeraVez)
            opcionesActuales = AppScript.partida.opciones;
        else
            OpcionesToPartida();

        // Difficulty only applies to a normal game. An online game hides the difficulty and
        // players tiles and leaves their labels untouched.
        if (AppScript.tipoPartida == TipoPartida.Normal)
        {
            lblGOTipoPartida.text = Localization.Get("PartidaNormal");
            NGUITools.SetActive(tilePlayers, true);
            NGUITools.SetActive(tileDificultad, true);
            // Localization and sprite keys are built from the enum's integer value, e.g. a
            // difficulty of 2 gives the key Dificultad2 for both.
            txtDificultad.text = Localization.Get("Dificultad" + ((int)opcionesActuales.dificultad).ToString());
            imgDificultad.spriteName = "Dificultad" + ((int)opcionesActuales.dificultad).ToString();
        }
        else
        {
            lblGOTipoPartida.text = Localization.Get("PartidaOnLine");
            NGUITools.SetActive(tilePlayers, false);
            NGUITools.SetActive(tileDificultad, false);
        }

        // The barrier texts use the shared On and Off keys, while Contar6 has its own keys
        // Contar60 and Contar61.
        txtBarrerasBlancas.text = Localization.Get(opcionesActuales.barrerasBlancas ? "On" : "Off");
        imgBarrerasBlancas.spriteName = "BarrerasBlancas" + (opcionesActuales.barrerasBlancas ? "1" : "0");

        txtBarrerasMulti.text = Localization.Get(opcionesActuales.barrerasMulti ? "On" : "Off");
        imgBarrerasMulti.spriteName = "BarrerasMulti" + (opcionesActuales.barrerasMulti ? "1" : "0");

        txtContar6.text = Localization.Get("Contar6"  + (opcionesActuales.contar6 ? "1" : "0"));
        imgContar6.spriteName = "Contar6" + (opcionesActuales.contar6 ? "1" : "0");

        txtNumDados.text = Localization.Get("NumDados" + ((int)opcionesActuales.numDados).ToString());
        imgNumDados.spriteName = "NumDados" + ((int)opcionesActuales.numDados).ToString();

        // The text key prefix here is Tablero but the sprite prefix is TipoTablero, so both sets
        // of names must exist for each board value.
        txtTipoTablero.text = Localization.Get("Tablero" + ((int)opcionesActuales.tipoTablero).ToString());
        imgTipoTablero.spriteName = "TipoTablero" + ((int)opcionesActuales.tipoTablero).ToString();

        txtFichaSalida.text = Localization.Get("FichaSalida" + ((int)opcionesActuales.fichaSalida).ToString());
        imgFichaSalida.spriteName = "FichaSalida" + ((int)opcionesActuales.fichaSalida).ToString();

        // The hint message only appears on the first load, not on the redraws after a click.
        if (PrimeraVez)
            AppScript.barraMenu.MensajeInfo(Localization.Get("SeleccionOpcionesAdelante"), false);
    }

    public void Continue()
    {
        // The board type is read from partida.opciones, which the last redraw filled from
        // opcionesActuales.
        AppScript.partida.tipoTablero = AppScript.partida.opciones.tipoTablero;
        // The simple board uses the four-player board and marks the players at indexes 4 and 5 as
        // no player, so Players must hold at least six entries. Any other board type uses the
        // six-player board and leaves those slots as they are.
        if (AppScript.partida.tipoTablero == TipoTablero.sencillo)
        {
            AppScript.partida.Tab = AppScript.tableroP4;
            AppScript.partida.Players[4].Tipo = TipoPlayer.No;
            AppScript.partida.Players[5].Tipo = TipoPlayer.No;
        }
        else
            AppScript.partida.Tab = AppScript.tableroP6;

        // Only a normal game checks the players. An invalid set plays the error sound and fills in
        // the message text, mode and icon before switching to the message screen that reads them.
        if (AppScript.tipoPartida == TipoPartida.Normal)
        {
            if (AppScript.partida.JugadoresValidos())
                goToGame();
            else
            {
                Sonido.sonarFX(tipoSonido.Error);
                AppScript.menuMensaje.texto = Localization.Get("QErrorPlayers");                                    
                AppScript.menuMensaje.modo = MsgMode.Error;
                AppScript.menuMensaje.tipoIcono = IconoMensaje.Error;
                AppScript.SetUIMode(UIMode.Msg, false);
            }
        }
        else
        {
            goToOnLineGame();
        }
    }

    void goToGame()
    {
        // Sets the board material first. Both the normal and online boards are then cleared before
        // players, their prefabs and their paths are created, and the game state starts at Inicio
        // before the game UI is shown.
        AppScript.tablero.GetComponent<Renderer>().material = AppScript.TableroMaterial();
        AppScript.partidaNormal.LimpiarTablero();
        AppScript.partidaOnline.LimpiarTablero();
        AppScript.partida.CrearJugadores();
        AppScript.partida.CrearPrefabs();
        AppScript.partida.ActualizarTrayectos();
        AppScript.gameMode = GameState.Inicio;
        AppScript.SetUIMode(UIMode.Game, false);
    }

    void goToOnLineGame()
    {
        // The online path reuses the local setup, then asks the Photon manager for a turn-based
        // room with the chosen board type.
        goToGame();
        AppScript.photonManager.CreateTurnbasedRoom(AppScript.partida.opciones.tipoTablero);
    }

    /// <summary>
    /// Copies the seven option fields one by one into AppScript.partida.opciones. A new field added
    /// to OpcionesPartida needs a line here, or it will not reach the match.
    /// </summary>
    public void OpcionesToPartida()
    {
        AppScript.partida.opciones.barrerasBlancas = opcionesActuales.barrerasBlancas;
        AppScript.partida.opciones.barrerasMulti = opcionesActuales.barrerasMulti;
        AppScript.partida.opciones.contar6 = opcionesActuales.contar6;
        AppScript.partida.opciones.dificultad = opcionesActuales.dificultad;
        AppScript.partida.opciones.fichaSalida = opcionesActuales.fichaSalida;
        AppScript.partida.opciones.numDados = opcionesActuales.numDados;
        AppScript.partida.opciones.tipoTablero = opcionesActuales.tipoTablero;
    }

    /// <summary>
    /// Cycles to the next NumDados value and wraps to 0 after the last. This relies on the enum
    /// values running from 0 to n-1. With false it only redraws.
    /// </summary>
    public void ClickNumDados(bool actualizarOpcion)
    {
        int tipo = 0;
        tipo = (int)opcionesActuales.numDados;

        try
        {
            if (actualizarOpcion)
            {
                tipo = tipo + 1;
                int max = System.Enum.GetValues(typeof(NumDados)).Length;
                // The test (tipo + 1) > max is the same as tipo >= max. With two values, tipo 1
                // becomes 2, 3 > 2, so it wraps to 0.
                if ((tipo + 1) > max) tipo = 0;
                opcionesActuales.numDados = (NumDados)tipo;
            }
            // The redraw also writes the working options into the match, so the change takes
            // effect at once.
            CargarPantalla(false);
        }
        catch (System.Exception e)
        {
            // Any failure, including one inside the redraw, is kept as a message in
            // AppScript.Excepcion, and the screen stays as far as it was drawn.
            AppScript.Excepcion = e.Message;
        }
    }

    /// <summary>
    /// Same cycling as ClickNumDados over the Dificultad values. With three levels, level 2 goes to
    /// 3, 4 &gt; 3, so it wraps to 0.
    /// </summary>
    public void ClickDificultad(bool actualizarOpcion) 
    {
        int tipo = 0;
        tipo = (int)opcionesActuales.dificultad;
       
        try
        {
            if (actualizarOpcion)
            {
                tipo = tipo + 1;
                int max = System.Enum.GetValues(typeof(Dificultad)).Length;
                if ((tipo+1) > max) tipo = 0;
                opcionesActuales.dificultad = (Dificultad)tipo; 
            }
            CargarPantalla(false);
        }
        catch (System.Exception e)
        {
            AppScript.Excepcion = e.Message;
        }
    }

    /// <summary>
    /// Same wraparound cycle over the FichaSalida values, followed by a redraw.
    /// </summary>
    public void ClickFichaSalida(bool actualizarOpcion)
    {
        int tipo = 0;
        tipo = (int)opcionesActuales.fichaSalida;

        try
        {
            if (actualizarOpcion)
            {
                tipo = tipo + 1;
                int max = System.Enum.GetValues(typeof(FichaSalida)).Length;
                if ((tipo + 1) > max) tipo = 0;
                opcionesActuales.fichaSalida = (FichaSalida)tipo;
            }
            CargarPantalla(false);
        }
        catch (System.Exception e)
        {
            AppScript.Excepcion = e.Message;
        }
    }

    /// <summary>
    /// Boolean options simply flip. Passing false only redraws with the current value.
    /// </summary>
    public void ClickBarrerasBlancas(bool actualizarOpcion)
    {
        try
        {
            if (actualizarOpcion)
            {
                opcionesActuales.barrerasBlancas = !opcionesActuales.barrerasBlancas;
            }
            CargarPantalla(false);
        }
        catch (System.Exception e)
        {
            AppScript.Excepcion = e.Message;
        }
    }

    /// <summary>
    /// Flips the multi-barrier option and redraws, with the same error handling as the other tiles.
    /// </summary>
    public void ClickBarrerasMulti(bool actualizarOpcion)
    {
        try
        {
            if (actualizarOpcion)
            {
                opcionesActuales.barrerasMulti = !opcionesActuales.barrerasMulti;
            }
            CargarPantalla(false);
        }
        catch (System.Exception e)
        {
            AppScript.Excepcion = e.Message;
        }
    }

    /// <summary>
    /// Flips contar6. The redraw shows it with the Contar6 keys ending in 1 or 0.
    /// </summary>
    public void ClickContar6(bool actualizarOpcion)
    {
        try
        {
            if (actualizarOpcion)
            {
                opcionesActuales.contar6 = !opcionesActuales.contar6;
            }
            CargarPantalla(false);
        }
        catch (System.Exception e)
        {
            AppScript.Excepcion = e.Message;
        }
    }

    /// <summary>
    /// Cycles the board type. The next Continue reads the new value through partida.opciones to
    /// pick the four- or six-player board.
    /// </summary>
    public void ClickTablero(bool actualizarOpcion)
    {
        int tipo = 0;
        tipo = (int)opcionesActuales.tipoTablero;

        try
        {
            if (actualizarOpcion)
            {
                tipo = tipo + 1;
                int max = System.Enum.GetValues(typeof(TipoTablero)).Length;
                if ((tipo + 1) > max) tipo = 0;
                opcionesActuales.tipoTablero = (TipoTablero)tipo;
            }
            CargarPantalla(false);
        }
        catch (System.Exception e)
        {
            AppScript.Excepcion = e.Message;
        }
    }
}
