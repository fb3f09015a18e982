/*
 * Saves the normal game held in AppScript.partidaNormal as a compact JSON string and rebuilds it
 * from that string. SerializarPartida writes the options, the players with their tokens' square
 * ids, the playing order, the console messages and the timing. DeserializarPartida reads the same
 * keys into a fresh Partida, matching players and tokens by id and resolving square ids on the
 * board the saved options choose. Enums are written as integers, so both methods depend on the
 * enum order staying fixed.
 */
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Parchis.Engine;

//Guarda y carga la partida normal (AppScript.partidaNormal) en JSON
public static class Ficheros
{
    //Devuelve la partida normal en JSON, o vacio si no hay partida que guardar
    public static string SerializarPartida()
    {
        Partida partida = AppScript.partidaNormal;
        if (partida == null)
            return string.Empty;

        //El tablero es el de la partida, aunque después se haya cambiado en las opciones
        JObject opciones = JObject.FromObject(partida.opciones);
        // The options' own value is overwritten so that loading can pick the board straight from
        // opciones.tipoTablero.
        opciones["tipoTablero"] = (int)partida.tipoTablero;

        JArray players = new JArray();
        foreach (Player pl in partida.Players)
        {
            JArray fichas = new JArray();
            foreach (Ficha f in pl.Fichas)
            {
                // Only the square's id is kept, so loading must look it up again on a board of the
                // same type.
                fichas.Add(new JObject {
                    { "id", f.Id },
                    { "cas", f.Cas.Id },
                    { "pos", (int)f.PosFicha }
                });
            }
            players.Add(new JObject {
                { "id", pl.Id },
                { "nombre", pl.Nombre },
                { "tipo", (int)pl.Tipo },
                { "color", (int)pl.Color },
                { "photonId", pl.PhotonId },
                { "fichas", fichas },
                { "stat", JObject.FromObject(pl.StatPartida) }
            });
        }

        JArray consola = new JArray();
        foreach (Mensaje m in partida.MensajesConsola)
        {
            consola.Add(new JObject { { "texto", m.Texto }, { "color", (int)m.Color } });
        }

        // playersJuego stores player ids only, since the players are written once under players.
        // lastGameMode comes from the app-wide AppScript.gameMode, not from the game.
        JObject json = new JObject {
            { "opciones", opciones },
            { "players", players },
            { "playersJuego", new JArray(partida.PlayersJuego.Select(p => p.Id)) },
            { "turno", partida.Turno },
            { "ronda", partida.Ronda },
            { "ganadorSorteo", partida.GanadorSorteo },
            { "progresos", JArray.FromObject(partida.Progresos) },
            { "consola", consola },
            { "lastGameMode", (int)AppScript.gameMode },
            { "segundos", partida.Segundos },
            { "acabada", partida.Acabada }
        };
        return json.ToString(Formatting.None);
    }

    //Reconstruye AppScript.partidaNormal desde el JSON de SerializarPartida
    public static void DeserializarPartida(string jsonPartida)
    {
        // Null or empty input leaves the current game untouched, which matches the empty string
        // SerializarPartida returns when there is no game.
        if (string.IsNullOrEmpty(jsonPartida))
            return;

        JObject json = JObject.Parse(jsonPartida);
        Partida anterior = AppScript.partidaNormal;
        // Loading only updates the players and tokens a new Partida already has, and First throws
        // if a saved id has no match.
        Partida partida = new Partida();

        partida.opciones = json["opciones"].ToObject<OpcionesPartida>();
        partida.tipoTablero = partida.opciones.tipoTablero;
        partida.Tab = partida.tipoTablero == TipoTablero.sencillo ? AppScript.tableroP4 : AppScript.tableroP6;

        foreach (JObject jp in (JArray)json["players"])
        {
            Player pl = partida.Players.First(p => p.Id == (int)jp["id"]);
            pl.Nombre = (string)jp["nombre"];
            pl.Tipo = (TipoPlayer)(int)jp["tipo"];
            pl.Color = (ColorJuego)(int)jp["color"];
            pl.PhotonId = (int)jp["photonId"];
            pl.StatPartida = jp["stat"].ToObject<Estadistica>();
            foreach (JObject jf in (JArray)jp["fichas"])
            {
                Ficha f = pl.Fichas.First(x => x.Id == (int)jf["id"]);
                f.Cas = partida.Tab.CasillaById((int)jf["cas"]);
                f.PosFicha = (PosicionFicha)(int)jf["pos"];
            }
        }

        // This is resolved after every player is loaded, so each id maps to the same Player object
        // held in Players.
        partida.PlayersJuego = json["playersJuego"].Select(id => partida.Players.First(p => p.Id == (int)id)).ToList();
        partida.Turno = (int)json["turno"];
        partida.Ronda = (int)json["ronda"];
        partida.GanadorSorteo = (int)json["ganadorSorteo"];
        partida.Progresos = json["progresos"].ToObject<List<List<float>>>();
        partida.MensajesConsola = json["consola"].Select(m => new Mensaje((string)m["texto"], (ColorJuego)(int)m["color"])).ToList();
        partida.lastGameMode = (GameState)(int)json["lastGameMode"];
        partida.Segundos = (float)json["segundos"];
        partida.Acabada = (bool)json["acabada"];

        //Las fichas y dados de la partida anterior salen de la escena
        if (anterior != null)
            anterior.LimpiarTablero();
        AppScript.partidaNormal = partida;
        // The active game is replaced only when it was the previous normal game, so any other
        // active game stays as it is.
        if (AppScript.partida == anterior)
            AppScript.partida = partida;
        //La consola y los marcadores se pintan de nuevo con lo cargado
        AppScript.actualizarConsola = true;
        AppScript.actualizarHUD = true;
    }
}
