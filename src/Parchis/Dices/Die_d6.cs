using UnityEngine;

namespace Parchis.Dices
{
    //Dado del marcador (D6Score1, D6Score2): muestra su valor y si esta elegido o ya usado
    public class Die_d6 : MonoBehaviour
    {
        private int valor = 1;
        //Usado hasta la siguiente tirada
        private bool usado;

        public int value
        {
            get { return valor; }
            set
            {
                valor = value;
                usado = false;
                Pintar(string.Empty);
            }
        }

        public void selectButton()
        {
            Pintar("Sel");
        }

        public void unSelectButton()
        {
            Pintar(usado ? "Off" : string.Empty);
        }

        public void Usado()
        {
            usado = true;
            Pintar("Off");
        }

        private void Pintar(string sufijo)
        {
            GetComponent<UISprite>().spriteName = "Dado" + valor.ToString() + sufijo;
        }
    }
}
