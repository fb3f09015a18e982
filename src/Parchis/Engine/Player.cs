using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Parchis.Dices;

namespace Parchis.Engine
{
    public partial class Player
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
        public TipoPlayer Tipo { get; set; }
        public ColorJuego Color { get; set; }
        public int PhotonId { get; set; }
        public List<Ficha> Fichas { get; set; }
        //Casas, recorrido (de la salida a la meta, que es la ultima) y huecos de la meta
        public List<Casilla> casas = new List<Casilla>();
        public List<Casilla> trayecto = new List<Casilla>();
        public List<Casilla> metas = new List<Casilla>();
        public List<Dado> dados;
        //Sorteo: si sigue empatado y lo que ha sacado
        public bool Empate { get; set; }
        public int Movimiento { get; set; }
        //Tiradas repetidas seguidas en el turno
        public int Seises { get; set; }
        //Casillas de premio por comer (20) o por llegar a la meta (10)
        public int mueve;
        public TiradaDados UltimaTirada { get; set; }
        //Ultima ficha movida en el turno (vuelve a casa con el tercer seis)
        public Ficha ultimaFicha;
        private Hud marcador;

        public Player(int id, string nombre, TipoPlayer tipo, ColorJuego color)
        {
            this.Id = id;
            this.Nombre = nombre;
            this.Tipo = tipo;
            this.Color = color;
            this.Fichas = new List<Ficha>();
            for (int i = 1; i <= 4; i++)
            {
                this.Fichas.Add(new Ficha(i, this));
            }
            this.dados = new List<Dado> { new Dado(0, color), new Dado(1, color) };
            CargarEstadisticas();
        }

        //Marcador del jugador en pantalla, el de su color
        public Hud hud
        {
            get
            {
                if (marcador == null || marcador.color != Color)
                    marcador = new Hud(Color);
                return marcador;
            }
        }

        //Construye las casas, el trayecto y la meta con el tablero de la partida, y pasa las fichas a sus casillas
        public void ActualizarTrayecto()
        {
            Tablero tab = AppScript.partida.Tab;
            casas = tab.CasasByColor(Color);
            metas = tab.MetasByColor(Color);
            trayecto = new List<Casilla>();
            int salida = tab.Salida(Color).Id - 1;
            for (int i = 0; i < tab.Casillas.Count - 4; i++)
            {
                trayecto.Add(tab.Casillas[(salida + i) % tab.Casillas.Count]);
            }
            trayecto.AddRange(tab.Pasillo(Color));

            foreach (Ficha f in Fichas)
            {
                f.Cas = BuscarCasilla(f.Cas == null ? 0 : f.Cas.Id) ?? f.Cas ?? casas[f.Id - 1];
            }
        }

        private Casilla BuscarCasilla(int id)
        {
            return casas.Concat(trayecto).Concat(metas).FirstOrDefault(c => c.Id == id);
        }

        //Pone cada ficha en su casilla
        public void ColocarFichas()
        {
            if (Tipo == TipoPlayer.No)
                return;
            foreach (Ficha f in Fichas)
            {
                f.prefab.transform.position = f.Posicion;
            }
        }

        //Pone los dados del jugador en juego
        public void AddDados()
        {
            AddDados(AppScript.partida.NumMaxDados);
        }

        public void AddDados(int num)
        {
            if (dados == null || dados.Count < 2 || dados[0].Color != Color)
                dados = new List<Dado> { new Dado(0, Color), new Dado(1, Color) };
            for (int j = 0; j < num; j++)
            {
                if (!AppScript.RollDie.Contains(dados[j]))
                    AppScript.RollDie.Add(dados[j]);
                dados[j].prefab.transform.position = dados[j].Origen;
                dados[j].prefab.SetActive(true);
            }
        }

        //Quita los dados del jugador del tablero
        public void RemoveDados()
        {
            if (dados == null)
                return;
            foreach (Dado d in dados)
            {
                AppScript.RemoveDice(d);
            }
        }

