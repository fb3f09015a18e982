/*
 * Static helpers that force test game states, show an ad, and keep saved games in PlayerPrefs. The
 * state helpers move pieces by setting a piece's Cas and then placing its prefab at that square's
 * Position, or at Position2 for a second slot. The square reference and the visible object are
 * updated separately, so both steps are needed. The save, load and delete methods share keys built
 * as "Partida"+id and "PartidaName"+id, so the same id links them.
 */
using UnityEngine;

public static class DebugTriple {
    public static void AdquirirAdsPack()
    {
        AppScript.adsPack = true;
    }
    public static void EliminarAdsPack()
    {
        AppScript.adsPack = false;
    }
    /// <summary>
    /// Leaves the first human player close to winning. Pieces 0 and 1 go to the first two goal
    /// squares, piece 2 goes eight squares before the end of trayecto, and piece 3 goes to the last
    /// square. It needs at least four pieces, two metas and eight trayecto squares, or the indexing
    /// throws.
    /// </summary>
    public static void CasiGanarPartida()
	{
		//meta back
		AppScript.partida.FirstHumanPlayer().Fichas[0].Cas = AppScript.partida.FirstHumanPlayer().metas[0];
		AppScript.partida.FirstHumanPlayer().Fichas[0].prefab.transform.position = AppScript.partida.FirstHumanPlayer().Fichas[0].Cas.Position;
		//meta mid
		AppScript.partida.FirstHumanPlayer().Fichas[1].Cas = AppScript.partida.FirstHumanPlayer().metas[1];
		AppScript.partida.FirstHumanPlayer().Fichas[1].prefab.transform.position = AppScript.partida.FirstHumanPlayer().Fichas[1].Cas.Position;
		//ficha 2 posicion primeraa cas -8
		AppScript.partida.FirstHumanPlayer().Fichas[2].Cas = AppScript.partida.FirstHumanPlayer().trayecto[AppScript.partida.FirstHumanPlayer().trayecto.Count-8];
		AppScript.partida.FirstHumanPlayer().Fichas[2].prefab.transform.position = AppScript.partida.FirstHumanPlayer().Fichas[2].Cas.Position;
		AppScript.partida.FirstHumanPlayer().Fichas[2].PosFicha = PosicionFicha.Primera;
		//ficha 3 posicion primera cas
		AppScript.partida.FirstHumanPlayer().Fichas[3].Cas = AppScript.partida.FirstHumanPlayer().trayecto[AppScript.partida.FirstHumanPlayer().trayecto.Count-1];
		AppScript.partida.FirstHumanPlayer().Fichas[3].prefab.transform.position = AppScript.partida.FirstHumanPlayer().Fichas[3].Cas.Position;
		AppScript.partida.FirstHumanPlayer().Fichas[3].PosFicha = PosicionFicha.Primera;
	}

    /// <summary>
    /// Does the same for the player whose turn it is, except that three pieces go to metas[0..2]
    /// and the fourth to the last trayecto square. PosFicha is not set here.
    /// </summary>
    public static void PlayerActualCasiGanarPartida()
    {
        //meta back
        AppScript.partida.JugadorActual.Fichas[0].Cas = AppScript.partida.JugadorActual.metas[0];
        AppScript.partida.JugadorActual.Fichas[0].prefab.transform.position = AppScript.partida.JugadorActual.Fichas[0].Cas.Position;
        //meta mid
        AppScript.partida.JugadorActual.Fichas[1].Cas = AppScript.partida.JugadorActual.metas[1];
        AppScript.partida.JugadorActual.Fichas[1].prefab.transform.position = AppScript.partida.JugadorActual.Fichas[1].Cas.Position;
        //meta front
        AppScript.partida.JugadorActual.Fichas[2].Cas = AppScript.partida.JugadorActual.metas[2];
        AppScript.partida.JugadorActual.Fichas[2].prefab.transform.position = AppScript.partida.JugadorActual.Fichas[2].Cas.Position;
        //ficha 3 posicion primera cas
        AppScript.partida.JugadorActual.Fichas[3].Cas = AppScript.partida.JugadorActual.trayecto[AppScript.partida.JugadorActual.trayecto.Count - 1];
        AppScript.partida.JugadorActual.Fichas[3].prefab.transform.position = AppScript.partida.JugadorActual.Fichas[3].Cas.Position;
    }
    
