using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Parchis.Engine
{
    //Tipos de casilla: normal (blanca), seguro, salida de un color, pasillo de un color, meta, casa
    public enum TipoCasilla { Normal, Seguro, Salida, Pasillo, Meta, Casa }

    public class Casilla
    {
        public int Id;
        public TipoCasilla Tipo;
        //Posiciones de la primera y la segunda ficha
        public Vector3 Position;
        public Vector3 Position2;

        public Casilla(int id, TipoCasilla tipo, Vector3 pos, Vector3 pos2)
        {
            this.Id = id;
            this.Tipo = tipo;
            this.Position = pos;
            this.Position2 = pos2;
        }

        //En el seguro, la salida, el pasillo y la meta no se come
        public bool Segura
        {
            get { return Tipo != TipoCasilla.Normal; }
        }

        //Fichas de la partida actual en esta casilla
        public List<Ficha> Fichas()
        {
            return AppScript.partida.AllFichas().Where(f => f.Cas != null && f.Cas.Id == Id).ToList();
        }

        public bool Ocupada()
        {
            return Fichas().Count > 0;
        }

        //Ficha en la primera posicion de la casilla (o la que haya)
        public Ficha getFichaPos1()
        {
            List<Ficha> fichas = Fichas();
            return fichas.FirstOrDefault(f => f.PosFicha == PosicionFicha.Primera) ?? fichas.FirstOrDefault();
        }

        public override string ToString()
        {
            return Id.ToString() + " " + Tipo.ToString();
        }
    }
}
