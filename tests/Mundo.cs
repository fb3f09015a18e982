using System;
using System.IO;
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

    //Ejecuta las órdenes del anfitrión y devuelve lo que escriben
    public static string Correr(params string[] ordenes)
    {
        StringWriter salida = new StringWriter();
        foreach (string orden in ordenes)
            Anfitrion.Ejecutar(orden, salida);
        return salida.ToString();
    }
}
