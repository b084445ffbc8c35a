// Stands in for the Vignetting image effect of Unity's standard assets: a plain component that keeps the
// settings bulletTime gives it and draws nothing.
using UnityEngine;

public class Vignetting : MonoBehaviour
{
	public Shader vignetteShader;
	public Shader separableBlurShader;
	public Shader chromAberrationShader;
	public float intensity;
	public float chromaticAberration;
}
