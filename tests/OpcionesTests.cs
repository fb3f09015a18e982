/*
 * Checks that options persist: a toggled option survives a restart on the same data folder, the
 * language menu changes both the stored language and the visible labels, and the atlas picked by
 * AtlasSwitch depends on the screen width.
 */
using UnityEngine;
using Xunit;

//Opciones guardadas, idioma y atlas
public class OpcionesTests
{
    [Fact]
    public void UnaOpcionSeGuardaTrasReiniciar()
    {
        string datos = Mundo.Menu();
        // Each tile click toggles one option; both results are read back again after the restart.
        Mundo.Correr("click tileMainOptions MenuMain", "frames 100", "click tileOptionsFx MenuOptions", "click tileOptionsMoveFast MenuOptions");
        Assert.False(AppScript.opciones.FxSounds);
        Mundo.Nuevo(datos);
        Assert.False(AppScript.opciones.FxSounds);
        Assert.True(AppScript.opciones.moveFast);
    }

    [Fact]
    public void ElIdiomaCambiaLasEtiquetas()
    {
        Mundo.Menu();
        string antes = Mundo.Correr("click tileMainOptions MenuMain", "frames 100", "show");
        // From English, one press of the left arrow selects Spanish, as the stored value checked
        // below confirms.
        Mundo.Correr("click tileOptionsIdioma MenuOptions", "frames 60", "click btnIzquierda MenuIdioma", "click btnAceptarIdioma MenuIdioma", "frames 100");
        string despues = Mundo.Correr("show");
        Assert.Equal("Spanish", PlayerPrefs.GetString("Idioma"));
        Assert.Contains("lblTitle: Options", antes);
        Assert.DoesNotContain("lblTitle: Options", despues);
        //La ayuda se abre en el idioma elegido
        Assert.Contains("titAyuda: " + Localization.Get("HelpTitle0"), Mundo.Correr("click btnHelp BarraMenu ButtonClickHandler", "frames 100", "show"));
        Mundo.Correr("click btnAtras BarraMenu ButtonClickHandler", "frames 100");
        //Un idioma que el csv no tiene se guarda, pero no se aplica
        Mundo.Correr("click tileOptionsIdioma MenuOptions", "frames 60", "click btnDerecha MenuIdioma", "click btnDerecha MenuIdioma");
        Assert.Equal("German", PlayerPrefs.GetString("Idioma"));
        Assert.Equal("English", I2.Loc.LocalizationManager.CurrentLanguage);
    }

    [Fact]
    public void AtlasHDDesde920()
    {
        Mundo.Nuevo();
        // 919 and 920 sit on either side of the threshold, so each AtlasSwitch added afterwards
        // picks the SD or HD tile atlas from the width in effect when it is created.
        Screen.width = 919;
        AtlasSwitch sd = new GameObject("sd").AddComponent<AtlasSwitch>();
        Assert.Equal("TilesSD", sd.ReferenceAtlasTiles.replacement.name);
        Screen.width = 920;
        AtlasSwitch hd = new GameObject("hd").AddComponent<AtlasSwitch>();
        Assert.Equal("TilesHD", hd.ReferenceAtlasTiles.replacement.name);
    }
}
