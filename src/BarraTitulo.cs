/*
 * Keeps the top title bar and the screen background in step with AppScript.uiMode.
 * ActualizarEstado sets the localized title and chooses between the bar, a sprite background and a
 * texture background. CargarComponentes must run first: it finds those objects by name and loads
 * the default texture once into fondo, which low quality reuses on every screen change.
 */
using UnityEngine;

public class BarraTitulo : MonoBehaviour
{
    GameObject barra;
    UISprite background;
    UITexture backgroundTex;
    public UILabel lblTitulo;
    TipoMenu tipoAnterior;
    Texture fondo;



    // Use this for initialization
    void Start()
    {
        CargarComponentes();
    }

    public void CargarComponentes()
    {
        // Lookups and the resource load run once; later calls return immediately because barra is
        // already set.
        if (barra == null)
        {
            barra = GameObject.Find("BarraTitulo");
            background = GameObject.Find("Background").GetComponent<UISprite>();
            backgroundTex = GameObject.Find("BackgroundTex").GetComponent<UITexture>();
            lblTitulo = GameObject.Find("lblTitle").GetComponent<UILabel>();
            fondo = Resources.Load("Fondos/Fondo1") as Texture;
            tipoAnterior = TipoMenu.Menu;
        }
    }

    public void ActualizarEstado()
    {

       

        // The key is "tit" plus the mode's enum name, so UIMode.Options reads the key titOptions.
        lblTitulo.text = Localization.Get("tit" + AppScript.uiMode.ToString());

        switch (AppScript.uiMode)
        {
            case UIMode.Splash:
                NGUITools.SetActive(background.gameObject, false);
                NGUITools.SetActive(backgroundTex.gameObject, true);
                NGUITools.SetActive(barra, false);
                // Splash always shows the splash texture, whatever the quality setting.
                // The splash art does not replace fondo, the default background loaded once.
                backgroundTex.mainTexture = Resources.Load("Fondos/Splash") as Texture;
                break;
            case UIMode.Game:
                // In game, the bar and both background layers are hidden.
                NGUITools.SetActive(barra, false);
                NGUITools.SetActive(background.gameObject, false);
                NGUITools.SetActive(backgroundTex.gameObject, false);
                break;
            case UIMode.Language:
                
                NGUITools.SetActive(barra, false);
                // With no Idioma key in PlayerPrefs, the language screen uses the splash art. Once
                // the key exists, it shows the regular background while the bar stays hidden.
                if (!PlayerPrefs.HasKey("Idioma"))
                {
                    NGUITools.SetActive(backgroundTex.gameObject, true);
                    NGUITools.SetActive(background.gameObject, false);
                    backgroundTex.mainTexture = Resources.Load("Fondos/Splash") as Texture;
                }
                else
                {
                    // High quality hides the texture, leaving the sprite background; low quality
                    // shows both, the texture back on the default background after the splash.
                    if (AppScript.opciones.HighQuality)
                    {
                        NGUITools.SetActive(backgroundTex.gameObject, false);
                    }
                    else
                    {
                        NGUITools.SetActive(backgroundTex.gameObject, true);
                        backgroundTex.mainTexture = fondo;
                    }
                        
                    NGUITools.SetActive(background.gameObject, true);
                }
                break;
            // Stats keeps the bar but drops the sprite background, so in high quality neither
            // background layer is visible.
            case UIMode.Stats:
                NGUITools.SetActive(barra, true);
                NGUITools.SetActive(background.gameObject, false);
                if (AppScript.opciones.HighQuality)
                {
                    NGUITools.SetActive(backgroundTex.gameObject, false);
                }
                else
                {
                    NGUITools.SetActive(backgroundTex.gameObject, true);
                    backgroundTex.mainTexture = fondo;
                }
                break;
            default:
                // Every other mode gets the bar and the sprite background, plus the texture in low
                // quality.
                NGUITools.SetActive(barra, true);
                NGUITools.SetActive(background.gameObject, true);
                if (AppScript.opciones.HighQuality)
                {
                    NGUITools.SetActive(backgroundTex.gameObject, false);
                }
                else
                {
                    NGUITools.SetActive(backgroundTex.gameObject, true);
                    backgroundTex.mainTexture = fondo;
                }
                break;
        }
        tipoAnterior = AppScript.tipoMenu;
    }

}
