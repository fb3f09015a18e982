using UnityEngine;
using Xunit;

public class ArranqueTests
{
    [Fact]
    public void PrimerArranqueIdiomaSplashGraciasYMenu()
    {
        string datos = Mundo.Nuevo();
        Assert.Contains("uiMode: Language", Mundo.Correr("frames 5", "show"));
        //El fondo del splash se ve sin la barra del título
        Assert.Contains("BackgroundTex active: True", Mundo.Correr("show BackgroundTex"));
        //En calidad baja el fondo de textura se ve tras el splash
        AppScript.opciones.HighQuality = false;
        Mundo.Correr("click btnAceptarIdioma MenuIdioma", "frames 40");
        Assert.Equal(UIMode.Splash, AppScript.uiMode);
        Assert.Contains("BackgroundTex active: True", Mundo.Correr("show BackgroundTex"));
        string pantalla = Mundo.Correr("click btnStart MenuSplash", "frames 60", "show");
        Assert.Contains("uiMode: Msg", pantalla);
        Assert.Contains("Thank", pantalla);
        Assert.Contains("uiMode: Main", Mundo.Correr("click btnMsgAceptarSolo MenuMsg", "frames 60", "show"));
        Assert.Equal("Fondo1", GameObject.Find("BackgroundTex").GetComponent<UITexture>().mainTexture.name);

        //Segundo arranque: splash y luego el menú principal
        Mundo.Nuevo(datos);
        Assert.Equal(UIMode.Splash, AppScript.uiMode);
        Assert.Contains("uiMode: Main", Mundo.Correr("click btnStart MenuSplash", "frames 60", "show"));
    }
}
