namespace Parchis.Common
{
    //Conexión con el servidor de Photon y las cifras del servidor que muestra la pantalla online
    public static class ConnManager
    {
        //Sólo se ven las salas de la misma versión del juego
        public const string Version = "Parchis_1.0";

        //Conecta con el nombre del jugador; la pantalla de espera se ve mientras conecta
        public static void ConnectRegionServer(string nombre)
        {
            PhotonNetwork.playerName = nombre;
            if (PhotonNetwork.connectionState != ConnectionState.Disconnected)
                return;

            PhotonNetwork.ConnectUsingSettings(Version);
            AppScript.tipoEspera = TipoEspera.ConectandoServidorPhoton;
            AppScript.bMostrarEspera = true;
        }

        //Salas del servidor
        public static int RoomsCount()
        {
            return PhotonNetwork.countOfRooms;
        }

        //Jugadores conectados fuera de las salas
        public static int PlayersInMasterCount()
        {
            return PhotonNetwork.countOfPlayersOnMaster;
        }
    }
}
