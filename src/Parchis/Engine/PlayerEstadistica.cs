using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Newtonsoft.Json;

namespace Parchis.Engine
{
    //Estadisticas del jugador: las de la partida actual y las totales guardadas en PlayerPrefs
    public partial class Player
    {
        public Estadistica StatPartida = new Estadistica();
        public Estadistica StatTotal;
        //Clave de PlayerPrefs de las estadisticas totales: una por asiento y otra para el jugador online
        private string claveStat;
        //Totales por clave: los jugadores de la misma clave (partida normal y online) comparten el objeto
        private static Dictionary<string, Estadistica> totales = new Dictionary<string, Estadistica>();
        //Lo que ya se ha sumado al total de la estadistica de partida statSumadaDe
        private Estadistica statSumadaDe;
        private Estadistica statSumada;

        //Carga las estadisticas totales, compartidas por los jugadores de la misma clave
        public void CargarEstadisticas()
        {
            claveStat = Tipo == TipoPlayer.Online ? "StatTotalOnline" : "StatTotal" + Id;
            if (!totales.TryGetValue(claveStat, out StatTotal))
                totales[claveStat] = StatTotal = new Estadistica();
            //Lo guardado es lo ultimo: todo cambio de los totales se guarda al hacerlo
            try
            {
                JsonConvert.PopulateObject(PlayerPrefs.GetString(claveStat, JsonConvert.SerializeObject(new Estadistica())), StatTotal);
            }
            catch (Exception ex)
            {
                AppScript.Excepcion = ex.Message;
            }
        }

        //Porcentaje del recorrido hecho por las cuatro fichas: en casa nada, en la meta el trayecto entero
        public void ActualizarProgreso()
        {
            if (trayecto.Count == 0)
                return;

            float hecho = Fichas.Sum(f => f.EnMeta ? trayecto.Count : trayecto.IndexOf(f.Cas) + 1);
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

        //Suma al total lo que falte de la partida (sin contar nada dos veces) y lo guarda
        public void ActualizarEstadistica()
        {
            //Los asientos de la partida online no suman: su jugador local lo suma al jugador online
            if (AppScript.partidaOnline != null && AppScript.partidaOnline.Players.Contains(this))
                return;

            Estadistica partida = StatPartida;
            //El jugador online suma lo de su asiento (el humano) en la partida online
            if (this == AppScript.OnlinePlayer && AppScript.partidaOnline != null && AppScript.partidaOnline.FirstHumanPlayer() != null)
                partida = AppScript.partidaOnline.FirstHumanPlayer().StatPartida;
            if (statSumadaDe != partida)
            {
                statSumadaDe = partida;
                statSumada = new Estadistica();
            }
            StatTotal.Sumar(partida, statSumada);
            statSumada = partida.Copia();
            GuardarEstadisticas();
        }

        //Pone a cero las estadisticas totales
        public void ReiniciarEstadisticas()
        {
            JsonConvert.PopulateObject(JsonConvert.SerializeObject(new Estadistica()), StatTotal);
            GuardarEstadisticas();
        }

        private void GuardarEstadisticas()
        {
            PlayerPrefs.SetString(claveStat, JsonConvert.SerializeObject(StatTotal));
            PlayerPrefs.Save();
        }
    }
}
