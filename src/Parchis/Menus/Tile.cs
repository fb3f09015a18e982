using UnityEngine;
using System.Collections.Generic;
using System.Linq;

namespace Parchis.Menus {
	/// <summary>
	/// One animated menu item, plus static lists that track every tile of the current screen change
	/// until all of them have stopped.
	/// </summary>
	public class Tile
	{
		public int id;
		public Transform objeto;
		public Vector3 oldPos = Vector3.zero;
		public Vector3 posIni = Vector3.zero;
		public bool entrante;
		public float delay;
		public bool stopped;

		public TileFadeType tipo;
		
		public TweenPosition tweenP;
		public TweenRotation tweenR;

		public static List<Tile> listaTilesOn = new List<Tile>();
		public static List<Tile> listaTilesOff = new List<Tile>();
		public static int total = 0;

		//Constructor vacio
		public Tile ()
		{
		}
		
		//Constructor por defecto con todos los parametros
		public Tile (int id, Transform obj, Vector3 ini, bool entra, float delay, TileFadeType tipo)
		{
			// oldPos keeps the starting local position so RecuperarPosicionInicial can put
			// outgoing items back after they slide away.
			this.oldPos = ini;
			this.id = id;
			this.objeto = obj;
			this.posIni = ini;
			this.entrante = entra;
			this.tipo = tipo;
			this.delay = delay;
		}

		
		/// <summary>
		/// Evento que se ejecuta una vez ha finalizado la animación del tile.
		/// </summary>
		public void OnFinished(){
			stopped = true;
			EliminarTweens ();
			// Every finishing tile tries the restore, but it only acts once no tile in either list
			// is still moving, so the last tile to stop triggers it.
			Tile.total--;
			Tile.RecuperarPosicionInicial();
		}

		/// <summary>
		/// Ejecuta el efecto dependiendo del tipo.
		/// </summary>
		private void SeleccionarTipo(){
		
			
			if(this.objeto.gameObject.GetComponent<TweenPosition>() != null){
				this.tweenP = this.objeto.gameObject.GetComponent<TweenPosition>();
			} else {
				this.tweenP = TweenPosition.Begin(this.objeto.gameObject,1f, posIni, false);
			}
			
			switch (this.tipo){
			case TileFadeType.MoveLeft:
			case TileFadeType.MoveRight:
				if(this.entrante){
					// With posIni (200,50,0) and MoveLeft, from is (-800,50,0).
					this.tweenP.from = posIni - new Vector3((tipo == TileFadeType.MoveLeft ? 1000 : -1000), 0f, 0f);
					this.tweenP.to = posIni; 
				}else{
					this.tweenP.from = posIni; 
					this.tweenP.to = posIni - new Vector3(tipo == TileFadeType.MoveLeft ? 1000 : -1000, 0f,0f); 
				}
				break;
			case TileFadeType.Up:
				if(this.entrante){
					this.tweenP.from = posIni - new Vector3(0f,0f,1000f);
					this.tweenP.to = posIni; 
				}else{
					this.tweenP.from = posIni; 
					this.tweenP.to = posIni - new Vector3(0f, 0f, 1000f); 
				}
				break;
			case TileFadeType.RotateLeft:
			case TileFadeType.RotateRight:
				if(this.entrante){
					// The z offset is taken from posIni.z. With posIni (200,50,0) and RotateLeft,
					// the point is (1000,50,-1000).
					this.tweenP.from = new Vector3(tipo == TileFadeType.RotateLeft ? 1000 : -1000, posIni.y, posIni.z - 1000);
					this.tweenP.to = posIni; 
				}else{
					this.tweenP.from = posIni; 
					this.tweenP.to = new Vector3(tipo == TileFadeType.RotateLeft ? 1000 : -1000, posIni.y, posIni.z - 1000);
				}
				
				
				if(this.objeto.gameObject.GetComponent<TweenRotation>() != null){
					this.tweenR = this.objeto.gameObject.GetComponent<TweenRotation>();
				} else {
					this.tweenR = TweenRotation.Begin(this.objeto.gameObject,1f, Quaternion.Euler(Vector3.zero));
				}
				if(this.entrante){
					this.tweenR.from = -new Vector3(0f, tipo == TileFadeType.RotateLeft ? 90f : -90f, 0f); 
					this.tweenR.to = Vector3.zero;
				}else{
					this.tweenR.from = Vector3.zero; 
					this.tweenR.to = -new Vector3(0f, tipo == TileFadeType.RotateLeft ? 90f : -90f, 0f); 
				}
				
				this.tweenR.quaternionLerp = true;
				// Rotation uses the plain stagger delay, without the extra 0.1 s that incoming
				// position tweens get.
				this.tweenR.delay = this.delay;
				// The curve dips to -0.1 at 5% and reaches 1.1 at 95%, so the item overshoots both
				// ends before settling at 1.
				this.tweenR.animationCurve = new AnimationCurve( new Keyframe[]{new Keyframe(0.0f, 0.0f, 0.0f, 0.0f), new Keyframe(0.05f, -0.1f, 0.1f, 0.1f), new Keyframe(0.95f, 1.1f, 0.9f, 0.9f), new Keyframe(1.0f, 1.0f, 1.0f, 1.0f)});
				this.tweenR.method = UITweener.Method.EaseInOut;
				this.tweenR.style = UITweener.Style.Once;
				
				this.tweenR.ResetToBeginning();
				break;
			}
			this.tweenP.delay = this.delay;
			if(entrante){
				this.tweenP.delay = this.tweenP.delay + 0.1f;
			}
			this.tweenP.animationCurve = new AnimationCurve( new Keyframe[]{new Keyframe(0.0f, 0.0f, 0.0f, 0.0f), new Keyframe(0.05f, -0.1f, 0.1f, 0.1f), new Keyframe(0.95f, 1.1f, 0.9f, 0.9f), new Keyframe(1.0f, 1.0f, 1.0f, 1.0f)});
			this.tweenP.method = UITweener.Method.EaseInOut;
			this.tweenP.style = UITweener.Style.Once;
			
			// OnFinished destroys the tween components, so the next screen change builds fresh
			// ones.
			this.tweenP.AddOnFinished (new EventDelegate.Callback (OnFinished));
			// This applies the new from values before PlayForward starts the tween.
			this.tweenP.ResetToBeginning();
		}
		
