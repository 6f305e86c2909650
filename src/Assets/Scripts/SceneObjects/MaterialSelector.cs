using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// The tk2d shaders a sprite's material can be switched to; MaterialSelectorController finds
	/// each as "tk2d/" plus the member name.
	/// </summary>
	public class MaterialSelector : MonoBehaviour
	{
		public enum ShaderTypeE
		{
			BlendVertexColor,
			AdditiveVertexColor,
			DiscardedVertexColor,
			SolidVertexColor
		}
	}
}
