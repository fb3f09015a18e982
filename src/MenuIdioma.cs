/*
 * Lets the player step through a fixed list of languages with two arrow buttons. It stores the
 * choice in PlayerPrefs, switches I2 Localization when it has the language, and shows a flag
 * sprite chosen by list index.
 */
using UnityEngine;
using System.Collections.Generic;
using I2.Loc;

public class MenuIdioma : MonoBehaviour {

    private UIButton imagen;
    /// <summary>
    /// List order matters: the index of each name picks the sprite Idioma0 to Idioma4.
    /// </summary>
    public static List<string> idiomas = new List<string> { "English", "German", "French", "Italian", "Spanish" };
    public bool inicio = true;

    void Start () {

        CargarComponentes();
    }

    public void CargarComponentes()
    {
        // Looks the flag button up only once, so this can be called before Start without repeating
        // the search.
        if (imagen == null)
        {
            imagen = GameObject.Find("imgBandera").GetComponent<UIButton>();
         }
    }


	// Update is called once per frame
	void Update () {
	
	}

    public void MyClickFunction()
    {
        switch (UIButton.current.name)
        {
            case "btnDerecha":
                ClickLanguage(imagen,1);
                break;
            case "btnIzquierda":
                ClickLanguage(imagen,-1);
                break;
            default:
                // Any other button leaves the screen: to the splash screen while inicio is set,
                // otherwise back to the previous screen.
                if (inicio)
                    AppScript.SetUIMode(UIMode.Splash, false);
                else
                    Utilidades.VolverAtras();
                break;
        }
              
    }

    public void CargarPantalla()
    {
        int num = idiomas.IndexOf(LocalizationManager.CurrentLanguage);
        if (num < 0) num = 0;
        imagen.normalSprite = "Idioma" + num.ToString();      
    }

    public static void ClickLanguage(UIButton imagen, int dir)
    {
        // A language not in the list gives -1, so +1 lands on English and -1 wraps to the last
        // entry. Example: Spanish is index 4, and +1 gives 5, which wraps to 0.
        int num = idiomas.IndexOf(LocalizationManager.CurrentLanguage);
        try
        {
            num = num + dir;
            if (num >= idiomas.Count) num = 0;
            else if (num < 0) num = idiomas.Count - 1;

            // The preference is saved and the flag updated even when I2 Localization lacks the
            // language; in that case the current language stays.
            PlayerPrefs.SetString("Idioma", idiomas[num]);
            PlayerPrefs.Save();

            if (LocalizationManager.HasLanguage(idiomas[num], true, true))
                LocalizationManager.CurrentLanguage = idiomas[num];

            imagen.normalSprite = "Idioma" + num.ToString();
         
        }
        catch (System.Exception e)
        {
            AppScript.Excepcion = e.Message;
        }
    }
}
