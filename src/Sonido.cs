/*
 * Static audio manager: cargarSonidos loads every clip into static fields and adds the music
 * AudioSource, and until it runs the clips are null. Effects add a fresh AudioSource to
 * AppScript.audio on each call, play once, and destroy that source after a delay. Music goes
 * through the single AppScript.audioSourceMusica. pararMusica, sonarMusica, pauseMusica and
 * playMusica share pauseMusic, timeToSleep and timePause to stop tracks, wait before the next one,
 * and resume.
 */
using UnityEngine;
using System.Collections;
public static class Sonido
{
	public static GameObject audio;
	public static GameObject audioMusica;
	//dados
	public static AudioClip e1, e2, e3, e4, e5, e6, d1, d2, d3, d4, d5;
	//fx
	public static AudioClip fxAdd, fxDelete, fxBlock, fxError, fxSelect, fxBarrera, fxFicha2, fxMeta, fxRayo, fxExtra;
	//Musica
	public static AudioClip MusicClip, MusicClip1, MusicClip2, MusicClip3, MusicClip4, MusicClip5, MusicClip6;
	//fxTableta
	public static AudioClip fxClick, fxDisenchant, fxGun, fxMiss, fxNotice, fxPowerup, fxVictory, fxSelectDado, fxFicha, fxMuerte ,fxPop,fxExtra1, fxCheckIn, fxCheckOut, fxDadosOut, fxBadTouch, fxSlideIn,fxSlideOut;
	/// <summary>
	/// Artist and title last shown in the now-playing message.
	/// </summary>
	public static string grupo, cancion;
	/// <summary>
	/// Playback position saved by pauseMusica; 0 means none is saved.
	/// </summary>
	public static float timePause;
	/// <summary>
	/// Set when pararMusica stops a playing track. While it is set, sonarMusica waits until
	/// timeToSleep reaches 7 before starting another.
	/// </summary>
	public static bool pauseMusic = false;
	/// <summary>
	/// Sum of the deltaTime values passed to sonarMusica during that wait.
	/// </summary>
	public static float timeToSleep = 0;

    //metodos cargar
	public static void cargarSonidos()
	{
		// Resources.Load returns null for a missing path, so an absent file leaves its field null
		// instead of failing here.
		e1 = Resources.Load("Audio/e1") as AudioClip;
		e2 = Resources.Load("Audio/e2") as AudioClip;
		e3 = Resources.Load("Audio/e3") as AudioClip;
		e4 = Resources.Load("Audio/e4") as AudioClip;
		e5 = Resources.Load("Audio/e5") as AudioClip;
		e6 = Resources.Load("Audio/e6") as AudioClip;
		d1 = Resources.Load("Audio/d1") as AudioClip;
		d2 = Resources.Load("Audio/d2") as AudioClip;
		d3 = Resources.Load("Audio/d3") as AudioClip;
		d4 = Resources.Load("Audio/d4") as AudioClip;
		d5 = Resources.Load("Audio/d5") as AudioClip;
		fxAdd = Resources.Load("Audio/Add") as AudioClip;
		fxDelete = Resources.Load("Audio/Delete") as AudioClip;
		fxBlock = Resources.Load("Audio/Block") as AudioClip;
		fxError = Resources.Load("Audio/Error") as AudioClip;
		fxSelect = Resources.Load("Audio/Select") as AudioClip;

		fxClick = Resources.Load("Audio/click2") as AudioClip;
		fxDisenchant = Resources.Load("Audio/disenchant") as AudioClip;
		fxGun = Resources.Load("Audio/gun") as AudioClip;
		fxMiss = Resources.Load("Audio/miss") as AudioClip;
		fxNotice = Resources.Load("Audio/notice") as AudioClip;
		fxPowerup = Resources.Load("Audio/powerup") as AudioClip;
		fxVictory = Resources.Load("Audio/victory") as AudioClip;
		fxSelectDado = Resources.Load("Audio/SelectDado") as AudioClip;
		fxFicha = Resources.Load("Audio/Ficha") as AudioClip;
		fxMuerte = Resources.Load("Audio/Muerte") as AudioClip;
		fxPop =Resources.Load("Audio/Pop") as AudioClip;
		fxCheckIn = Resources.Load("Audio/CheckIn") as AudioClip;
		fxCheckOut = Resources.Load("Audio/CheckOut") as AudioClip;
		fxBadTouch = Resources.Load("Audio/BadTouch") as AudioClip;
		fxDadosOut = Resources.Load("Audio/Dados") as AudioClip;
		fxBarrera = Resources.Load("Audio/Barrera") as AudioClip;
		fxFicha2 = Resources.Load("Audio/Ficha2") as AudioClip;
		fxMeta = Resources.Load("Audio/Meta") as AudioClip;
		fxRayo = Resources.Load("Audio/Rayo") as AudioClip;
		fxExtra = Resources.Load("Audio/Extra") as AudioClip;
		fxExtra1 = Resources.Load("Audio/Extra1") as AudioClip;
		fxSlideIn = Resources.Load("Audio/SlideIn") as AudioClip;
		fxSlideOut = Resources.Load("Audio/SlideOut") as AudioClip;
		MusicClip = Resources.Load("Audio/Music/Enchanted Valley") as AudioClip;
		MusicClip1 = Resources.Load("Audio/Music/AfterlifeCity") as AudioClip;
		MusicClip2 = Resources.Load("Audio/Music/BattleOfKings") as AudioClip;
		MusicClip3 = Resources.Load("Audio/Music/DanceOfThePixies") as AudioClip;
		MusicClip4 = Resources.Load("Audio/Music/EphemeralReign") as AudioClip;
		MusicClip5 = Resources.Load("Audio/Music/QueenOfTheNight") as AudioClip;
		MusicClip6 = Resources.Load("Audio/Music/ShadowsOfTheMind") as AudioClip;
		// Music calls check this source for null and do nothing until it exists.
		AppScript.audioSourceMusica = AppScript.audioMusica.AddComponent<AudioSource>();
	}

