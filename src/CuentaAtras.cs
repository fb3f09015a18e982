/*
 * Shows a turn countdown for online matches. FixedUpdate counts down from 26 seconds, and
 * ComprobarContador rewrites the label only when the whole-second value changes. Update disables
 * the countdown in normal matches or when the current player isn't human. At zero, it either rolls
 * the dice or cancels the turn.
 */
using UnityEngine;

public class CuentaAtras : MonoBehaviour {
	
	UILabel label;
	public bool habilitado;
	int segundosLabel;
	float timeLeft = 26f;

	void Start(){
		this.label = GetComponent<UILabel>();
	}

	void Update(){
		if(AppScript.tipoPartida == TipoPartida.Normal || (AppScript.partida.JugadorActual != null && AppScript.partida.JugadorActual.Tipo != TipoPlayer.Human)){
			this.Disable ();
		}
	}

	void FixedUpdate(){
		if(habilitado){
			timeLeft -= Time.deltaTime;
			// Flooring makes 25.98 show as 25, so the first value shown after Enable is 25.
			int segundosRestantes = (int)Mathf.Floor (timeLeft);
			ComprobarContador(segundosRestantes);
		}
	}

	void ComprobarContador(int segundos){
		if(segundosLabel != segundos){
			segundosLabel = segundos;
			label.text = segundosLabel.ToString("0");
			// From 5 down, each new second is also passed in red to Utilidades.SacarPuntuacion.
			if(segundosLabel <= 5){
				label.color = Color.red;
				Utilidades.SacarPuntuacion(segundosLabel.ToString(), ColorJuego.Rojo);
			}
			if(segundosLabel <= 0){
				// At zero, if the game is waiting for a roll, it rolls the dice. Otherwise the
				// turn is cancelled, and this repeats at each later second change.
				if((AppScript.gameMode == GameState.TirarDados) && !AppScript.isRolling){
					if(AppScript.touchstate == TouchState.Move){
						AppScript.touchstate = TouchState.Idle;
					    AppScript.DeleteMark(1);
					    AppScript.LanzarDados();
					    AppScript.turnManager.SendRollEv(1);
					}
					this.Disable();
				}else{
					AppScript.turnManager.SendCancelarTurnoEv(true);
				}
			}
		}
	}

	public void Enable(){
		// Outside online matches, Enable does nothing.
		if(AppScript.tipoPartida == TipoPartida.OnLine){
			label.color = Color.white;
			timeLeft = 26f;
			habilitado = true;
			NGUITools.SetActive(this.gameObject, true);
		}
	}

	public void Disable(){
		habilitado = false;
		timeLeft = 0;
		NGUITools.SetActive(this.gameObject, false);
	}
}
