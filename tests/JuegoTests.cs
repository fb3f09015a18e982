using System.Linq;
using Parchis.Engine;
using UnityEngine;
using Xunit;

//Una partida normal hasta el final, y las reglas: salir con un 5, comer, barreras, tercer seis y meta
public class JuegoTests
{
    //Prepara una partida (Humano y tres CPU) con esas órdenes en las opciones, corre hasta que le toca
    //tirar al humano y deja todas las fichas en casa
    private static Player TurnoHumano(params string[] opciones)
    {
        Mundo.Menu();
        Mundo.JugarHastaRonda(1, opciones);
        foreach (Player p in AppScript.partida.PlayersJuego)
            foreach (Ficha f in p.Fichas)
                f.Cas = p.casas[f.Id - 1];
        return AppScript.partida.JugadorActual;
    }

    //Frames mientras ruedan los dados, se muestran las jugadas o se mueve la ficha
    private static void Esperar()
    {
        for (int i = 0; i < 300 && (AppScript.gameMode == GameState.Roll || AppScript.gameMode == GameState.ElegirDado || AppScript.gameMode == GameState.MoverFicha); i++)
            Mundo.Correr("frames 1");
    }

    [Fact]
    public void PartidaEnteraHastaElFinal()
    {
        Mundo.Menu();
        Mundo.Correr("click tileMainNueva MenuMain", "frames 100", "click btnAdelante BarraMenu ButtonClickHandler");
        AppScript.opciones.moveFast = true;
        Partida partida = AppScript.partida;
        Player humano = partida.FirstHumanPlayer();
        for (int i = 0; i < 40000 && !partida.Acabada; i++)
        {
            if (AppScript.uiMode == UIMode.Msg)
            {
                //Una CPU ha acabado y el humano sigue
                Assert.Equal(MsgMode.ContinuarPartida, AppScript.menuMensaje.modo);
                Mundo.Correr("click btnMsgAceptar MenuMsg", "frames 60");
            }
            Mundo.Paso();
        }

        Assert.True(partida.Acabada);
        Assert.True(humano.HaGanado() || partida.JugadoresHanAcabado() == 3);
        Player primero = partida.PlayersJuego.Single(p => p.StatPartida.Puesto == 1);
        Assert.Equal(primero == humano ? MsgMode.PartidaGanada : MsgMode.PartidaPerdida, AppScript.menuMensaje.modo);
        Assert.Contains(Localization.Get(primero == humano ? "MsgPartidaGanada" : "MsgPartidaPerdida").Replace("{0}", primero.Nombre), Mundo.Correr("show"));
        //El marcador de quien ha acabado, también el último, dice 4/4
        foreach (Player p in partida.PlayersJuego.Where(p => p.HaGanado()))
            Assert.Contains("100% 4/4", Mundo.Correr("show Hud" + p.Color + "Datos"));
        //Su aceptar muestra el anuncio y vuelve al menú principal
        int anuncios = Intersitial.Singleton.anunciosMostrados;
        Mundo.Correr("click btnMsgAceptarSolo MenuMsg", "frames 100");
        Assert.Equal(anuncios + 1, Intersitial.Singleton.anunciosMostrados);
        Assert.Equal(UIMode.Main, AppScript.uiMode);
    }

