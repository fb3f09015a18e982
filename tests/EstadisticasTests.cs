/*
 * Plays a game to its end and checks the stored statistics: the winner's totals, the losers'
 * counts, the totals page, their survival across a restart on the same data folder, and the reset
 * from the options menu, which must also persist.
 */
using System.Linq;
using Parchis.Engine;
using Xunit;

//Las cifras tras una partida acabada, sus páginas y su puesta a cero
public class EstadisticasTests
{
    [Fact]
    public void CifrasTrasGanarYPuestaACero()
    {
        string datos = Mundo.Menu();
        Mundo.JugarHastaRonda(1);
        Partida partida = AppScript.partida;
        Player humano = partida.FirstHumanPlayer();
        DebugTriple.CasiGanarPartida();
        // The loop accepts each ContinuarPartida message and otherwise lets Mundo.Paso play the
        // human's moves; the 40000 steps bound it if the game never ends.
        for (int i = 0; i < 40000 && !partida.Acabada; i++)
        {
            if (AppScript.uiMode == UIMode.Msg && AppScript.menuMensaje.modo == MsgMode.ContinuarPartida)
                Mundo.Correr("click btnMsgAceptar MenuMsg", "frames 60");
            Mundo.Paso();
        }
        Assert.Equal(MsgMode.PartidaGanada, AppScript.menuMensaje.modo);
        Assert.Equal(1, humano.StatTotal.PartidasGanadas);
        // After a single finished game, the total dice count must equal that game's own count.
        Assert.Equal(humano.StatPartida.DadosTirados, humano.StatTotal.DadosTirados);
        Assert.True(humano.StatTotal.DadosTirados > 0);
        Assert.All(partida.PlayersJuego.Where(p => p != humano), p => Assert.Equal(1, p.StatTotal.PartidasPerdidas));

        //La página de totales; tras reiniciar los totales siguen
        Mundo.Correr("click btnMsgAceptarSolo MenuMsg", "frames 100", "click tileMainStats MenuMain", "frames 100");
        // Three presses of the right arrow reach the totals page.
        string pagina = Mundo.Correr("click btnDerecha MenuStats", "click btnDerecha MenuStats", "click btnDerecha MenuStats", "frames 60", "show");
        Assert.Contains("TotalStatsDatos1: " + humano.StatTotal.TextoEstadistica, pagina);
        Mundo.Nuevo(datos);
        Assert.Equal(1, AppScript.partida.Players[0].StatTotal.PartidasGanadas);

        //Puesta a cero desde las opciones
        Mundo.Correr("click btnStart MenuSplash", "frames 100", "click tileMainOptions MenuMain", "frames 100", "click tileOptionsRestart MenuOptions", "frames 60", "click btnMsgAceptar MenuMsg", "frames 60");
        Assert.All(AppScript.partida.Players, p => Assert.Equal(0, p.StatTotal.PartidasJugadas + p.StatTotal.DadosTirados));
        Mundo.Nuevo(datos);
        Assert.Equal(0, AppScript.partida.Players[0].StatTotal.PartidasGanadas);
    }
}
