/*
 * Makes an air hockey table that can be turned between horizontal and vertical layouts, each with
 * its own set of TargetMono nodes. Only the current layout's nodes are registered with
 * TargetController. Once player item data arrives, the nodes get the supply price and stat mods,
 * and a share of them is locked in proportion to the item's lost durability, using a stored seed
 * so the same nodes are chosen each time. UpdateNodes shows only nodes that do not collide and
 * sets Efficiency to the share of enabled, non-colliding nodes. OnDestroy removes both node sets
 * from the registry.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Npc;
using Assets.Scripts.Controllers.Npc;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
	public class UobjAirHockey : UObjectBase
	{
		public enum TableDirectionE
		{
			Vertical,
			Horizontal
		}

		/// <summary>
		/// Starts as Horizontal, although Init loads the vertical nodes into the current list.
		/// </summary>
		private TableDirectionE _tableDirection = TableDirectionE.Horizontal;
		private tk2dSpriteAnimator _animation;
		private List<TargetMono> _vertTargetsList = new List<TargetMono>();
		private List<TargetMono> _horTargetsList = new List<TargetMono>();
		private List<TargetMono> _currentTargetList = new List<TargetMono>();
		private bool _movedPrevFrame;
		private Vector3 _transformCache;
		/// <summary>
		/// Icon tint for nodes locked by lost durability.
		/// </summary>
		private Color _colorLockNode = new Color(0.455f, 0, 0);
		private ItemViewFlow _itemViewFlow;
		private Collider _colliderNormal;
		private GameObject _verticalContainer;
		private GameObject _horizontalContainer;

		/// <summary>
		/// Node count of the current layout and the divisor for Efficiency and durability. It is
		/// set only in SwitchNodes and UpdateFoodNodes.
		/// </summary>
		private int _countAllNodes;
		/// <summary>
		/// Efficiency saved by CashedEfficiency, compared in a forced UpdateNodes to decide whether
		/// the progress bar shows.
		/// </summary>
		private float _cashedEfficiency;

		/// <summary>
		/// When set, moving the table hides every node and sets Efficiency to 0 instead of running
		/// collision checks.
		/// </summary>
		private bool _ignoreCast;
		/// <summary>
		/// Set once item data arrives; after that, layout switches call UpdateFoodNodes and
		/// UpdateDurability to set the nodes up.
		/// </summary>
		private bool _itemDataLoaded;

		public override void Init (GameObject clip)
		{
			base.Init (clip);

			_animation = GOManager.GetChildByName (gameObject, "Normal").GetComponent<tk2dSpriteAnimator> ();
			_transformCache = transform.position;
		
			Normal.SetActive (true);

			_verticalContainer = GOManager.GetChildByName (Normal, "Vertical");
			_horizontalContainer = GOManager.GetChildByName (Normal, "Horizontal");

			// Either container may be missing, in which case its list stays empty.
			if (_verticalContainer != null)
				_vertTargetsList = _verticalContainer.GetComponentsInChildren<TargetMono> ().ToList ();
			if (_horizontalContainer != null)
				_horTargetsList = _horizontalContainer.GetComponentsInChildren<TargetMono> ().ToList ();

			_currentTargetList.AddRange (_vertTargetsList);
			_currentTargetList.ForEach (e => {
				TargetController.AddTarget (e);
				e.SetIconColor (Color.white);
			});

			// Game Mode
			if (GameController.Instance.IsWorkshopPlayMode)
			{
				GetUobjectUIController ().GetInventoryHealthPoints ().SetActive (true);
				SetUObjTypeAnimation (UObjTypeAnimationE.UObjTimerSign.ToString ());
			}

			_colliderNormal = Normal.GetComponent<Collider> ();
			_itemViewFlow = new ItemViewFlow (clip);

			// First node collision pass, run by a timer after Init.
			AddTimer (1, () => { UpdateNodes (); }, false);
		}

		public override void OnCompleteFindPlayerItemData ()
		{
			Debug.Log ("OnCompleteFindPlayerItemData");
			base.OnCompleteFindPlayerItemData ();
			_itemDataLoaded = true;
			UpdateFoodNodes ();
		}

		public void UpdateDurability ()
		{
			// A seed of 0 means none is stored yet. Random.Range with int bounds excludes
			// int.MaxValue, so the new seed lies from 1 to int.MaxValue - 1.
			if (playerItemData.targetsSeed == 0)
			{
				playerItemData.targetsSeed = UnityEngine.Random.Range (1, int.MaxValue);
			}

			// A fixed seed makes the same random sequence on every call, so the same list order
			// locks the same nodes.
			System.Random rand = new System.Random (playerItemData.targetsSeed);

			int maxHp = playerItemData.maxHp;
			int curHp = playerItemData.curHp;
			float currentNodeIconsState = (float)curHp / (float)maxHp;
			GetUobjectUIController ().GetProgressBarController ().ChangeMaxAvailableProgress (currentNodeIconsState);
			// For example, 8 nodes with curHp 30 and maxHp 100 give 0.3, which rounds to 2 nodes
			// left active.
			int activeNodesAmount = Mathf.RoundToInt (_countAllNodes * currentNodeIconsState);

			List<TargetMono> activeNodeList = _currentTargetList.Where (e => e.isEnabled).ToList ();

			// Random enabled nodes are locked and tinted until no more than the target count stay
			// enabled. Nodes that are already locked stay locked.
			while (activeNodeList.Count > activeNodesAmount 
				&& activeNodeList.Count > 0)
			{
				int randomIndex = rand.Next (0, activeNodeList.Count);

				TargetMono disableNode = activeNodeList.ToList () [randomIndex];
				disableNode.isEnabled = false;
				disableNode.SetIconColor (_colorLockNode);
				activeNodeList.Remove (disableNode);
			}
		}

		public override void UpdatePlayerItemData ()
		{
			base.UpdatePlayerItemData ();
			UpdateDurability ();
		}

		/// <summary>
		/// Unregisters both node sets straight from the registry list, then makes the chosen layout
		/// current and registers it. Horizontal falls back to vertical when there are no horizontal
		/// nodes.
		/// </summary>
		private void SwitchNodes (TableDirectionE dir)
		{
			_horTargetsList.ForEach (e => TargetController.GetAllTargets ().Remove (e));
			_vertTargetsList.ForEach (e => TargetController.GetAllTargets ().Remove (e));

			_currentTargetList.Clear ();

			if (dir == TableDirectionE.Horizontal
				&& _horTargetsList.Count > 0)
			{
				_horizontalContainer.SetActive (true);
				_verticalContainer.SetActive (false);
				_currentTargetList.AddRange (_horTargetsList);

			} else
			{
				_verticalContainer.SetActive (true);
				if (_horizontalContainer != null)
					_horizontalContainer.SetActive (false);
				_currentTargetList.AddRange (_vertTargetsList);
			}

			// Once the item data is loaded, UpdateFoodNodes registers the nodes itself, so they
			// are not added twice.
			if (_itemDataLoaded)
			{
				UpdateFoodNodes ();
				UpdateDurability ();
				return;
			}

			// Before item data arrives, the nodes are only registered and linked to this table.
			_currentTargetList.ForEach (e => {
				TargetController.AddTarget (e);
				e.parentUObj = this;
			});

			_countAllNodes = _currentTargetList.Count;
		}

		/// <summary>
		/// Registers the current nodes, sets their icons to white, and gives each the supply price
		/// and a stat-mod list. The list combines the results of GetModTemplateList(false) and
		/// GetModTemplateList(true) and is tagged with this object's instance id.
		/// </summary>
		private void UpdateFoodNodes ()
		{
			Debug.Log (" - - - -  UpdateFoodNodes");

			int price = PlayerItemDataController.GetSupplyPrice (playerItemId);

			List<NpcStatusDataController.StatusModE> listM = new List<NpcStatusDataController.StatusModE> ();
			listM.AddRange (GetModTemplateList (false));
			listM.AddRange (GetModTemplateList (true));

			Debug.Log (" - - - -  listM " + listM.Count);

			_currentTargetList.ForEach (e => {
				TargetController.AddTarget (e);
				e.SetIconColor (Color.white);
				e.price = price;
				e.SetItemModList (listM, gameObject.GetInstanceID());
				e.parentUObj = this;
			});     
			_countAllNodes = _currentTargetList.Count;
		}

		private void ChangeDirection (TableDirectionE dir)
		{
			// The direction name is stored in the spawner data and is also used as the animation
			// clip name.
			GetSpawnerData().TableDirection = dir.ToString();

			_tableDirection = dir;

			GetUobjectUIController().RepositionButtonsAndSigns(_tableDirection == TableDirectionE.Horizontal);

			// The turn animation plays only if a clip with that direction's name exists.
			if (_animation != null && _animation.GetClipByName (GetSpawnerData().TableDirection) != null)
			{
				_animation.Play (GetSpawnerData().TableDirection);
			}
			SwitchNodes (dir);
		}

		/// <summary>
		/// Sets a given direction, while AirHockeyFlip steps to the next one. Both resize the
		/// highlight and the box collider afterwards.
		/// </summary>
		public override void AirHockeySetDir (TableDirectionE dir)
		{
			_tableDirection = dir;
			ChangeDirection (_tableDirection);

			_itemViewFlow.SetSize (_colliderNormal);
			UpdateBoxColliderSize();
		}

		public override bool AirHockeyFlip ()
		{
			var nextDirNum = (int)_tableDirection;
			nextDirNum++;

			// With two directions this swaps them: Horizontal (1) goes to 2, which wraps to
			// Vertical (0), and Vertical goes to Horizontal.
			if (nextDirNum >= System.Enum.GetNames (typeof(TableDirectionE)).Length)
			{
				nextDirNum = 0;
			}

			_tableDirection = (TableDirectionE)nextDirNum;
			ChangeDirection (_tableDirection);

			_itemViewFlow.SetSize (_colliderNormal);
			UpdateBoxColliderSize();
			return true;
		}

		public override void SetFlowColor (Color color)
		{
			_itemViewFlow.SetColor (color);
		}

		/// <summary>
		/// Keeps the registry in step with each node's active state. Active nodes that are not
		/// registered are added, and inactive ones are removed.
		/// </summary>
		private void UpdateTargetList (List<TargetMono> targetList)
		{
			for (int i = 0; i < targetList.Count; i++)
			{
				if (targetList [i].isActiveAndEnabled
					&& !TargetController.GetAllTargets ().Contains (targetList [i]))
				{
					TargetController.AddTarget (targetList [i]);
				}

				if (!targetList [i].isActiveAndEnabled)
				{
					TargetController.GetAllTargets ().Remove (targetList [i]);
				}
			}
		}
			
		public override void CashedEfficiency ()
		{
			_cashedEfficiency = Efficiency;
		}

		public void SetIgnoreCast (bool value)
		{
			_ignoreCast = value;
		}

		/// <summary>
		/// Does no work unless the table has moved since the last pass or forse is true.
		/// </summary>
		public override void UpdateNodes (bool forse = false)
		{
			if (_transformCache != transform.position && _ignoreCast)
			{
				_transformCache = transform.position;

				_currentTargetList.ForEach (e => {
					e.SetActive(false);
				});

				UpdateTargetList (_currentTargetList);
				Efficiency = 0;

			} else
			{
				if (_transformCache != transform.position
					|| forse)
				{
					int activeNodeCount = 0;
					_transformCache = transform.position;

					// Every node that does not collide is shown, but only nodes still enabled
					// after the durability lock count. For example, 6 counted out of 8 gives an
					// Efficiency of 0.75.
					foreach (TargetMono node in _currentTargetList)
					{
						bool colliding = node.IsColliding ();

						if (!colliding && node.isEnabled)
						{
							activeNodeCount++;
						}

						node.SetActive (!colliding);
					}

					UpdateTargetList (_currentTargetList);

					Efficiency = ((float)activeNodeCount / (float)_countAllNodes);

					// On a forced pass, the progress bar shows only when Efficiency differs from
					// the value saved by CashedEfficiency.
					if (forse)
					{
						GetUobjectUIController ().GetProgressBarController ().SetActive (_cashedEfficiency == Efficiency ? false : true);
					}
				}
			}
		}

		/// <summary>
		/// Shows or hides the icons of both layouts, not just the current one.
		/// </summary>
		public override void EnabledNodeIcon (bool state)
		{
			_horTargetsList.ForEach (e => e.ShowIcon (state));
			_vertTargetsList.ForEach (e => e.ShowIcon (state));
		}

		/// <summary>
		/// Unregisters the nodes of both layouts and drops the references before the base teardown.
		/// </summary>
		void OnDestroy ()
		{
			_itemViewFlow.Destruct ();
			_vertTargetsList.ForEach (e => TargetController.RemoveTarget (e, false));
			_vertTargetsList.Clear ();
			_horTargetsList.ForEach (e => TargetController.RemoveTarget (e, false));
			_horTargetsList.Clear ();

			_animation = null;
			_horizontalContainer = null;
			_verticalContainer = null;
			Destruct ();
		}
	}
}