    [Fact]
    public void SalirConUnCincoOConLaSuma()
    {
        Player pl = TurnoHumano();
        pl.Fichas[0].Cas = pl.trayecto[0];
        //Un 5 en un dado: se elige el dado y se toca una ficha de casa, que sale en segunda posición
        AppScript.AplicarTirada(5, 5);
        Esperar();
        Mundo.Correr("click ScoreButton1 MenuGame", "frames 1", "tap FichaVerde2");
        Esperar();
        Assert.Same(pl.trayecto[0], pl.Fichas[1].Cas);
        Assert.Equal(PosicionFicha.Segunda, pl.Fichas[1].PosFicha);
        Assert.Contains(pl.Nombre + " takes a piece out", Mundo.Correr("show lblGameConsola"));
        //El dado usado sigue marcado aunque se elija el otro
        Assert.Contains("sprite: Dado5Off", Mundo.Correr("show D6Score1"));
        //Con la salida llena de fichas propias el otro 5 no saca otra: el toque suena BadTouch y no cambia nada
        string fichas = pl.SerializarFichas();
        int sonados = AudioSource.Sonados.Count;
        Mundo.Correr("tap FichaVerde3");
        Assert.Contains("BadTouch", AudioSource.Sonados.Skip(sonados));
        Assert.Equal(fichas, pl.SerializarFichas());
        Assert.Equal(GameState.ElegirFicha, AppScript.gameMode);
        Mundo.Correr("tap FichaVerde1");
        Esperar();
        Assert.Same(pl.trayecto[5], pl.Fichas[0].Cas);
        //Dobles: vuelve a tirar; 1 y 4 suman 5 y sacan otra ficha con los dos dados, y pasa el turno
        Assert.Equal(GameState.TirarDados, AppScript.gameMode);
        AppScript.AplicarTirada(1, 4);
        Esperar();
        AppScript.AplicarMovimiento(3, 0);
        Esperar();
        Assert.Same(pl.trayecto[0], pl.Fichas[2].Cas);
        Assert.True(pl.UltimaTirada.Procesada);
        Assert.Equal(GameState.CambioTurno, AppScript.gameMode);
    }

    [Fact]
    public void ComerDaVeinteYNoSeComeEnUnSeguro()
    {
        Player pl = TurnoHumano("click tileNumDados MenuGameOptions");
        Ficha victima = AppScript.partida.PlayerJuegoByColor(ColorJuego.Amarillo).Fichas[1];
        Ficha azul = AppScript.partida.PlayerJuegoByColor(ColorJuego.Azul).Fichas[0];
        pl.Fichas[0].Cas = pl.trayecto[2];
        pl.Fichas[1].Cas = pl.trayecto[4];
        victima.Cas = pl.trayecto[5];
        azul.Cas = pl.trayecto[24];
        AppScript.AplicarTirada(3, 0);
        Esperar();
        AppScript.AplicarMovimiento(1, 0);
        Esperar();
        Assert.Same(victima.Jugador.casas[1], victima.Cas);
        Assert.Same(pl.trayecto[5], pl.Fichas[0].Cas);
        Assert.Equal(20, pl.mueve);
        Assert.Equal(1, pl.StatPartida.FichasComidas);
        string consola = Mundo.Correr("show lblGameConsola");
        Assert.Contains(victima.Jugador.Nombre + " loses a piece", consola);
        Assert.Contains(pl.Nombre + " captures a piece and moves 20", consola);
        //Las 20 con otra ficha, hasta un seguro con una azul sola: no se come y queda en segunda posición
        Assert.Equal(GameState.ElegirFicha, AppScript.gameMode);
        AppScript.AplicarMovimiento(2, -1);
        Esperar();
        Assert.Same(pl.trayecto[24], pl.Fichas[1].Cas);
        Assert.Same(pl.trayecto[24], azul.Cas);
        Assert.Equal(PosicionFicha.Segunda, pl.Fichas[1].PosFicha);
        Assert.Equal(0, pl.mueve);
        Assert.Equal(GameState.CambioTurno, AppScript.gameMode);
    }

