using UnityEngine;

namespace Parchis.Engine
{
    public class Ficha
    {
        public int Id;
        public Player Jugador;
        //Casilla en la que esta y a la que va mientras se mueve
        public Casilla Cas;
        public Casilla CasTo;
        public PosicionFicha PosFicha = PosicionFicha.Primera;
        //Halo (puede moverse) y linea (hasta donde llega)
        public GameObject halo;
        public GameObject linea;
        private GameObject objeto;

        public Ficha(int id, Player jugador)
        {
            this.Id = id;
            this.Jugador = jugador;
            //Fuera del tablero hasta que se coloque
            this.Cas = new Casilla(0, TipoCasilla.Casa, Vector3.zero, Vector3.zero);
        }

        //Objeto de la ficha en la escena, se crea al usarlo (Ficha<Color><Id>, con collider para tocarla)
        public GameObject prefab
        {
            get
            {
                if (objeto == null)
                {
                    objeto = new GameObject("Ficha" + Jugador.Color.ToString() + Id.ToString());
                    objeto.AddComponent<BoxCollider>();
                }
                return objeto;
            }
        }

        public bool EnCasa
        {
            get { return Cas.Tipo == TipoCasilla.Casa; }
        }

        public bool EnMeta
        {
            get { return Cas.Tipo == TipoCasilla.Meta; }
        }

        //Posicion segun su casilla y su lugar en ella
        public Vector3 Posicion
        {
            get { return PosFicha == PosicionFicha.Primera ? Cas.Position : Cas.Position2; }
        }

        public void Destruir()
        {
            if (objeto != null)
                GameObject.Destroy(objeto);
            objeto = null;
        }
    }
}
