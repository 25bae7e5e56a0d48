using System.Collections;
using UnityEngine;

public class TextureFlowEffect : MonoBase {
    private Material _material;
    private Coroutine cor;

    public void Init(Material material, int x, int y, float duration) {
        _material = material;

        // With no material no coroutine starts, and the offset is never touched.
        if (_material) {
            cor = StartCoroutine(FlowEnter(x, y, duration));
        }
    }

    private IEnumerator FlowEnter(int x, int y, float duration) {
        while (true) {
            // The offset moves x * duration units per second on x, so a larger duration scrolls
            // faster.
            _material.mainTextureOffset = new Vector2(_material.mainTextureOffset.x + Time.deltaTime*
                                                      x *
                                                      duration, _material.mainTextureOffset.y +
                                                                 Time.deltaTime *
                                                                 y * duration);
            yield return 0;
        }
    }

    private void OnDestroy() {
        if (cor != null) {
            StopCoroutine(cor);
        }

        if (_material) {
            // The offset is written on the material object itself, so it is reset here to keep the
            // change from outliving this component.
            _material.mainTextureOffset = Vector2.zero;
        }
    }
}
