using System.Linq;
using Parchis.Engine;
using UnityEngine;
using Xunit;

//Partida online en el lobby de prueba: sala nueva, asiento por color, un turno; buscador; reloj del turno
public class OnlineTests
{
    //Conecta con ese nombre y crea una sala; sin efectos la pantalla del juego se ve enseguida
    static void CrearSala(string nombre)
    {
        Mundo.Menu();
        AppScript.opciones.Effects = false;
        Mundo.Correr("input txtOLPlayer MenuOnLine MyChangeFunction1 " + nombre, "click tileMainOnline MenuMain", "frames 100",
            "click tileOLNewRoom MenuOnLine", "frames 100", "click btnAdelante BarraMenu ButtonClickHandler");
    }

    //Crea una sala y se sienta en verde antes del sorteo; corre hasta que le toca tirar
    static Player SalaNueva(string nombre)
    {
        CrearSala(nombre);
        Mundo.Correr("frames 1", "click tileGameVerde MenuGame", "frames 30");
        Player yo = AppScript.partida.PlayerByColor(ColorJuego.Verde);
        Assert.True(yo.Tipo == TipoPlayer.Human && yo.Empate);
        for (int i = 0; i < 3000 && !(AppScript.partida.Ronda > 0 && AppScript.gameMode == GameState.TirarDados && AppScript.partida.JugadorActual == yo); i++)
            Mundo.Paso();
        return yo;
    }

    [Fact]
    public void SalaNuevaAsientoPorColorYUnTurno()
    {
        Player yo = SalaNueva("Ana");
        Assert.Equal("Ana", PlayerPrefs.GetString("OnlineName"));
        Assert.StartsWith("Ana_", PhotonNetwork.room.name);
        Assert.Equal(TipoPlayer.Human, yo.Tipo);
        Assert.Equal(PhotonNetwork.player.ID, yo.PhotonId);
        //Los demás asientos siguen siendo Bots, y así lo dice la sala
        Assert.Equal("3;4;4;4;2;2", PhotonNetwork.room.customProperties["d"]);
        for (int i = 0; i < 3000 && AppScript.partida.JugadorActual == yo; i++)
            Mundo.Paso();
        Assert.NotEqual(yo, AppScript.partida.JugadorActual);
        Assert.True(yo.StatPartida.DadosTirados > 0);
        Assert.Equal(AppScript.partida.Turno, PhotonNetwork.room.customProperties["t"]);
    }

    [Fact]
    public void BuscadorFiltraYSeUneAUnaSalaPorNombre()
    {
        //Un nombre con "Room", como el prefijo de las filas de la lista
        Player yo = SalaNueva("Roomie");
        string sala = PhotonNetwork.room.name;
        yo.Fichas[1].Cas = yo.trayecto[30];
        yo.ActualizarProgreso();
        float progreso = yo.StatPartida.Progreso;
        //Abandonar cuenta como perdida y deja la sala en la lista
        Mundo.Correr("click tileGamePause MenuGame", "frames 100", "click btnAbandonar MenuPause", "frames 60", "click btnMsgAceptar MenuMsg", "frames 100");
        Assert.Equal(1, AppScript.OnlinePlayer.StatTotal.PartidasPerdidas);
        Assert.False(PhotonNetwork.inRoom);

        //Sin nombre se juega como invitado
        Mundo.Correr("click tileMainOnline MenuMain", "frames 100", "input txtOLPlayer MenuOnLine MyChangeFunction1", "click tileOLSearchRoom MenuOnLine", "frames 100");
        Assert.Contains("lblNombre: " + sala, Mundo.Correr("show"));
        GameObject.Find("txtNombreRoom").GetComponent<UIInput>().value = "Otra";
        Assert.DoesNotContain("lblNombre: " + sala, Mundo.Correr("click tileRoomSearch MenuOnLineSearch", "frames 5", "show"));
        GameObject.Find("txtNombreRoom").GetComponent<UIInput>().value = "Roomie";
        Mundo.Correr("click tileRoomSearch MenuOnLineSearch", "frames 5");
        //La primera fila va arriba de la lista
        Assert.Equal(120f, GameObject.Find("Room" + sala).transform.localPosition.y);
        Mundo.Correr("click Room" + sala + " MenuOnLineSearch RoomClick", "frames 5");
        Assert.Contains(Localization.Get("Disponible"), Mundo.Correr("show"));
        Mundo.Correr("click tileJoinGame MenuOnLineSearch");
        for (int i = 0; i < 300 && AppScript.partida.Ronda == 0; i++)
            Mundo.Correr("frames 1");
        Assert.Equal(sala, PhotonNetwork.room.name);
        Assert.Equal(UIMode.Game, AppScript.uiMode);
        Assert.StartsWith("Guest", PhotonNetwork.playerName);
        //Las fichas colocadas desde la sala dan el mismo progreso
        Assert.Contains("text: " + progreso.ToString("0") + "%", Mundo.Correr("frames 1", "show HudVerdeDatos"));
    }

    [Fact]
    public void ElRelojDelTurnoSeAcaba()
    {
        Player yo = SalaNueva("Eva");
        CuentaAtras reloj = GameObject.Find("lblCuentaAtras").GetComponent<CuentaAtras>();
        Assert.True(reloj.habilitado);
        //25 segundos sin tirar: el turno se juega o se pasa solo
        for (int i = 0; i < 30 * 60 && AppScript.partida.JugadorActual == yo; i++)
            Mundo.Correr("frames 1");
        Assert.NotEqual(yo, AppScript.partida.JugadorActual);
    }

    [Fact]
    public void QuienSeSientaTrasLaTiradaDelBotTieneReloj()
    {
        CrearSala("Pia");
        for (int i = 0; i < 3000 && !(AppScript.partida.Ronda > 0 && AppScript.gameMode == GameState.TirarDados); i++)
            Mundo.Correr("frames 1");
        //El Bot del turno saca 5 y 6, y el usuario se sienta en su sitio: elige con el reloj, que al acabarse pasa el turno
        Player pl = AppScript.partida.JugadorActual;
        AppScript.AplicarTirada(5, 6);
        Mundo.Correr("click tileGame" + pl.Color + " MenuGame", "frames 30");
        Assert.Equal(TipoPlayer.Human, pl.Tipo);
        Assert.Equal(GameState.ElegirFicha, AppScript.gameMode);
        Assert.Contains("lblCuentaAtras active: True", Mundo.Correr("show lblCuentaAtras"));
        for (int i = 0; i < 30 * 30 && AppScript.partida.JugadorActual == pl; i++)
            Mundo.Correr("frames 1");
        Assert.NotEqual(pl, AppScript.partida.JugadorActual);
    }

    [Fact]
    public void SinSalasUnirseAvisaEnLaPantallaOnline()
    {
        Mundo.Menu();
        string pantalla = Mundo.Correr("click tileMainOnline MenuMain", "frames 100", "click tileOLJoinRoom MenuOnLine", "frames 200", "show");
        Assert.Contains("uiMode: OnLine", pantalla);
        Assert.Contains("lblInfo: " + Localization.Get("ErrJoinRoom"), pantalla);
    }
}
