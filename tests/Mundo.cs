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
        datos = datos ?? Directory.CreateTempSubdirectory("parchis").FullName;
        Environment.SetEnvironmentVariable("PARCHIS_DATA", datos);
        Escena.Reiniciar();
        PhotonNetwork.Reiniciar();
        Anfitrion.Iniciar();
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
