using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Parchis.Engine
{
    //Tablero de 4 (68 casillas) o de 6 jugadores (102 casillas), en el plano xz con el centro en el origen.
    //Cada color tiene 17 casillas: su salida es la 5 + 17 * color, y son seguros la salida y las casillas
    //7 y 12 despues de ella (5, 12, 17, 22...). El color entra en su pasillo (7 casillas y la meta)
    //desde la casilla 17 * color (la 68 o la 102 para el verde), 5 antes de su salida.
    //Ids: 1..N el recorrido, 200 + 10 * color + 1..8 el pasillo y la meta, 300 + ... las casas,
    //400 + ... los huecos de la meta.
    public class Tablero
    {
        public List<Casilla> Casillas = new List<Casilla>();
        private float radio;
        private int n;
        private Dictionary<ColorJuego, List<Casilla>> pasillos = new Dictionary<ColorJuego, List<Casilla>>();
        private Dictionary<ColorJuego, List<Casilla>> casas = new Dictionary<ColorJuego, List<Casilla>>();
        private Dictionary<ColorJuego, List<Casilla>> metas = new Dictionary<ColorJuego, List<Casilla>>();

        public Tablero(TipoTablero tipo)
        {
            int jugadores = (tipo == TipoTablero.sencillo) ? 4 : 6;
            n = 17 * jugadores;
            radio = n * 0.16f;

            for (int i = 1; i <= n; i++)
            {
                TipoCasilla t = TipoCasilla.Normal;
                int r = i % 17;
                if (r == 5)
                    t = TipoCasilla.Salida;
                else if (r == 12 || r == 0)
                    t = TipoCasilla.Seguro;
                Vector3 d = Direccion(i);
                Casillas.Add(new Casilla(i, t, d * (radio - 0.25f), d * (radio + 0.25f)));
            }

            for (int c = 0; c < jugadores; c++)
            {
                ColorJuego color = (ColorJuego)c;
                //Pasillo hacia el centro desde la casilla de entrada
                Vector3 d = Direccion(c == 0 ? n : 17 * c);
                Vector3 lado = new Vector3(-d.z, 0f, d.x) * 0.25f;
                float paso = (radio - 2f) / 8f;
                List<Casilla> pasillo = new List<Casilla>();
                for (int i = 1; i <= 8; i++)
                {
                    Vector3 p = d * (radio - paso * i);
                    pasillo.Add(new Casilla(200 + 10 * c + i, i == 8 ? TipoCasilla.Meta : TipoCasilla.Pasillo, p - lado, p + lado));
                }
                pasillos[color] = pasillo;

                //Casas fuera del anillo junto a la salida, y huecos de la meta junto a ella
                Vector3 s = Direccion(5 + 17 * c);
                Vector3 ls = new Vector3(-s.z, 0f, s.x);
                List<Casilla> lcasas = new List<Casilla>();
                List<Casilla> lmetas = new List<Casilla>();
                for (int i = 0; i < 4; i++)
                {
                    float a = (i % 2 == 0) ? -0.5f : 0.5f;
                    float b = (i < 2) ? -0.5f : 0.5f;
                    Vector3 pc = s * (radio + 2.5f + b) + ls * a;
                    Vector3 pm = d * (1.2f + b * 0.6f) + lado * a * 2.4f;
                    lcasas.Add(new Casilla(301 + 10 * c + i, TipoCasilla.Casa, pc, pc));
                    lmetas.Add(new Casilla(401 + 10 * c + i, TipoCasilla.Meta, pm, pm));
                }
                casas[color] = lcasas;
                metas[color] = lmetas;
            }
        }

        //Direccion desde el centro de la casilla i del recorrido
        private Vector3 Direccion(int i)
        {
            float a = 2f * Mathf.PI * (i - 1) / n;
            return new Vector3(Mathf.Cos(a), 0f, Mathf.Sin(a));
        }

        public Casilla Salida(ColorJuego color)
        {
            return Casillas[4 + 17 * (int)color];
        }

        //Las 7 casillas del pasillo y la meta
        public List<Casilla> Pasillo(ColorJuego color)
        {
            return pasillos[color];
        }

        public List<Casilla> CasasByColor(ColorJuego color)
        {
            return casas[color];
        }

        public List<Casilla> MetasByColor(ColorJuego color)
        {
            return metas[color];
        }

        //Casilla con ese Id; la de un Id que no es de este tablero queda fuera de el, como una casa
        public Casilla CasillaById(int id)
        {
            return Casillas.Concat(pasillos.Values.SelectMany(l => l)).Concat(casas.Values.SelectMany(l => l)).Concat(metas.Values.SelectMany(l => l)).FirstOrDefault(c => c.Id == id)
                ?? new Casilla(id, TipoCasilla.Casa, Vector3.zero, Vector3.zero);
        }

        //Punto fuera del tablero del lado de un color (dados y camara)
        public Vector3 Esquina(ColorJuego color)
        {
            return Direccion(5 + 17 * (int)color) * (radio + 5f);
        }
    }
}
