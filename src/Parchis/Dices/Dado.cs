using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Parchis.Dices
{
    //Dado de un jugador sobre el tablero (Dado<Color><Id>); al tocarlo se elige (Scores)
    public class Dado
    {
        public int Id;
        public ColorJuego Color;
        private GameObject objeto;

        public Dado(int id, ColorJuego color)
        {
            this.Id = id;
            this.Color = color;
        }

        //Objeto del dado en la escena, se crea al usarlo
        public GameObject prefab
        {
            get
            {
                if (objeto == null)
                {
                    objeto = new GameObject("Dado" + Color.ToString() + Id.ToString());
                    objeto.AddComponent<BoxCollider>();
                    objeto.AddComponent<Scores>().dado = Id;
                }
                return objeto;
            }
        }

        //Sitio del dado fuera del tablero, del lado de su color
        public Vector3 Origen
        {
            get { return AppScript.partida.Tab.Esquina(Color) + new Vector3(Id * 1.2f, 0f, 0f); }
        }

        public void Destruir()
        {
            if (objeto != null)
                GameObject.Destroy(objeto);
            objeto = null;
        }
    }

    //Valor de un dado en una tirada: si ya se ha usado y si puede moverse con el
    public class Tirada
    {
        public int Valor;
        public bool Procesada;
        public bool Permitida;

        public Tirada(int valor)
        {
            this.Valor = valor;
        }
    }

    //Tirada de un jugador con uno o dos dados
    public class TiradaDados
    {
        public List<Tirada> Tiradas = new List<Tirada>();

        public TiradaDados(params int[] valores)
        {
            foreach (int v in valores)
                Tiradas.Add(new Tirada(v));
        }

        public bool Procesada
        {
            get { return Tiradas.All(t => t.Procesada); }
        }

        //Se vuelve a tirar con un 6 (con dos dados, con dobles)
        public bool Repetir
        {
            get { return Tiradas.Count == 1 ? Tiradas[0].Valor == 6 : Tiradas[0].Valor == Tiradas[1].Valor; }
        }

        public override string ToString()
        {
            return string.Join(" ", Tiradas.Select(t => t.Valor.ToString()).ToArray());
        }
    }
}
