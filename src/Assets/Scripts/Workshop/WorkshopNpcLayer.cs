/*
 * Finds the "Workshop" child of an NPC clip and caches its bottom sprite, label, label shadow and
 * picking mesh, doing nothing unless that child exists and the game is in the workshop. The layer
 * is shown only outside the in-game editor. SetColor checks _isInit and does nothing before a
 * successful Init, while SetLabel has no such check and needs Init to have cached the labels. The
 * public Clip field is separate from the clip passed to Init, and SetActive toggles only Clip.
 */
using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Workshop
{
	public class WorkshopNpcLayer
	{
		public GameObject Clip;
		private bool _isInit;
		private GameObject _workshopLayer;

		private tk2dSprite _bottom;
		private tk2dTextMesh _label;
		private tk2dTextMesh _labelShadow;
		
		private GameObject _pickingMesh;

		public void Init(GameObject clip)
		{
			_workshopLayer = GOManager.GetChildByName(clip, "Workshop");
			if (_workshopLayer == null || !GameController.Instance.IsWorkshop)
			{
				return;
			}
			_workshopLayer.SetActive(!BrisazoWorkshop.IsIngameEditor);

			_pickingMesh = GOManager.GetChildByName(_workshopLayer, "Normal");

			_bottom = GOManager.GetChildByName(_workshopLayer, "Bottom").GetComponent<tk2dSprite>();
			_label = GOManager.GetChildByName(_workshopLayer, "Label").GetComponent<tk2dTextMesh>();
			_labelShadow = GOManager.GetChildByName(_label.gameObject, "Shadow").GetComponent<tk2dTextMesh>();

			_isInit = true;
		}


		public void SetActive(bool state)
		{
			if (Clip != null)
			{
				Clip.SetActive(state);
			}
		}

		public GameObject GetRendererObject()
		{
			return _pickingMesh;
		}


		public void SetLabel(string label)
		{
			// maxChars is set to the string's length so neither text mesh is limited to fewer
			// characters than the label has.
			_label.maxChars = label.Count();
			_label.text = label;
			_labelShadow.maxChars = label.Count();
			_labelShadow.text = label;
		}

		public void SetColor(Color color)
		{
			if (!_isInit)
			{
				return;
			}
			_bottom.color = color;
		}

		public bool IsInit()
		{
			return _isInit;
		}
	}
}
