using System.Text;
using Newtonsoft.Json;

namespace Parchis.Engine
{
    //Estadisticas de un jugador: las de una partida (StatPartida) o las acumuladas (StatTotal)
    public class Estadistica
    {
        public int DadosTirados;
        public int Seises;
        public int FichasComidas;
        public int FichasPerdidas;
        public int FichasEnMeta;
        public int PartidasJugadas;
        public int PartidasGanadas;
        public int PartidasPerdidas;
        //Porcentaje del recorrido que han hecho las cuatro fichas
        public float Progreso;
        //Orden de llegada a la meta en la partida (0 mientras no ha acabado)
        public int Puesto;

        //Lineas que muestran las paginas de estadisticas
        [JsonIgnore]
        public string TextoEstadistica
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(Localization.Get("StatDadosTirados") + ": " + DadosTirados + "\r\n");
                sb.Append(Localization.Get("StatSeises") + ": " + Seises + "\r\n");
                sb.Append(Localization.Get("StatFichasComidas") + ": " + FichasComidas + "\r\n");
                sb.Append(Localization.Get("StatFichasPerdidas") + ": " + FichasPerdidas + "\r\n");
                sb.Append(Localization.Get("StatFichasEnMeta") + ": " + FichasEnMeta + "\r\n");
                sb.Append(Localization.Get("StatPartidasJugadas") + ": " + PartidasJugadas + "\r\n");
                sb.Append(Localization.Get("StatPartidasGanadas") + ": " + PartidasGanadas + "\r\n");
                sb.Append(Localization.Get("StatPartidasPerdidas") + ": " + PartidasPerdidas);
                return sb.ToString();
            }
        }

        //Suma lo que la estadistica de una partida tiene de mas sobre lo ya sumado de ella
        public void Sumar(Estadistica partida, Estadistica sumada)
        {
            DadosTirados += partida.DadosTirados - sumada.DadosTirados;
            Seises += partida.Seises - sumada.Seises;
            FichasComidas += partida.FichasComidas - sumada.FichasComidas;
            FichasPerdidas += partida.FichasPerdidas - sumada.FichasPerdidas;
            FichasEnMeta += partida.FichasEnMeta - sumada.FichasEnMeta;
            PartidasJugadas += partida.PartidasJugadas - sumada.PartidasJugadas;
            PartidasGanadas += partida.PartidasGanadas - sumada.PartidasGanadas;
            PartidasPerdidas += partida.PartidasPerdidas - sumada.PartidasPerdidas;
        }

        public Estadistica Copia()
        {
            return (Estadistica)MemberwiseClone();
        }
    }
}
