// Stand-in for the ad service (interstitial adverts): no advert is ever shown here; it only counts
// the adverts that would have been shown, none once the ads pack is owned (AppScript.adsPack).

/// <summary>
/// Anuncio a pantalla completa entre partidas.
/// </summary>
public class Intersitial
{
    private static Intersitial singleton;

    //Anuncios que se habrían mostrado
    public int anunciosMostrados;

    public static Intersitial Singleton
    {
        get
        {
            if (singleton == null)
                singleton = new Intersitial();
            return singleton;
        }
    }

    public void ShowAd()
    {
        if (!AppScript.adsPack)
            anunciosMostrados++;
    }
}
