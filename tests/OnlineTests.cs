using System.Linq;
using Parchis.Engine;
using UnityEngine;
using Xunit;

//Partida online en el lobby de prueba: sala nueva, asiento por color, un turno; buscador; reloj del turno
public class OnlineTests
{
    //Conecta con ese nombre, crea una sala y se sienta en verde; corre hasta que le toca tirar
    static Player SalaNueva(string nombre)
    {
        Mundo.Menu();
        Mundo.Correr("input txtOLPlayer MenuOnLine MyChangeFunction1 " + nombre, "click tileMainOnline MenuMain", "frames 100",
            "click tileOLNewRoom MenuOnLine", "frames 100", "click btnAdelante BarraMenu ButtonClickHandler", "frames 100",
            "click tileGameVerde MenuGame", "frames 30");
        Player yo = AppScript.partida.PlayerByColor(ColorJuego.Verde);
        for (int i = 0; i < 3000 && !(AppScript.gameMode == GameState.TirarDados && AppScript.partida.JugadorActual == yo); i++)
            Mundo.Correr(AppScript.gameMode == GameState.Sorteo && yo.Empate ? "click tileGameRoll MenuGame" : "frames 1");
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
        SalaNueva("Luis");
        string sala = PhotonNetwork.room.name;
        //Abandonar cuenta como perdida y deja la sala en la lista
        Mundo.Correr("click tileGamePause MenuGame", "frames 100", "click btnAbandonar MenuPause", "frames 60", "click btnMsgAceptar MenuMsg", "frames 100");
        Assert.Equal(1, AppScript.OnlinePlayer.StatTotal.PartidasPerdidas);
        Assert.False(PhotonNetwork.inRoom);

        Mundo.Correr("click tileMainOnline MenuMain", "frames 100", "click tileOLSearchRoom MenuOnLine", "frames 100");
        Assert.Contains("lblNombre: " + sala, Mundo.Correr("show"));
        GameObject.Find("txtNombreRoom").GetComponent<UIInput>().value = "Otra";
        Assert.DoesNotContain("lblNombre: " + sala, Mundo.Correr("click tileRoomSearch MenuOnLineSearch", "frames 5", "show"));
        GameObject.Find("txtNombreRoom").GetComponent<UIInput>().value = "Luis";
        Mundo.Correr("click tileRoomSearch MenuOnLineSearch", "frames 5", "click Room" + sala + " MenuOnLineSearch RoomClick", "frames 5");
        Assert.Contains(Localization.Get("Disponible"), Mundo.Correr("show"));
        Mundo.Correr("click tileJoinGame MenuOnLineSearch", "frames 200");
        Assert.Equal(sala, PhotonNetwork.room.name);
        Assert.Equal(UIMode.Game, AppScript.uiMode);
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
}
