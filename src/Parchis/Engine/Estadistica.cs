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

        //Parte de esta estadistica ya sumada al total, para no contarla dos veces
        private Estadistica sumada;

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

        //Suma al total lo que aun no se le ha sumado de esta estadistica
        public void SumarA(Estadistica total)
        {
            Estadistica s = sumada ?? new Estadistica();
            total.DadosTirados += DadosTirados - s.DadosTirados;
            total.Seises += Seises - s.Seises;
            total.FichasComidas += FichasComidas - s.FichasComidas;
            total.FichasPerdidas += FichasPerdidas - s.FichasPerdidas;
            total.FichasEnMeta += FichasEnMeta - s.FichasEnMeta;
            total.PartidasJugadas += PartidasJugadas - s.PartidasJugadas;
            total.PartidasGanadas += PartidasGanadas - s.PartidasGanadas;
            total.PartidasPerdidas += PartidasPerdidas - s.PartidasPerdidas;
            sumada = (Estadistica)MemberwiseClone();
            sumada.sumada = null;
        }
    }
}
