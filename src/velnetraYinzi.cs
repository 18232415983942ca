/*
 * Before each render, makes the attached camera draw every object with the serialized shader.
 */
using UnityEngine;

public class velnetraYinzi : MonoBehaviour
{

	
	Camera currCamera ;
	
	[SerializeField]
	Shader shader;
	
	void  Awake ()
	{
		currCamera = GetComponent<Camera>() ;

	}
	
	private void OnPreRender()
	{
		
		currCamera.SetReplacementShader(this.shader, string.Empty);
	}
}
