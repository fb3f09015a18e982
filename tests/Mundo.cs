using System;
using System.IO;
using System.Linq;
using Parchis.Engine;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

//Un mundo nuevo para cada prueba: carpeta de datos vacía (o la dada), escena y lobby vacíos
public static class Mundo
{
    public static string Nuevo(string datos = null)
    {
        //Un reinicio cierra antes el programa anterior, como al salir del anfitrión
        if (datos != null)
            Application.Quit();
        datos = datos ?? Directory.CreateTempSubdirectory("parchis").FullName;
        Environment.SetEnvironmentVariable("PARCHIS_DATA", datos);
        Escena.Reiniciar();
        Localization.language = "English";
        PhotonNetwork.Reiniciar();
        Anfitrion.Iniciar();
        return datos;
    }

    //Primer arranque hasta el menú principal
    public static string Menu()
    {
        string datos = Nuevo();
        Correr("click btnAceptarIdioma MenuIdioma", "frames 40", "click btnStart MenuSplash", "frames 60", "click btnMsgAceptarSolo MenuMsg", "frames 100");
        return datos;
    }

    //Una partida de humano y tres CPU (con esas órdenes en las opciones), jugada hasta que le toca tirar
    //al humano en la ronda dada
    public static void JugarHastaRonda(int ronda, params string[] opciones)
    {
        Correr("click tileMainNueva MenuMain", "frames 100");
        Correr(opciones);
        Correr("click btnAdelante BarraMenu ButtonClickHandler");
        AppScript.opciones.moveFast = true;
        Partida partida = AppScript.partida;
        for (int i = 0; i < 20000 && !(partida.Ronda >= ronda && AppScript.gameMode == GameState.TirarDados && partida.isHuman); i++)
            Paso();
        Assert.True(partida.Ronda >= ronda);
    }

    //Un paso de la partida: lo que toque hacer al humano (tirar, elegir dado, tocar una ficha que puede
    //mover) y un frame
    public static void Paso()
    {
        Partida partida = AppScript.partida;
        GameState modo = AppScript.gameMode;
        if ((modo == GameState.TirarDados && partida.isHuman) || (modo == GameState.Sorteo && partida.FirstHumanPlayer().Empate))
            Correr("click tileGameRoll MenuGame");
        else if (modo == GameState.ElegirFicha && partida.isHuman && AppScript.touchstate == TouchState.Dice)
            Correr(partida.JugadorActual.UltimaTirada.Tiradas[0].Permitida ? "click ScoreButton1 MenuGame" : "click ScoreButton2 MenuGame");
        else if (modo == GameState.ElegirFicha && partida.isHuman && AppScript.touchstate == TouchState.Select)
            Correr("tap " + partida.JugadorActual.Fichas.First(f => f.halo != null).prefab.name);
        Correr("frames 1");
    }

    //Ejecuta las órdenes del anfitrión y devuelve lo que escriben
    public static string Correr(params string[] ordenes)
    {
        StringWriter salida = new StringWriter();
        foreach (string orden in ordenes)
            Anfitrion.Ejecutar(orden, salida);
        return salida.ToString();
    }
}