        public bool HaGanado()
        {
            return Fichas.All(f => f.EnMeta);
        }

        public void DestruirHalos()
        {
            foreach (Ficha f in Fichas)
            {
                if (f.halo != null)
                    GameObject.Destroy(f.halo);
                f.halo = null;
            }
        }

        public void DestruirLineas()
        {
            foreach (Ficha f in Fichas)
            {
                if (f.linea != null)
                    GameObject.Destroy(f.linea);
                f.linea = null;
            }
        }

        public void DestruirPrefabs()
        {
            foreach (Ficha f in Fichas)
            {
                f.Destruir();
            }
        }

        //Casilla y posicion de cada ficha: "id,pos;id,pos;id,pos;id,pos"
        public string SerializarFichas()
        {
            return string.Join(";", Fichas.Select(f => f.Cas.Id.ToString() + "," + ((int)f.PosFicha).ToString()).ToArray());
        }

        public void DeserializarFichas(string fichas)
        {
            if (trayecto.Count == 0 && AppScript.partida != null && AppScript.partida.Tab != null && Tipo != TipoPlayer.No)
                ActualizarTrayecto();
            string[] valores = fichas.Split(';');
            for (int i = 0; i < Fichas.Count && i < valores.Length; i++)
            {
                string[] v = valores[i].Split(',');
                int id = Int32.Parse(v[0]);
                Ficha f = Fichas[i];
                f.Cas = BuscarCasilla(id) ?? AppScript.partida.Tab.CasillaById(id);
                f.PosFicha = (PosicionFicha)Int32.Parse(v[1]);
                f.CasTo = null;
            }
            if (trayecto.Count > 0)
                ColocarFichas();
        }

        //Deja al jugador como al empezar una partida
        public void ReiniciarJugador()
        {
            Empate = false;
            Movimiento = 0;
            Seises = 0;
            mueve = 0;
            UltimaTirada = null;
            ultimaFicha = null;
            foreach (Ficha f in Fichas)
            {
                f.CasTo = null;
                f.PosFicha = PosicionFicha.Primera;
            }
            StatPartida = new Estadistica();
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(String.Format("\t\t {0} ({1}, {2}) progreso {3:0.0}% tirada [{4}] mueve {5}", Nombre, Tipo, Color,
                StatPartida.Progreso, UltimaTirada == null ? "" : UltimaTirada.ToString(), mueve));
            foreach (Ficha f in Fichas)
            {
                int paso = trayecto.IndexOf(f.Cas);
                sb.AppendLine(String.Format("\t\t\t Ficha{0}{1}: {2}{3}", Color, f.Id, f.Cas, paso >= 0 ? " (paso " + paso + " de " + (trayecto.Count - 1) + ")" : ""));
            }
            return sb.ToString();
        }
    }

    //Marcador de un jugador en la pantalla de juego (Hud<Color>): nombre, datos y la marca de su turno
    public class Hud
    {
        public ColorJuego color;
        public GameObject panel;
        public UISprite Turno;
        public UILabel Nombre;
        public UILabel Datos;

        public Hud(ColorJuego color)
        {
            this.color = color;
            panel = GameObject.Find("Hud" + color.ToString());
            Turno = GameObject.Find("Hud" + color.ToString() + "Turno").GetComponent<UISprite>();
            Turno.spriteName = "Turno";
            Nombre = GameObject.Find("Hud" + color.ToString() + "Nombre").GetComponent<UILabel>();
            Datos = GameObject.Find("Hud" + color.ToString() + "Datos").GetComponent<UILabel>();
            //En la escena el marcador cuelga de la pantalla de juego
            panel.transform.SetParent(AppScript.panelGame, false);
            Turno.transform.SetParent(panel.transform, false);
            Nombre.transform.SetParent(panel.transform, false);
            Datos.transform.SetParent(panel.transform, false);
        }
    }
}
