/*
 * Scrolls a material's main texture offset every frame with a coroutine that Init starts. On
 * destroy it stops that coroutine and resets the offset to zero.
 */
using System.Collections;
using UnityEngine;

public class TextureFlowEffect : MonoBase {
    private Material _material;
    private Coroutine cor;

    public void Init(Material material, int x, int y, float speed) {
        _material = material;

        // With no material, no coroutine starts and the component stays idle.
        if (_material) {
            cor = StartCoroutine(FlowEnter(x, y, speed));
        }
    }

    private IEnumerator FlowEnter(int x, int y, float speed) {
        while (true) {
            // The offset moves x * speed units per second on x, and y * speed on y.
            _material.mainTextureOffset = new Vector2(_material.mainTextureOffset.x + Time.deltaTime*
                                                      x *
                                                      speed, _material.mainTextureOffset.y +
                                                                 Time.deltaTime *
                                                                 y * speed);
            // Yielding 0 resumes the loop on the next frame, so it runs until stopped.
            yield return 0;
        }
    }

    private void OnDestroy() {
        if (cor != null) {
            StopCoroutine(cor);
        }

        if (_material) {
            // This writes to the material passed to Init, so anything else using that material
            // also sees the reset.
            _material.mainTextureOffset = Vector2.zero;
        }
    }
}
