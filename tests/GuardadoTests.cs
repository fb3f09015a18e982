/*
 * Covers saving and restarting a normal game. The first test plays to round 3, restarts on the
 * same data folder with Mundo.Nuevo(datos), and compares a state string before and after
 * continuing; the second restarts from the pause menu and expects a fresh game with the same
 * players.
 */
using System.Linq;
using Parchis.Engine;
using Xunit;

//La partida normal se guarda y se continúa tras reiniciar; reiniciar desde la pausa
public class GuardadoTests
{
    /// <summary>
    /// Builds one string from turn, round, current player and each playing player's dice count and
    /// serialized pieces, so a single equality checks the whole restored position.
    /// </summary>
    static string Estado(Partida p)
    {
        return p.Turno + "/" + p.Ronda + "/" + p.JugadorActual.Nombre + "/" + string.Join(",", p.PlayersJuego.Select(j => j.StatPartida.DadosTirados + ":" + j.SerializarFichas()));
    }

    [Fact]
    public void GuardadaSeContinuaTrasReiniciar()
    {
        string datos = Mundo.Menu();
        Mundo.JugarHastaRonda(3);
        string antes = Estado(AppScript.partida);

        Mundo.Nuevo(datos);
        string menu = Mundo.Correr("click btnStart MenuSplash", "frames 100", "show");
        Assert.Contains("uiMode: Main", menu);
        Assert.Contains("txtMainTablero: 4", menu);
        //Su gráfica, vista dos veces, no repite las etiquetas de las rondas
        Mundo.Correr("click tileMainStats MenuMain", "frames 100", "click btnDerecha MenuStats", "click btnDerecha MenuStats", "frames 60");
        // Going left and back right redraws the chart; lines starting with labelPrefab are its
        // round labels, and a duplicate would mean they were added twice.
        string[] rondas = Mundo.Correr("click btnIzquierda MenuStats", "click btnDerecha MenuStats", "frames 60", "show").Split('\n').Where(l => l.StartsWith("labelPrefab")).ToArray();
        Assert.NotEmpty(rondas);
        Assert.Equal(rondas.Distinct().Count(), rondas.Length);
        Mundo.Correr("click btnAtras BarraMenu ButtonClickHandler", "frames 100");
        Mundo.Correr("click tileMainContinuar MenuMain", "frames 100");
        Assert.Equal(UIMode.Game, AppScript.uiMode);
        Assert.Equal(antes, Estado(AppScript.partida));
        Assert.Equal(GameState.TirarDados, AppScript.gameMode);
    }

    [Fact]
    public void ReiniciarDesdeLaPausaEmpiezaLaMismaPartida()
    {
        Mundo.Menu();
        Mundo.Correr("input txtPlayer1 MenuPlayers MyChangeFunction1 Ana");
        Mundo.JugarHastaRonda(2);
        Mundo.Correr("click tileGamePause MenuGame", "frames 100", "click btnRestart MenuPause", "frames 60");
        Assert.Equal(MsgMode.ReiniciarPartida, AppScript.menuMensaje.modo);
        Mundo.Correr("click btnMsgAceptar MenuMsg", "frames 100");
        Assert.Equal(UIMode.Game, AppScript.uiMode);
        Assert.Equal(0, AppScript.partida.Ronda);
        Assert.Equal("Ana", AppScript.partida.Players[0].Nombre);
        Assert.Equal(4, AppScript.partida.PlayersJuego.Count);
        // Every piece of the first playing player except the first one must be back in one of its
        // home squares.
        Assert.All(AppScript.partida.PlayersJuego[0].Fichas.Skip(1), f => Assert.Contains(f.Cas, f.Jugador.casas));
    }
}
