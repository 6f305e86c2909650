using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.UObjects;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
	/// <summary>
	/// A decor item. Decor standing within DECOR_RADIUS of each other are neighbours: they form
	/// one stack, and each pair is a line whose compatibility sets their efficiency.
	/// </summary>
	public class UObjDecor : UObjectBase
	{
		public const float DECOR_RADIUS = 60f;

		public bool needUpdate;
		public int stackID;
		public DecorBehController.DecorBehTypeE DecorBehType = DecorBehController.DecorBehTypeE.Default;

		private List<UObjDecor> _decorList = new List<UObjDecor>();
		private RayContainer _rayContainer;

		public void DecorCast()
		{
			_decorList = UObjectsController.GetDecorList().OfType<UObjDecor>()
				.Where(e => e != this && e.Clip != null && Vector2.Distance(e.Clip.transform.position, Clip.transform.position) <= DECOR_RADIUS)
				.ToList();
		}

		public List<UObjDecor> GetDecorList()
		{
			return _decorList;
		}

		public void CreateLineInit()
		{
			DecorCast();
			DecorRelationController relation = UObjectsController.GetDecorRelationController();
			relation.RemoveAll(this);
			_decorList.ForEach(e => relation.AddLine(this, e));
		}

		public DecorBehController.DecorBehTypeE GetDecorBehType()
		{
			return DecorBehType;
		}

		public RayContainer GetRayContainer()
		{
			if (_rayContainer == null)
			{
				_rayContainer = new RayContainer(Clip);
			}
			return _rayContainer;
		}
	}
}