		private void EliminarTweens(){
			if (this.objeto.gameObject.GetComponent<TweenPosition>() != null) {	
				NGUITools.DestroyImmediate(this.objeto.gameObject.GetComponent<TweenPosition>());
			}
			if(this.objeto.gameObject.GetComponent<TweenRotation>() != null){
				NGUITools.DestroyImmediate(this.objeto.gameObject.GetComponent<TweenRotation>());
			}
		}


		/// <summary>
		/// Se encarga de mover los tiles que hay en la interfaz de usuario.
		/// </summary>
		/// <param name="inMenu">Menú entrante</param>
		/// <param name="outMenu">Menú saliente</param>
		/// <param name="uiMode">Interfaz actual</param>
		/// <param name="newMode">Interfaz a cambiar</param>
		public static void MoveTiles(Transform inMenu, Transform outMenu, UIMode uiMode, UIMode newMode){
			// i is shared by both loops, so incoming delays continue after the outgoing ones. With
			// 4 outgoing items, the first incoming one gets 0.25 s, which becomes 0.35 s for
			// position.
			int i = 1;
			if (AppScript.opciones.Effects) {
				
				
				// Leaving these screens adds no outgoing tiles, so tileOffStopped is true at once.
				if (uiMode != UIMode.Game && uiMode != UIMode.Main && uiMode != UIMode.Splash && uiMode != UIMode.Language) {
					Sonido.sonarFX(tipoSonido.SlideOut);
					TileFadeType randomTipo = (TileFadeType)Utilidades.RandomInt(0, 4);
					foreach (Transform child in outMenu) {
						
						if (child.gameObject.activeInHierarchy) {
							
							Tile t = new Tile (i, child, child.localPosition, false, i * 0.05f, randomTipo);
							t.SeleccionarTipo ();
							i++;
							Tile.total++;
							t.tweenP.PlayForward ();
							
							
							if (t.tipo == TileFadeType.RotateLeft || t.tipo == TileFadeType.RotateRight)
								t.tweenR.PlayForward ();
							
							
							Tile.listaTilesOff.Add (t);
						}
					}
				}
				if (newMode != UIMode.Game && newMode != UIMode.Splash && newMode != UIMode.Language) {
					
					//Mostramos el menu que debe aparecer
					NGUITools.SetActive (inMenu.gameObject, true);
					
					TileFadeType randomTipo = (TileFadeType)Utilidades.RandomInt (0, 4);
					
					if (newMode == UIMode.Main) {
						randomTipo = (TileFadeType)Utilidades.RandomInt (0, 2);
					}
					
					foreach (Transform child in inMenu) {
						
						if (child.gameObject.activeInHierarchy) {
							
							
							Tile t = new Tile (i, child, child.localPosition, true, i * 0.05f, randomTipo);
							t.SeleccionarTipo ();
							i++;
							Tile.total++;
							
							t.tweenP.PlayForward ();
							
							if (t.tipo == TileFadeType.RotateLeft || t.tipo == TileFadeType.RotateRight)
								t.tweenR.PlayForward ();
							
							
							Tile.listaTilesOn.Add (t);
						}
					}
				}
			} else {
				//Ocultamos el menu que se debe esconder, si no tiene el efecto On
				if(outMenu != null){
					// With effects off, no tiles are created and the screens are swapped at once.
					NGUITools.SetActive(outMenu.gameObject, false);
					
				}
				//Mostramos el menu que debe aparecer
				if(inMenu != null){
					NGUITools.SetActive (inMenu.gameObject, true);
				}
				
			}
			
			
			if (uiMode == UIMode.Pause) {
				// Over 2 s, music volume and pitch return to 1 when leaving Pause and drop to 0
				// when entering it.
				iTween.AudioTo(AppScript.audioSourceMusica.gameObject, 1f, 1f, 2f);
			}
			if (newMode == UIMode.Pause) {
				iTween.AudioTo(AppScript.audioSourceMusica.gameObject, 0f, 0f, 2f);	
			}
		}


