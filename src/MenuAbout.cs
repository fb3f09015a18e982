/*
 * Shows a three-page About carousel. posAbout picks the page, and EstablecerAbout loads that
 * page's image, title and text by index, then scrolls back to the top. Arrow buttons move the
 * index with wrap-around, while the tiles hand a share key to Utilidades.Compartir.
 */
using UnityEngine;

public class MenuAbout : MonoBehaviour {

    private UIScrollView svAbout;
    private int posAbout;

    private UILabel titleAbout, txtAbout;
    private UITexture imgAbout;
    public GameObject panelBotones;

    const int numeroTotal = 3;
    

	// Use this for initialization
	void Start () {
        CargarComponentes();
	}

    public void CargarComponentes()
    {
        //SCROLLVIEW ABOUT
        svAbout = GameObject.Find("ScrollAbout").GetComponent<UIScrollView>();
        //TITLE & text elements
        titleAbout = GameObject.Find("titAbout").GetComponent<UILabel>();
        txtAbout = GameObject.Find("txtAbout").GetComponent<UILabel>();
        imgAbout = GameObject.Find("texAbout").GetComponent<UITexture>();

        // Fills only the page 0 texts; the image is first set when EstablecerAbout runs, for
        // example through CargarPantalla.
        txtAbout.text = Localization.Get("AboutText0");
        titleAbout.text = Localization.Get("AboutTitle0");

    }

	// Update is called once per frame
	void Update () {
	
	}

    public void CargarPantalla()
    {
        // posAbout is not reset here, so reopening the screen shows the last page viewed.
        EstablecerAbout();
    }

    public void MyClickFunction()
    {
        switch (UIButton.current.name)
        {
            case "btnDerecha":
                nextAbout();
                EstablecerAbout();
                break;
            case "btnIzquierda":
                previousAbout();
                EstablecerAbout();
                break;
            case "tileAboutVote":
                Utilidades.Compartir("Rate");
                break;
            case "tileAboutJuegos":
                Utilidades.Compartir("More");
                break;
            case "tileAboutTwitter":
                Utilidades.Compartir("Twitter");
                break;
            case "tileAboutFacebook":
                Utilidades.Compartir("Facebook");
                break;
        }
    }

    public void nextAbout()
    {
        // Wraps past the end: from page 2, the next page is 0.
        if (posAbout + 1 >= numeroTotal)
        {
            posAbout = 0;
        }
        else
        {
            posAbout++;
        }
        EstablecerAbout();
    }

    public void previousAbout()
    {
        // Wraps before the start: from page 0, the previous page is 2.
        if (posAbout == 0)
        {
            posAbout = numeroTotal-1;
        }
        else
        {
            posAbout--;
        }
        EstablecerAbout();
    }

    public void EstablecerAbout()
    {
        Texture newAbout = Resources.Load("Textures/About/AboutImage" + posAbout.ToString()) as Texture;

        // If no AboutImage texture exists for this index, the previous page's image stays.
        if (newAbout != null)
        {
            imgAbout.mainTexture = newAbout;
        }
        txtAbout.text = Localization.Get("AboutText" + posAbout.ToString());
        titleAbout.text = Localization.Get("AboutTitle" + posAbout.ToString());
        // Returns the scroll view to its start so a new page is not shown mid-scroll.
        svAbout.ResetPosition();
    }
}
