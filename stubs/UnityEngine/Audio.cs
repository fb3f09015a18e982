// Stand-in for the Unity engine (UnityEngine): audio clips and sources. Nothing is heard: a source
// keeps its play time, which Escena.Frame advances, stops when the clip ends, and every clip that
// starts playing is recorded in AudioSource.Sonados.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public sealed class AudioClip : Object {
		/// <summary>Seconds; a placeholder file lasts its size at 16000 bytes a second, at least 1 s.</summary>
		public float length { get; private set; }

		internal AudioClip(string name, float length) { this.name = name; this.length = length; }
	}

	public class AudioSource : Behaviour {
		/// <summary>Names of the clips started (Play and PlayOneShot), in order.</summary>
		public static readonly List<string> Sonados = new List<string>();

		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool ignoreListenerVolume;

		bool sonando, pausado;
		float tiempo;
		readonly List<float> sueltos = new List<float>();   // lo que queda de cada PlayOneShot

		public bool isPlaying { get { return sonando && !pausado || sueltos.Count > 0; } }

		public float time {
			get { return tiempo; }
			set { tiempo = clip == null ? 0f : Mathf.Clamp(value, 0f, clip.length); }
		}

		// Desde la pausa o desde `time` sigue; si ya sonaba vuelve a empezar.
		public void Play() {
			if (!Vivo(clip)) return;
			if (sonando && !pausado) tiempo = 0f;
			sonando = true;
			pausado = false;
			Sonados.Add(clip.name);
		}

		public void PlayOneShot(AudioClip clip) {
			if (!Vivo(clip)) return;
			sueltos.Add(clip.length);
			Sonados.Add(clip.name);
		}

		public void Stop() {
			sonando = pausado = false;
			tiempo = 0f;
			sueltos.Clear();
		}

		public void Pause() {
			if (sonando) pausado = true;
		}

		internal void Avanzar(float dt) {
			float paso = dt * Math.Abs(pitch);
			for (int i = sueltos.Count - 1; i >= 0; i--) {
				sueltos[i] -= paso;
				if (sueltos[i] <= 0f) sueltos.RemoveAt(i);
			}
			if (!sonando || pausado || !Vivo(clip)) return;
			tiempo += paso;
			if (tiempo < clip.length) return;
			if (loop) tiempo %= clip.length;
			else { sonando = false; tiempo = 0f; }
		}
	}
}
