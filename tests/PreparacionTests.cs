using Xunit;

//Preparar una partida normal: opciones, jugadores y validación (MenuGameOptions.Continue)
public class PreparacionTests
{
    [Fact]
    public void OpcionesJugadoresYAdelanteAbrenLaPartida()
    {
        string datos = Mundo.Menu();
        Mundo.Correr("click tileMainNueva MenuMain", "frames 100", "click tileNumDados MenuGameOptions", "click tileBarrerasBlancas MenuGameOptions", "click tileDificultad MenuGameOptions",
            "click tileGamePlayers MenuGameOptions", "frames 100", "click btnTipoPlayer3 MenuPlayers",
            "input txtPlayer1 MenuPlayers MyChangeFunction1 Ana", "click btnColorPlayer2 MenuPlayers",
            "click btnAtras BarraMenu ButtonClickHandler", "frames 100", "click btnAdelante BarraMenu ButtonClickHandler");

        Assert.Equal(UIMode.Game, AppScript.uiMode);
        Assert.Equal(GameState.Inicio, AppScript.gameMode);
        Assert.Equal(NumDados.uno, AppScript.partida.opciones.numDados);
        Assert.True(AppScript.partida.opciones.barrerasBlancas);
        Assert.Same(AppScript.tableroP4, AppScript.partida.Tab);
        //La opción elegida queda para la siguiente partida
        Assert.Equal(NumDados.uno, AppScript.opciones.opcionesPartida.numDados);
        Assert.Equal("Ana", AppScript.partida.Players[0].Nombre);
        //Asiento 3 en No, asientos 5 y 6 fuera del tablero de cuatro; el color repetido se reasigna, en orden de color
        Assert.Equal(new[] { ColorJuego.Verde, ColorJuego.Amarillo, ColorJuego.Rojo }, AppScript.partida.PlayersJuego.ConvertAll(p => p.Color).ToArray());
        Assert.Equal(TipoPlayer.No, AppScript.partida.Players[4].Tipo);
        //Tras reiniciar, las opciones muestran la dificultad de la partida guardada
        Mundo.Nuevo(datos);
        string opciones = Mundo.Correr("click btnStart MenuSplash", "frames 60", "click tileMainNueva MenuMain", "frames 100", "show");
        Assert.Contains("txtDificultad: " + Localization.Get("Dificultad" + (int)AppScript.partida.opciones.dificultad), opciones);
        Assert.NotEqual(new OpcionesPartida().dificultad, AppScript.partida.opciones.dificultad);
    }

    [Fact]
    public void SinHumanoSaleElErrorYVuelveALasOpciones()
    {
        Mundo.Menu();
        string msg = Mundo.Correr("click tileMainNueva MenuMain", "frames 100", "click tileGamePlayers MenuGameOptions", "frames 100",
            "click btnTipoPlayer1 MenuPlayers", "click btnAtras BarraMenu ButtonClickHandler", "frames 100",
            "click btnAdelante BarraMenu ButtonClickHandler", "frames 100", "show");
        Assert.Contains("uiMode: Msg", msg);
        Assert.Contains(Localization.Get("QErrorPlayers"), msg);
        Mundo.Correr("click btnMsgAceptarSolo MenuMsg", "frames 100");
        Assert.Equal(UIMode.GameOptions, AppScript.uiMode);
    }

    [Fact]
    public void NuevaConPartidaEmpezadaPreguntaAntes()
    {
        Mundo.Menu();
        Mundo.JugarHastaRonda(1);
        Mundo.Correr("click tileGamePause MenuGame", "frames 100", "click btnAbandonar MenuPause", "frames 60",
            "click btnMsgAceptar MenuMsg", "frames 100");
        Assert.Equal(UIMode.Main, AppScript.uiMode);
        Assert.True(AppScript.partida.Comenzada);
        Mundo.Correr("click tileMainNueva MenuMain", "frames 60");
        Assert.Equal(MsgMode.NuevaPartida, AppScript.menuMensaje.modo);
        Mundo.Correr("click btnMsgCancelar MenuMsg", "frames 100");
        Assert.Equal(UIMode.Main, AppScript.uiMode);
        Mundo.Correr("click tileMainNueva MenuMain", "frames 60", "click btnMsgAceptar MenuMsg", "frames 100");
        Assert.Equal(UIMode.GameOptions, AppScript.uiMode);
        Assert.False(AppScript.partida.Comenzada);
        //Atrás va al menú principal, no al diálogo contestado; el resumen de Continuar se oculta con su tile
        //y el aviso de la barra no pasa al menú
        string menu = Mundo.Correr("click btnAtras BarraMenu ButtonClickHandler", "frames 100", "show");
        Assert.Contains("uiMode: Main", menu);
        Assert.DoesNotContain("txtMainTablero", menu);
        Assert.DoesNotContain("lblInfo", menu);
    }
}