		/// <summary>
		/// Se encarga de comprobar las animaciones de los tiles
		/// </summary>
		public static void FinishTileMovement(){

			// Touch goes to Idle once either group has stopped. It is only allowed again when both
			// groups have stopped.
			if (Tile.tileOffStopped ()) {
				Utilidades.SetIdle (TouchInputState.Idle);
			}else if(Tile.tileOnStopped()){
				Utilidades.SetIdle (TouchInputState.Idle);
			}

			if (Tile.tileOffStopped () && Tile.tileOnStopped ()) {
				AppScript.nextUIMenu = null;
				Utilidades.SetIdle (TouchInputState.Allow);

				if(AppScript.uiMode == UIMode.Game){
					NGUITools.SetActive(AppScript.panelGame.gameObject, true); 
				}
				
			} 
		
		}

		/// <summary>
		/// Devuelve true en caso de que todos los tiles que salgan de la interfaz se hayan parado, en caso contrario false.
		/// </summary>
		/// <returns><c>true</c>, si todos los tiles han parado, <c>false</c> en caso contrario.</returns>
		public static bool tileOffStopped(){		
			// An empty list counts as stopped.
			return listaTilesOff.Where(t => !t.stopped).ToList().Count == 0;
		}

		/// <summary>
		/// Devuelve true en caso de que todos los tiles que entran en la nueva interfaz se hayan parado, en caso contrario false.
		/// </summary>
		/// <returns><c>true</c>, si todos los tiles han parado, <c>false</c> en caso contrario.</returns>
		public static bool tileOnStopped(){		
			return listaTilesOn.Where(t => !t.stopped).ToList().Count == 0;
		}



		/// <summary>
		/// Recupera las posiciones de los tiles (posicion, rotación, transparencia)
		/// </summary>
		public static void RecuperarPosicionInicial(){
			if (tileOnStopped () && tileOffStopped ()) {
				
				if(AppScript.startUIMenu != null){
					// Only outgoing items are moved back, since incoming ones already end at
					// posIni.
					if(AppScript.startUIMenu.gameObject.name != "PanelGame" && AppScript.startUIMenu.gameObject.name != "PanelSplash"){
						foreach(Tile t in listaTilesOff){
							t.objeto.localPosition = t.oldPos;
							// This sets world rotation, not local rotation, to identity.
							t.objeto.rotation = Quaternion.identity;
						}
					}
					
					//Desactivamos el menu anterior con los tiles movidos, y dejamos los tiles en su posición
					NGUITools.SetActive(AppScript.startUIMenu.gameObject, false);
					AppScript.startUIMenu = null;
				}
				
				listaTilesOn.Clear();
				listaTilesOff.Clear();
				
				
			}
		}
		
	}
}
