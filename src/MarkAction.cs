/*
 * Makes a sprite pulse while play is set: each frame its alpha moves by segundos and reverses at 1
 * and 0. At 0.01 per frame, one fade takes about 100 frames.
 */
using UnityEngine;
public class MarkAction : MonoBehaviour
{
	public float time = 0;
	public bool ShadeIn = false;
	public bool play = false;
	public UISprite imagen = null;
	public float segundos = 0.01f;
	public Vector3 position = Vector3.zero;
	void Update ()
	{
		if (imagen != null && play) {
		time += Time.deltaTime;
		if (imagen.alpha >= 1.0f) {
			ShadeIn = false;
		}
		if (imagen.alpha <= 0.0f) {
			ShadeIn = true;
		}
		if (ShadeIn == true) {
			imagen.alpha += segundos;
		} else {
			imagen.alpha -= segundos;
		}
		}
	}
	void Start ()
	{
		if(gameObject.GetComponent<UISprite> ()!=null)
		{
		imagen = gameObject.GetComponent<UISprite> ();
		}
	}
}
