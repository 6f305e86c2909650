/*
 * Looks up the tk2d vertex-colour shaders by name once and keeps them in a dictionary for
 * MaterialSelector shader types. The first read of Instance runs Init, which tries all four types;
 * shaders that Shader.Find cannot find are left out. GetShader then returns null for those.
 */
using System.Collections.Generic;
using UnityEngine;
using Assets.Scripts.SceneObjects;

namespace Assets.Scripts.Controllers.Engine
{
	public class MaterialSelectorController
	{
		private static MaterialSelectorController _instance = new MaterialSelectorController();

		/// <summary>
		/// Holds only the shaders Shader.Find returned non-null for.
		/// </summary>
		private Dictionary<MaterialSelector.ShaderTypeE, Shader> _shaderDict =
			new Dictionary<MaterialSelector.ShaderTypeE, Shader>();

		private bool _isInit = false;

		public static MaterialSelectorController Instance
		{
			get 
			{ 
				// Lazy setup: the first Instance access fills the dictionary and sets _isInit.
				if (!_instance._isInit)
				{
					Init ();
				}
				return _instance; 
			}
		}

		private static void Init()
		{
			_instance.AddShaderToLibrary (MaterialSelector.ShaderTypeE.BlendVertexColor);
			_instance.AddShaderToLibrary (MaterialSelector.ShaderTypeE.AdditiveVertexColor);
			_instance.AddShaderToLibrary (MaterialSelector.ShaderTypeE.DiscardedVertexColor);
			_instance.AddShaderToLibrary (MaterialSelector.ShaderTypeE.SolidVertexColor);
			_instance._isInit = true;
		}

		private void AddShaderToLibrary(MaterialSelector.ShaderTypeE shaderType)
		{
			// Skips types already present, so calling it twice adds no duplicates.
			if (!_shaderDict.ContainsKey (shaderType))
			{
				Shader shader = Shader.Find(GetShaderPath(shaderType));
				if (shader != null)
				{
					_shaderDict.Add(shaderType, shader);
				}
			}
		}

		public static string GetShaderPath (MaterialSelector.ShaderTypeE shaderType)
		{
			// SolidVertexColor gives "tk2d/SolidVertexColor".
			return "tk2d/" + shaderType.ToString();
		}

		/// <summary>
		/// Returns null for a type whose shader was not found during Init.
		/// </summary>
		public Shader GetShader(MaterialSelector.ShaderTypeE shader)
		{
			Shader shaderResult = null;
			if (_instance._shaderDict.ContainsKey (shader))
			{
				_instance._shaderDict.TryGetValue (shader, out shaderResult);
			}
			return shaderResult;
		}
	}
}
