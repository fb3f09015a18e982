using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Utilidades comunes: volver atrás, azar, conexión, colores de los jugadores, textos, calidad y
/// las direcciones que abren las opciones de compartir.
/// </summary>
public static class Utilidades
{
    //Estado de la entrada mientras se mueven los tiles de la interfaz
    public static TouchInputState estadoEntrada = TouchInputState.Allow;

    //Colores de cada jugador en formato NGUI (rrggbb), en el orden de ColorJuego
    private static readonly string[] coloresHex = { "2fb52f", "e6d21e", "2878dc", "dc2828", "a03cc8", "f08c1e", "ffffff" };

    //Direcciones de compartir (marcadores neutros)
    private static readonly Dictionary<string, string> direcciones = new Dictionary<string, string>
    {
        { "Rate", "https://example.com/parchis/rate" },
        { "More", "https://example.com/parchis/more-games" },
        { "Twitter", "https://example.com/parchis/twitter" },
        { "Facebook", "https://example.com/parchis/facebook" }
    };

    //Vuelve a la pantalla anterior; desde el menú principal sale de la aplicación
    public static void VolverAtras()
    {
        if (AppScript.uiMode == UIMode.Main)
        {
            Application.Quit();
            return;
        }
        List<UIMode> lista = AppScript.uiModeList;
        //La última es la pantalla actual
        if (lista.Count > 0)
            lista.RemoveAt(lista.Count - 1);
        if (lista.Count == 0)
        {
            AppScript.SetUIMode(UIMode.Main, true);
            return;
        }
        UIMode anterior = lista[lista.Count - 1];
        lista.RemoveAt(lista.Count - 1);
        AppScript.SetUIMode(anterior, false);
    }

    //Entero al azar entre min (incluido) y max (excluido)
    public static int RandomInt(int min, int max)
    {
        return Random.Range(min, max);
    }

    public static bool ConnectedToWifi()
    {
        return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork;
    }

    //Segundos a texto: h:mm:ss con horas, mm:ss sin ellas
    public static string ConvertirSegundosHora(int segundos, bool horas)
    {
        int h = segundos / 3600;
        int m = (segundos % 3600) / 60;
        int s = segundos % 60;
        if (horas)
            return h.ToString() + ":" + m.ToString("00") + ":" + s.ToString("00");
        return (m + h * 60).ToString("00") + ":" + s.ToString("00");
    }

    //Texto coloreado con el marcado de NGUI
    public static string textoNGUI(ColorJuego color, string texto)
    {
        return "[" + coloresHex[(int)color] + "]" + texto + "[-]";
    }

    public static Color ColorGUI(ColorJuego color)
    {
        string hex = coloresHex[(int)color];
        return new Color(System.Convert.ToInt32(hex.Substring(0, 2), 16) / 255f,
            System.Convert.ToInt32(hex.Substring(2, 2), 16) / 255f,
            System.Convert.ToInt32(hex.Substring(4, 2), 16) / 255f);
    }

    //Color de las líneas de cada jugador (gráfica de progreso)
    public static Color ColorPlayer(ColorJuego color)
    {
        return ColorGUI(color);
    }

    //Texto flotante en la pantalla de juego: sube y desaparece
    public static void SacarPuntuacion(string texto, ColorJuego color)
    {
        GameObject go = new GameObject("Puntuacion");
        if (AppScript.panelGame != null)
            go.transform.SetParent(AppScript.panelGame, false);
        UILabel lbl = go.AddComponent<UILabel>();
        lbl.text = textoNGUI(color, texto);
        TweenPosition.Begin(go, 1f, go.transform.localPosition + new Vector3(0f, 100f, 0f));
        GameObject.Destroy(go, 1f);
    }

    public static void SetIdle(TouchInputState estado)
    {
        estadoEntrada = estado;
    }

    public static void EstablecerCalidad()
    {
        QualitySettings.SetQualityLevel(AppScript.opciones.HighQuality ? QualitySettings.names.Length - 1 : 0, true);
    }

    public static void Compartir(string destino)
    {
        string url;
        if (direcciones.TryGetValue(destino, out url))
            Application.OpenURL(url);
    }
}
