/*
 * Makes a particle trail follow the pointer. It starts emitting when the left mouse button is
 * pressed, tracks the cursor while it is held and stops on release, using the trace material
 * chosen in SkinSystemModel.
 */
using UnityEngine;

public class TraceParticle : MonoBehaviour {
	private Renderer _renderer;
	private ParticleSystem particle;

	private void Start()
	{
		_renderer = GetComponent<Renderer>();

		if (_renderer)
		{
			var material = Singleton<SkinSystemModel>.Instance.TracesMaterial;

			_renderer.material = material;
			// A missing material converts to false, which hides the renderer.
			_renderer.enabled = material;
		}

		particle = GetComponent<ParticleSystem>();

		if (particle)
		{
			particle.Stop();
		}
	}

	private void Update()
	{
		if (!particle)
		{
			return;
		}

		var mousePoint = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		mousePoint.z = 0;

		if (Input.GetMouseButtonDown(0))
		{
			gameObject.transform.position = mousePoint;
			particle.Play();
		}
		else if (Input.GetMouseButton(0))
		{
			gameObject.transform.position = mousePoint;
		}
		else if (Input.GetMouseButtonUp(0))
		{
			particle.Stop();
		}

	}

}