	/// <summary>
	/// Plays a random dice-impact sound when effects are on: otroDado chooses among e1-e6,
	/// otherwise among d1-d5.
	/// </summary>
	public static void chocaDado(bool otroDado)
	{
		if(AppScript.opciones.FxSounds && AppScript.audio!=null)
		{
			AudioSource audio = AppScript.audio.AddComponent<AudioSource>();
		if (otroDado) {
				
				int ranNum = 1;
				// Integer Random.Range excludes the upper bound, so (1, 7) yields 1-6, one value
				// per case.
				ranNum = Random.Range(1, 7);
				AudioClip fx = e1;
				switch (ranNum) {
					case 1:
						fx = e1;
						break;
					case 2:
						fx = e2;
						break;
					case 3:
						fx = e3;
						break;
					case 4:
						fx = e4;
						break;
					case 5:
						fx = e5;
						break;
					case 6:
						fx = e6;
						break;
				}
			audio.clip = fx;
			audio.PlayOneShot (fx);
		} else {
			int ranNum = 1;
				// (1, 6) yields 1-5, matching d1-d5.
				ranNum = Random.Range(1, 6);
				AudioClip fx = d1;
				switch (ranNum) {
					case 1:
						fx = d1;
						break;
					case 2:
						fx = d2;
						break;
					case 3:
						fx = d3;
						break;
					case 4:
						fx = d4;
						break;
					case 5:
						fx = d5;
						break;
				}
			audio.clip = fx;
			audio.PlayOneShot (fx);
		}
		// Each call adds its own AudioSource, so hits that overlap play together. The component is
		// removed after 2 s.
		GameObject.Destroy(audio, 2.0f);
		}
	}

	/// <summary>
	/// Coroutine form that must be run with StartCoroutine from a MonoBehaviour. It waits delay
	/// seconds, then calls the immediate overload.
	/// </summary>
	public static IEnumerator sonarFX(tipoSonido tipo, float delay)
	{
		yield return new WaitForSeconds(delay);
		sonarFX(tipo);
	}

	public static void sonarFX(tipoSonido tipo)
	{
		if(AppScript.opciones.FxSounds && AppScript.audio!=null)
		{
			AudioSource audio = AppScript.audio.AddComponent<AudioSource>();
			// fxAdd is the fallback for any tipo the switch does not list.
			AudioClip fx = fxAdd;
				switch (tipo) {
					case tipoSonido.Add:
						fx = fxAdd;
						break;
					case tipoSonido.Delete:
						fx = fxDelete;
						break;
					case tipoSonido.Block:
						fx = fxBlock;
						break;
					case tipoSonido.Error:
						fx = fxError;
						break;
					case tipoSonido.Select:
						fx = fxSelect;
						break;
					case tipoSonido.Click:
						fx = fxClick;
						break;
					case tipoSonido.Disenchant:
						fx = fxDisenchant;
						break;
					case tipoSonido.Gun:
						fx = fxGun;
						break;
					case tipoSonido.Miss:
						fx = fxMiss;
						break;
					case tipoSonido.Notice:
						fx = fxNotice;
						break;
					case tipoSonido.Powerup:
						fx = fxPowerup;
						break;
					case tipoSonido.Victory:
						fx = fxVictory;
						break;
					case tipoSonido.SelectDado:
						fx = fxSelectDado;
						break;
					case tipoSonido.Ficha:
						fx = fxFicha;
						break;
					case tipoSonido.Muerte:
						fx = fxMuerte;
						break;
					case tipoSonido.Pop:
						fx = fxPop;
						break;
					case tipoSonido.CheckIn:
						fx = fxCheckIn;
						break;
					case tipoSonido.CheckOut:
						fx = fxCheckOut;
						break;
					case tipoSonido.DadosOut:
						fx = fxDadosOut;
						break;
					case tipoSonido.BadTouch:
						fx = fxBadTouch;
						break;
					case tipoSonido.Barrera:
						fx = fxBarrera;
						break;
					case tipoSonido.Ficha2:
						fx = fxFicha2;
						break;
					case tipoSonido.Meta:
						fx = fxMeta;
						break;
					case tipoSonido.Rayo:
						fx = fxRayo;
						break;
					case tipoSonido.Extra:
						fx = fxExtra;
						break;
					case tipoSonido.Extra1:
						fx = fxExtra1;
						break;
					case tipoSonido.SlideIn:
						fx = fxSlideIn;
						break;
					case tipoSonido.SlideOut:
						fx = fxSlideOut;
						break;
			}
				
			audio.clip = fx;
			// Victory and Disenchant stop the current track first, but only when music and effects
			// are both on. pararMusica then sets pauseMusic, so sonarMusica holds off the next
			// track.
			if(tipo==tipoSonido.Victory || tipo==tipoSonido.Disenchant)
			{
				if(AppScript.opciones.Music && AppScript.opciones.FxSounds)
				{
				pararMusica();
				}
			}
			
			audio.PlayOneShot (fx);
				// Victory keeps its source for 7 s and everything else for 2 s. Destroying the
				// component earlier would cut the clip off.
				if (tipo != tipoSonido.Victory) {
					GameObject.Destroy (audio, 2.0f);
				} else {
					GameObject.Destroy (audio, 7.0f);
				}
		}
	}
	