    [Fact]
    public void UnaBarreraNoSeCruza()
    {
        Player pl = TurnoHumano("click tileNumDados MenuGameOptions");
        Ficha[] amarillas = AppScript.partida.PlayerJuegoByColor(ColorJuego.Amarillo).Fichas.ToArray();
        Ficha azul = AppScript.partida.PlayerJuegoByColor(ColorJuego.Azul).Fichas[0];
        //La ficha 1 cruzaría con un 4 las casillas 10 a 13 (el seguro es la 12)
        pl.Fichas[0].Cas = pl.trayecto[4];
        pl.Fichas[1].Cas = pl.trayecto[20];
        amarillas[0].Cas = amarillas[1].Cas = pl.trayecto[7];
        AppScript.AplicarTirada(4, 0);
        Esperar();
        Assert.Null(pl.Fichas[0].halo);
        Assert.NotNull(pl.Fichas[1].halo);
        //Dos de un color en un seguro; de dos colores con barrerasMulti; en una casilla blanca con barrerasBlancas
        AppScript.AplicarMovimiento(1, 0);
        amarillas[0].Cas = amarillas[0].Jugador.casas[0];
        azul.Cas = pl.trayecto[7];
        AppScript.partida.opciones.barrerasMulti = true;
        AppScript.AplicarMovimiento(1, 0);
        azul.Cas = azul.Jugador.casas[0];
        amarillas[0].Cas = amarillas[1].Cas = pl.trayecto[6];
        AppScript.partida.opciones.barrerasBlancas = true;
        AppScript.AplicarMovimiento(1, 0);
        Assert.Equal(new[] { "BadTouch", "BadTouch", "BadTouch" }, AudioSource.Sonados.TakeLast(3));
        Assert.Same(pl.trayecto[4], pl.Fichas[0].Cas);
        Assert.Equal(GameState.ElegirFicha, AppScript.gameMode);
        //Sin barrerasBlancas la pareja de la casilla blanca se cruza
        AppScript.partida.opciones.barrerasBlancas = false;
        AppScript.AplicarMovimiento(1, 0);
        Esperar();
        Assert.Same(pl.trayecto[8], pl.Fichas[0].Cas);
    }

    [Fact]
    public void ElTercerSeisMandaACasaLaUltimaFicha()
    {
        Player pl = TurnoHumano("click tileNumDados MenuGameOptions");
        pl.Fichas[0].Cas = pl.trayecto[0];
        pl.Fichas[1].Cas = pl.trayecto[10];
        //Dos seises: mueve y vuelve a tirar
        for (int i = 0; i < 2; i++)
        {
            AppScript.AplicarTirada(6, 0);
            Esperar();
            AppScript.AplicarMovimiento(1, 0);
            Esperar();
            Assert.Equal(GameState.TirarDados, AppScript.gameMode);
            Assert.Same(pl, AppScript.partida.JugadorActual);
        }
        Assert.Same(pl.trayecto[12], pl.Fichas[0].Cas);
        AppScript.AplicarTirada(6, 0);
        Esperar();
        Assert.Same(pl.casas[0], pl.Fichas[0].Cas);
        Assert.Same(pl.trayecto[10], pl.Fichas[1].Cas);
        Assert.Equal(GameState.CambioTurno, AppScript.gameMode);
        Assert.Contains(pl.Nombre + " rolls three times in a row", Mundo.Correr("frames 1", "show lblGameConsola"));
    }

    [Fact]
    public void LaMetaConLaCuentaJustaDaDiez()
    {
        Player pl = TurnoHumano("click tileNumDados MenuGameOptions");
        int meta = pl.trayecto.Count - 1;
        pl.Fichas[0].Cas = pl.trayecto[meta - 3];
        pl.Fichas[1].Cas = pl.trayecto[10];
        pl.Fichas[2].Cas = pl.trayecto[meta - 5];
        AppScript.AplicarTirada(3, 0);
        Esperar();
        AppScript.AplicarMovimiento(1, 0);
        Esperar();
        //Descansa en un hueco de la meta y cuenta 10
        Assert.Same(pl.metas[0], pl.Fichas[0].Cas);
        Assert.Equal(10, pl.mueve);
        Assert.Contains(pl.Nombre + " gets a piece home and moves 10", Mundo.Correr("show lblGameConsola"));
        //Las 10 no pasan de la meta: la ficha a 5 de ella no puede; otra sí
        AppScript.AplicarMovimiento(3, -1);
        Assert.Equal("BadTouch", AudioSource.Sonados.Last());
        Assert.Same(pl.trayecto[meta - 5], pl.Fichas[2].Cas);
        AppScript.AplicarMovimiento(2, -1);
        Esperar();
        Assert.Same(pl.trayecto[20], pl.Fichas[1].Cas);
        Assert.Equal(0, pl.mueve);
        Assert.Equal(GameState.CambioTurno, AppScript.gameMode);
    }
}
