using System;
using UnityEngine;
using Newtonsoft.Json;

namespace Parchis.Engine
{
    //Estadisticas del jugador: las de la partida actual y las totales guardadas en PlayerPrefs
    public partial class Player
    {
        public Estadistica StatPartida = new Estadistica();
        public Estadistica StatTotal = new Estadistica();
        //Clave de PlayerPrefs de las estadisticas totales: una por asiento y otra para el jugador online
        private string claveStat;

        //Empieza las estadisticas de la partida y carga las totales
        public void CargarEstadisticas()
        {
            claveStat = Tipo == TipoPlayer.Online ? "StatTotalOnline" : "StatTotal" + Id;
            StatPartida = new Estadistica();
            StatTotal = null;
            try
            {
                if (PlayerPrefs.HasKey(claveStat))
                    StatTotal = JsonConvert.DeserializeObject<Estadistica>(PlayerPrefs.GetString(claveStat));
            }
            catch (Exception ex)
            {
                AppScript.Excepcion = ex.Message;
            }
            if (StatTotal == null)
                StatTotal = new Estadistica();
        }

        //Porcentaje del recorrido hecho por las cuatro fichas: en casa nada, en la meta el trayecto entero
        public void ActualizarProgreso()
        {
            if (trayecto == null || trayecto.Count == 0 || Fichas.Count == 0)
                return;

            float hecho = 0;
            foreach (Ficha f in Fichas)
            {
                if (metas != null && metas.Contains(f.Cas))
                    hecho += trayecto.Count;
                else
                    hecho += trayecto.IndexOf(f.Cas) + 1;
            }
            StatPartida.Progreso = hecho * 100f / (trayecto.Count * Fichas.Count);

            //Apuntamos en que puesto ha llegado; el primero gana la partida
            if (StatPartida.Puesto == 0 && HaGanado())
                StatPartida.Puesto = AppScript.partida.JugadoresHanAcabado();
        }

        //Al acabar la partida: jugada, y ganada si ha sido el primero en llegar
        public void ActualizarEstadisticaPartida()
        {
            bool ganada = StatPartida.Puesto == 1;
            StatPartida.PartidasJugadas = 1;
            StatPartida.PartidasGanadas = ganada ? 1 : 0;
            StatPartida.PartidasPerdidas = ganada ? 0 : 1;
        }

        //Suma al total lo que falte de la partida y lo guarda
        public void ActualizarEstadistica()
        {
            StatPartida.SumarA(StatTotal);
            GuardarEstadisticas();
        }

        //Pone a cero las estadisticas totales
        public void ReiniciarEstadisticas()
        {
            StatTotal = new Estadistica();
            GuardarEstadisticas();
        }

        private void GuardarEstadisticas()
        {
            PlayerPrefs.SetString(claveStat, JsonConvert.SerializeObject(StatTotal));
            PlayerPrefs.Save();
        }
    }
}