    /// <summary>
    /// Builds a fixed test position with barrerasBlancas on. Two of player 0's pieces share player
    /// 0's trayecto[6], and two of player 1's pieces share player 0's trayecto[7], each pair in
    /// first and second slots.
    /// </summary>
    public static void Simularcincochungo()
	{	//primeraa amarilla casilla 6
		//segunada amarilla casilla 6
		//4 verde casilla 7
		//3 verde casilla 7
		AppScript.partida.opciones.barrerasBlancas = true;
		AppScript.partida.Players[0].Fichas[0].Cas = AppScript.partida.Players[0].trayecto[6];
		AppScript.partida.Players[0].Fichas[0].prefab.transform.position = AppScript.partida.Players[0].Fichas[0].Cas.Position;
		AppScript.partida.Players[0].Fichas[0].PosFicha = PosicionFicha.Primera;
		AppScript.partida.Players[0].Fichas[1].Cas = AppScript.partida.Players[0].trayecto[6];
		// The second piece on a square is placed at Position2, matching PosFicha.Segunda.
		AppScript.partida.Players[0].Fichas[1].prefab.transform.position = AppScript.partida.Players[0].Fichas[1].Cas.Position2;
		AppScript.partida.Players[0].Fichas[1].PosFicha = PosicionFicha.Segunda;
		AppScript.partida.Players[1].Fichas[3].Cas = AppScript.partida.Players[0].trayecto[7];
		AppScript.partida.Players[1].Fichas[3].prefab.transform.position = AppScript.partida.Players[0].trayecto[7].Position;
		AppScript.partida.Players[1].Fichas[3].PosFicha = PosicionFicha.Primera;
		AppScript.partida.Players[1].Fichas[2].Cas = AppScript.partida.Players[0].trayecto[7];
		AppScript.partida.Players[1].Fichas[2].prefab.transform.position = AppScript.partida.Players[0].trayecto[7].Position2;
		AppScript.partida.Players[1].Fichas[2].PosFicha = PosicionFicha.Segunda;
	}

	public static void Showad()
	{
		Intersitial.Singleton.ShowAd ();
	}

	public static void Cachead()
	{
	}

	public static void SaveGameStatus(int id, string name){
		
		// Storage happens only when serialization returns a non-empty string, so an empty result
		// leaves any earlier save under this id as it was. The name is written alongside, and
		// PlayerPrefs.Save writes both to disk.
		string jsonPartida =Ficheros.SerializarPartida();
		if (jsonPartida != string.Empty) 
		{
			PlayerPrefs.SetString("Partida"+ id.ToString(), jsonPartida);
			PlayerPrefs.SetString("PartidaName"+ id.ToString(), name);
			PlayerPrefs.Save();
		}

	}

	public static void LoadGameStatus(int id){

		// With no save under this id nothing happens and the current game stays. The stored name
		// is not read here.
		if(PlayerPrefs.HasKey("Partida"+ id.ToString())){	
			string jsonPartida = string.Empty;
			jsonPartida = PlayerPrefs.GetString("Partida"+ id.ToString());
			Ficheros.DeserializarPartida (jsonPartida);
		}	

	}

	/// <summary>
	/// Removes the game and name keys for id, skipping whichever is absent.
	/// </summary>
	public static void DeleteGameStatus(int id)
	{
		if(PlayerPrefs.HasKey("Partida"+ id.ToString())){	
			PlayerPrefs.DeleteKey("Partida"+ id.ToString());
			
		}	
		if(PlayerPrefs.HasKey("PartidaName"+ id.ToString())){	
			PlayerPrefs.DeleteKey("PartidaName"+ id.ToString());
			
		}
	}

	public static void CreateOnlineGames()
	{
	}
}
