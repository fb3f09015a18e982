using Lean;
using UnityEngine;

public class Scores : MonoBehaviour
{
	public int dado;
    /// <summary>
    /// -5 has every layer bit set except the one for value 4, so raycasts skip Unity's Ignore
    /// Raycast layer 2.
    /// </summary>
    public LayerMask LayerMask = -5;

	// Use this for initialization
	void Start ()
	{
		
	}
	protected virtual void OnEnable()
    {
        // Hook into the events we need
        LeanTouch.OnFingerTap           += HandleTapStateChanged;
    }

    protected virtual void OnDisable()
    {
        // Unhook the events
        LeanTouch.OnFingerTap           -= HandleTapStateChanged;
    }
    private void HandleTapStateChanged(LeanFinger finger)
    {
        var ray = finger.GetRay();
        var hit = default(RaycastHit);

        if (Physics.Raycast(ray, out hit, float.PositiveInfinity, LayerMask) == true)
        {
            // Every die receives every tap; only the one whose collider was hit reacts.
            if (hit.collider.gameObject == gameObject){
				if (AppScript.gameMode == GameState.ElegirDado ||  AppScript.gameMode == GameState.ElegirFicha) {
					if (AppScript.partida.opciones.numDados == NumDados.dos){
						//Si esta en modo de eleccion de dado
						if (AppScript.touchstate == TouchState.Dice || AppScript.touchstate == TouchState.Select) {
							//En el caso de estar en modo Elegir Ficha y poner este dado, pasamos al modo elegir dado
							if (AppScript.gameMode == GameState.ElegirFicha) {
								// The mode switches back before the used-die check, so tapping an
								// already processed die still returns to die choice.
								AppScript.gameMode = GameState.ElegirDado;
							}
							if (!AppScript.partida.JugadorActual.UltimaTirada.Tiradas [dado].Procesada) {
								AppScript.dadoElegido = dado;
							}
						}
					}
				}
			}
		}
	}
	// Update is called once per frame
	void Update ()
	{

	}
}
