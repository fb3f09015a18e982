namespace Parchis.Engine
{
    //Mensaje de la consola del juego, con el color del jugador que lo produce
    public class Mensaje
    {
        public string Texto { get; set; }
        public ColorJuego Color { get; set; }

        public Mensaje(string texto, ColorJuego color)
        {
            this.Texto = texto;
            this.Color = color;
        }
    }
}
