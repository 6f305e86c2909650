/*
 * Makes a large sign with four lights, "Light1" to "Light4" under Normal, that flicker at random
 * on a 30-tick timer. Each pass records the on/off pattern as a string of 0s and 1s and rolls
 * again when the pattern matches the previous pass, so every pass changes what is visible.
 * Normal's own renderer is turned off, and only the child lights draw.
 */
using System.Collections.Generic;
using Assets.Scripts.Weapons;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Npc;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
	public class UobjBigLightAi : UObjectBase
	{
		private const int CountLight = 4;

		public List<MeshRenderer> MyList = new List<MeshRenderer>();
		public List<GameObject> ObjList = new List<GameObject>();

		private MeshRenderer _normalMr;

		/// <summary>
		/// Pattern of the previous pass, one character per light: 1 for on, 0 for off.
		/// </summary>
		private string _start = "0000";
		private string _end = string.Empty;

		public UobjBigLightAi()
		{
		}

		public override void Init(GameObject clip)
		{
			base.Init(clip);

			InitLights();

			_normalMr = GOManager.GetChildByName(gameObject,"Normal").GetComponent<MeshRenderer>();
			_normalMr.enabled = false;
			Normal.SetActive(true);
		}

		private void InitLights()
		{
			for (int i = 0; i < CountLight; i++)
			{
				ObjList.Add(GOManager.GetChildByName(Normal, "Light" + (i + 1)));
			}

			for (int i = 0; i < CountLight; i++)
			{
				MyList.Add(ObjList[i].GetComponent<MeshRenderer>());
			}

			AddTimer(30, CallRandomLights, false);
		}


		private void CallRandomLights()
		{
			for (int i = 0; i < CountLight; i++)
			{
				RandomLights(MyList[i]);
			}

			// A repeated pattern, such as "1111" after "1111", triggers another roll on top of the
			// current states.
			if (_start == _end)
			{
				_end = string.Empty;
				CallRandomLights();
			}
			else
			{
				// Перезаписываем для следующего прохода.
				_start = _end;
				_end = string.Empty;
			}
		}


		/// <summary>
		/// A light that is on turns off with a chance of 0.4, and a light that is off always turns
		/// back on. The result is appended to _end.
		/// </summary>
		private void RandomLights(MeshRenderer mr)
		{
			if ((Random.value < 0.4) && mr.enabled)
			{
				mr.enabled = false;
				_end += "0";
			}
			else
			{
				mr.enabled = true;
				_end += "1";
			}
		}

		void OnDestroy ()
		{
			Destruct ();
		}
	}
}