	/// <summary>
	/// Passes a deltaTime of 0: during a post-stop wait it returns without playing and without
	/// advancing the wait.
	/// </summary>
	public static void sonarMusica(int tipo)
	{
		sonarMusica(tipo,0);
	}

	public static void sonarMusica(int tipo, float deltaTime)
	{	
		// After a stop, each call adds deltaTime until timeToSleep reaches 7. At 0.5 per call,
		// fourteen calls reach 7.0 and the fifteenth falls through, clears the wait and plays.
		if (pauseMusic == true && timeToSleep < 7) {
			timeToSleep += deltaTime;
			return;
		
		} else {
			pauseMusic = false;
			timeToSleep = 0;
		}
		if(AppScript.opciones.Music && AppScript.audioSourceMusica!=null)
		{
		// If a track is playing, stopping it sets pauseMusic again, so the following sonarMusica
		// call will wait.
		pararMusica();
		// A tipo outside 1-6 matches no case, so the source keeps its current clip and cancion
		// keeps its old value.
		switch (tipo) {
		case 1:
			
			AppScript.audioSourceMusica.clip = MusicClip1;
			 cancion= "Afterlife City";
			break;
		case 2:
			
			AppScript.audioSourceMusica.clip = MusicClip2;
			 cancion= "Battle of Kings";
			break;
		case 3:
			
			AppScript.audioSourceMusica.clip = MusicClip3;
			 cancion= "Dance of the Pixies";
			break;
		case 4:
			
			AppScript.audioSourceMusica.clip = MusicClip4;
			 cancion= "Ephemeral Reign";
			break;
		case 5:
			
			AppScript.audioSourceMusica.clip = MusicClip5;
			 cancion= "Queen of the Night";
			break;
		case 6:
			
			AppScript.audioSourceMusica.clip = MusicClip6;
			 cancion= "Shadows of the Mind";
			break;
		}
			 grupo = "Machinima Sound";
		// With ignoreListenerVolume set, music ignores AudioListener.volume, and with loop off
		// each track plays once.
		AppScript.audioSourceMusica.ignoreListenerVolume = true;
		AppScript.audioSourceMusica.loop=false;
		AppScript.audioSourceMusica.Play ();
	 
		// Needs AppScript.barraMenu to exist in order to show the localized now-playing text.
		AppScript.barraMenu.MensajeInfo (Localization.Get("NowPlaying")+" \n"+grupo+" - "+cancion,false);
		}
	}

	public static void pararMusica()
	{
		// Only a source that is actually playing is stopped and sets pauseMusic, so stopping while
		// silent does not delay the next track.
		if(AppScript.audioSourceMusica!=null && AppScript.audioSourceMusica.isPlaying)
		{
		AppScript.audioSourceMusica.Stop();
			pauseMusic = true;
		}
	}

	public static void pauseMusica()
	{
		if(AppScript.audioSourceMusica!=null && AppScript.audioSourceMusica.isPlaying)
		{
			// The position is saved so that playMusica can restore it.
			timePause = AppScript.audioSourceMusica.time;
			AppScript.audioSourceMusica.Pause();
		}
	}

	public static void playMusica()
	{
		// Turns the Music option back on even if it was off, restores any saved position, and
		// clears both pause flags before playing.
		if(AppScript.audioSourceMusica!=null)
		{
			AppScript.opciones.Music=true;
			// A saved time of 0 counts as none, so a pause at the very start resumes from wherever
			// the source stands.
			if(timePause!=0){
			AppScript.audioSourceMusica.time=timePause;
			}
			timePause=0;
			pauseMusic = false;
			AppScript.audioSourceMusica.Play();
		}
	}
}
