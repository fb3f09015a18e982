using UnityEngine;
using Newtonsoft.Json;

/// <summary>
/// Opciones de la aplicación (sonido, efectos, calidad, dados, cámara) y las de la próxima partida;
/// se guardan juntas en PlayerPrefs.
/// </summary>
public class Opciones
{
    public bool Music = true;
    public bool FxSounds = true;
    public bool Effects = true;
    public bool HighQuality = true;
    public bool realDices = false;
    public bool moveFast = false;
    public CameraMovement moveCamera = CameraMovement.Fija;
    public bool mostrarMensajes = true;
    public OpcionesPartida opcionesPartida = new OpcionesPartida();

    //Texto guardado por última vez, para escribir sólo cuando algo cambia
    private string guardado;

    //Lee las opciones guardadas; sin ellas (o si no se pueden leer), las de por defecto
    public static Opciones Cargar()
    {
        Opciones o = null;
        string json = PlayerPrefs.GetString("Opciones", string.Empty);
        try
        {
            if (json != string.Empty)
                o = JsonConvert.DeserializeObject<Opciones>(json);
        }
        catch (System.Exception e)
        {
            AppScript.Excepcion = e.Message;
        }
        if (o == null)
            o = new Opciones();
        if (o.opcionesPartida == null)
            o.opcionesPartida = new OpcionesPartida();
        o.guardado = json;
        return o;
    }

    //Guarda las opciones si han cambiado desde la última vez
    public void Guardar()
    {
        string json = JsonConvert.SerializeObject(this);
        if (json != guardado)
        {
            PlayerPrefs.SetString("Opciones", json);
            PlayerPrefs.Save();
            guardado = json;
        }
    }
}

/// <summary>
/// Reglas de una partida: dificultad, dados, tablero, fichas en la salida, seises y barreras.
/// </summary>
public class OpcionesPartida
{
    public Dificultad dificultad = Dificultad.Normal;
    public NumDados numDados = NumDados.dos;
    public TipoTablero tipoTablero = TipoTablero.sencillo;
    public FichaSalida fichaSalida = FichaSalida.Una;
    public bool contar6 = true;
    public bool barrerasBlancas = false;
    public bool barrerasMulti = false;

    //Copia independiente, para guardar las opciones elegidas sin compartir el objeto de la partida
    public OpcionesPartida Copia()
    {
        return (OpcionesPartida)MemberwiseClone();
    }

    //Representación textual del objeto
    public override string ToString()
    {
        return string.Format("\t\t dificultad: {0}\n\t\t numDados: {1}\n\t\t tipoTablero: {2}\n\t\t fichaSalida: {3}\n\t\t contar6: {4}\n\t\t barrerasBlancas: {5}\n\t\t barrerasMulti: {6}",
            dificultad, numDados, tipoTablero, fichaSalida, contar6, barrerasBlancas, barrerasMulti);
    }
}
