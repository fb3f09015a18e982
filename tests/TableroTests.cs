using System.Collections.Generic;
using System.Linq;
using Parchis.Engine;
using Xunit;

//Tableros de cuatro y de seis: trayecto de un color; fichas serializadas y leídas de nuevo
public class TableroTests
{
    //Prepara una partida por el anfitrión (con esas órdenes en las opciones) y da el jugador amarillo
    private static Player Amarillo(params string[] opciones)
    {
        Mundo.Menu();
        Mundo.Correr("click tileMainNueva MenuMain", "frames 100");
        Mundo.Correr(opciones);
        Mundo.Correr("click btnAdelante BarraMenu ButtonClickHandler");
        return AppScript.partida.PlayerJuegoByColor(ColorJuego.Amarillo);
    }

    [Fact]
    public void TrayectoDeUnColorEnLosDosTableros()
    {
        //Cuatro asientos: de su salida (22) por la 68 hasta la 17, su pasillo y la meta al final
        List<Casilla> t = Amarillo().trayecto;
        Assert.Equal(64 + 8, t.Count);
        Assert.Equal(Enumerable.Range(22, 47).Concat(Enumerable.Range(1, 17)).Concat(Enumerable.Range(211, 8)), t.Select(c => c.Id));
        Assert.Equal(TipoCasilla.Salida, t[0].Tipo);
        Assert.All(t.GetRange(64, 7), c => Assert.Equal(TipoCasilla.Pasillo, c.Tipo));
        Assert.Equal(TipoCasilla.Meta, t.Last().Tipo);
        //Seguros cada 17 casillas: la salida y 7 y 12 después
        Assert.Equal(new[] { 0, 7, 12, 17, 24, 29, 34, 41, 46, 51, 58, 63 }, Enumerable.Range(0, 64).Where(i => t[i].Segura));
        //Las salidas de otros colores son las mismas casillas del tablero
        Assert.Equal(17, t.IndexOf(AppScript.partida.Tab.Salida(ColorJuego.Azul)));
        Assert.Equal(51, t.IndexOf(AppScript.partida.PlayerJuegoByColor(ColorJuego.Verde).trayecto[0]));

        //Seis asientos: 102 casillas
        t = Amarillo("click tileTipoTablero MenuGameOptions").trayecto;
        Assert.Same(AppScript.tableroP6, AppScript.partida.Tab);
        Assert.Equal(98 + 8, t.Count);
        Assert.Equal(Enumerable.Range(22, 81).Concat(Enumerable.Range(1, 17)).Concat(Enumerable.Range(211, 8)), t.Select(c => c.Id));
        Assert.Equal(TipoCasilla.Meta, t.Last().Tipo);
        Assert.Equal(68, t.IndexOf(AppScript.partida.Tab.Salida(ColorJuego.Naranja)));
        Assert.Equal(85, t.IndexOf(AppScript.partida.PlayerJuegoByColor(ColorJuego.Verde).trayecto[0]));
    }

    [Fact]
    public void FichasSerializadasSeLeenIgual()
    {
        Player am = Amarillo();
        //En casa, en el recorrido en segunda posición, en el pasillo y en un hueco de la meta
        Casilla[] casillas = { am.casas[0], am.trayecto[30], am.trayecto[66], am.metas[2] };
        for (int i = 0; i < 4; i++)
            am.Fichas[i].Cas = casillas[i];
        am.Fichas[1].PosFicha = PosicionFicha.Segunda;
        string texto = am.SerializarFichas();

        //El mismo jugador con las fichas en otro sitio, y uno nuevo de ese color (sin trayecto aún)
        AppScript.partida.ColocarFichasInicio();
        am.DeserializarFichas(texto);
        Player nuevo = new Player(2, "CPU 1", TipoPlayer.CPU, ColorJuego.Amarillo);
        nuevo.DeserializarFichas(texto);
        foreach (Player p in new[] { am, nuevo })
        {
            for (int i = 0; i < 4; i++)
                Assert.Same(casillas[i], p.Fichas[i].Cas);
            Assert.Equal(new[] { PosicionFicha.Primera, PosicionFicha.Segunda, PosicionFicha.Primera, PosicionFicha.Primera }, p.Fichas.Select(f => f.PosFicha));
            Assert.Equal(casillas[1].Position2, p.Fichas[1].prefab.transform.position);
            Assert.Equal(texto, p.SerializarFichas());
        }
    }
}
