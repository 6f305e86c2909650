/*
 * Provides a full-screen fade overlay built from the "Shadow" prefab in the "gui" bundle, with a
 * background, a light object and an optional title. ShowAndHide queues a timed sequence on its own
 * TaskExecutor: show, fade the background in, pause, run the onHide callbacks while the screen is
 * covered, fade out, hide, then run the onComplete callbacks. ShowServerShadow and
 * HideServerShadow are a quicker variant that turns the light on and stops the background at 0.7
 * alpha. Both callback fields are multicast delegates that are cleared after they fire, so each
 * registered callback runs once per sequence. The Start* helpers do nothing until _isInit is set.
 */
using App.View.Screens;
using Assets.Scripts.Core;
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.TaskManager;
using System;
using UnityEngine;

namespace App.View.Interface
{
	public class GameShadow: VisualComponent
	{
		private Action _onHide;
		private Action _onComplete;

		private Alpha _alpha;
		private Alpha _alphaTitle;
		private TKSprite _sprite;
		private TaskExecutor _taskExecutor = new TaskExecutor();
		
		private GameObject _bg;
		private GameObject _light;
		private GameObject _title;
		private bool _showTitle;
		
		public GameShadow() : base(string.Empty)
		{
		}

		public override void PreInit()
		{
			SetBundlPrefab("gui", "Shadow");
		}
		
		
		protected override void InitChilds()
		{
			_bg = GOManager.GetChildByName(_clip, "Bg");
			_light = GOManager.GetChildByName(_clip, "Light");
			_title = GOManager.GetChildByName(_clip, "Title");

			_alpha = new Alpha(_bg);
			_alphaTitle = new Alpha(_title);
			// The title starts transparent and inactive, and only the showTitle branch or
			// ShowServerShadow activates it.
			_alphaTitle.SetAlpha(0f);
			_sprite = new TKSprite(_bg);
			GOManager.SetActive(_title, false);
		}

		/// <summary>
		/// The executor is destroyed along with the fades, so nothing queued by ShowAndHide runs
		/// after this point.
		/// </summary>
		protected override void DestructChilds()
		{
			_alpha.Destruct();
			_alpha = null;
			
			_alphaTitle.Destruct();
			_alphaTitle = null;
			
			_taskExecutor.Destruct();
			_taskExecutor = null;
			
			_sprite.Destruct();
			_sprite = null;

			_light = null;
			_title = null;
			_bg = null;
		}
		
		protected override void OnShow()
		{
			// The background is reset to transparent on every show, so the queued fade always
			// starts from zero.
			_alpha.SetAlpha(0f);
		}

		protected override void OnHide()
		{}
		
		public void AddOnComplete(Action onComplete)
		{
			_onComplete += onComplete;
		}
		
		public void AddOnHide(Action onHide)
		{
			_onHide += onHide;
		}
		
		/// <summary>
		/// The delegate is cleared after it fires, so completion callbacks added through
		/// AddOnComplete or ShowAndHide run once for the sequence in which they are pending.
		/// </summary>
		private void CheckComplete()
		{
			if (_onComplete != null) {
				_onComplete();
			}

			_onComplete = null;
		}

		public void ShowAndHide(Action onHide = null, Action onComplete = null, bool showTitle = false, Func<bool> isLoad = null)
		{
			Debug.Log("ShowAndHide" + IsShow());
			// A call made while the overlay is already shown neither queues a sequence nor
			// registers its callbacks, so those callbacks are lost.
			if (IsShow()) {
				return;
			}
			
			if (onComplete != null) {
				_onComplete += onComplete;
			}
			
			GOManager.SetActive(_light, false);
			// Combining a null delegate leaves _onHide unchanged, so the default argument is
			// harmless.
			_onHide += onHide;

			if (showTitle)
			{
				_title.SetActive(true);
				// With a title, the title fades in only after the background is fully up, and
				// Invoke runs while both are visible.
				_taskExecutor.AddInstantTask(new TaskAction(new Action(Show)));
				_taskExecutor.AddInstantTask(new TaskAction(new Action<double>(StartShow), 1d));
				_taskExecutor.Pause(10);
				_taskExecutor.AddInstantTask(new TaskAction(new Action(()=>_alphaTitle.FadeIn(1d, 15))));
				_taskExecutor.Pause(15 );
				_taskExecutor.AddInstantTask(new TaskAction(new Action(Invoke)));
				
				if (isLoad != null) {
					// When isLoad is given, it is queued as a task between Invoke and the
					// fade-out, and the fade-out steps are queued after it.
					_taskExecutor.AddTask(new TaskFunction(isLoad));
				}
				
				// This sets the background to full alpha again before the title and background
				// fade out together.
				_taskExecutor.AddInstantTask(new TaskAction(new Action<double>(StartShow), 1d));
				_taskExecutor.Pause(10);
				_taskExecutor.AddInstantTask(new TaskAction(new Action(()=> _alphaTitle.FadeOut(0d, 15))));
				_taskExecutor.AddInstantTask(new TaskAction(new Action<double>(StartHide), 0d));
				_taskExecutor.Pause(15);
				_taskExecutor.AddInstantTask(new TaskAction(new Action(Hide)));
				_taskExecutor.AddInstantTask(new TaskAction(new Action(CheckComplete)));
			}
			else
			{
				_taskExecutor.AddInstantTask(new TaskAction(new Action(Show)));
				_taskExecutor.AddInstantTask(new TaskAction(new Action<double>(StartShow), 1d));
				_taskExecutor.Pause(10);
				_taskExecutor.AddInstantTask(new TaskAction(new Action(Invoke)));
				_taskExecutor.AddInstantTask(new TaskAction(new Action<double>(StartHide), 0d));
				_taskExecutor.Pause(15);
				_taskExecutor.AddInstantTask(new TaskAction(new Action(Hide)));
				_taskExecutor.AddInstantTask(new TaskAction(new Action(CheckComplete)));
			}
		}
		
		/// <summary>
		/// Runs the onHide callbacks once, at the point where the overlay is fully covering the
		/// screen.
		/// </summary>
		private void Invoke()
		{
			if (_onHide != null) {
				_onHide();
				_onHide = null;
			}
		}
		
		public void ShowIn()
		{
		}
		
		/// <summary>
		/// The background fades over frames, and the title fades over frames + 5 after delay; for
		/// example, HideOut(20) uses 10 for the background and 15 for the title. Hide is never
		/// called here.
		/// </summary>
		public void HideOut(int delay, int frames = 10)
		{
			StartHide(0f, frames);
			StartHideTitle(0f, frames + 5, delay);
		}
				
		private void StartShow(double alpha)
		{
			if (!_isInit) {
				return;
			}
			_alpha.FadeIn(alpha, 10);
		}
		
		private void StartHide(double alpha, int frames)
		{
			if (!_isInit) {
				return;
			}
			_alpha.FadeOut(alpha, frames);
		}

		/// <summary>
		/// Used by the task queue, which can only pass one argument, so the duration is fixed at
		/// 15.
		/// </summary>
		private void StartHide(double alpha)
		{
			if (!_isInit) {
				return;
			}
			_alpha.FadeOut(alpha, 15);
		}
		
		private void StartShowTitle(double alpha)
		{
			if (!_isInit) {
				return;
			}
			_alphaTitle.FadeIn(alpha, 10);
		}
		
		private void StartHideTitle(double alpha, int frames, int delay)
		{
			if (!_isInit) {
				return;
			}
			_alphaTitle.Fade(alpha, frames, delay);
		}

		/// <summary>
		/// This leaves the overlay shown with no timed hide and no completion callback;
		/// HideServerShadow must be called to remove it.
		/// </summary>
		public void ShowServerShadow()
		{
			if (IsShow()) {
				return;
			}
			
			_title.SetActive(true);
			_taskExecutor.AddInstantTask(new TaskAction(new Action(Show)));
			_taskExecutor.AddInstantTask(new TaskAction(new Action(() => GOManager.SetActive(_light, true))));
			_taskExecutor.AddInstantTask(new TaskAction(new Action(()=>_alpha.FadeIn(0.7, 1))));
			_taskExecutor.AddInstantTask(new TaskAction(new Action(()=>_alphaTitle.FadeIn(1d, 1))));
		}

		public void HideServerShadow()
		{
			if (!IsShow()) {
				return;
			}
			// Pauses bracket the fades so that Hide runs only after the one-step fades and the
			// light change.
			_taskExecutor.Pause(1);					
			_taskExecutor.AddInstantTask(new TaskAction(new Action(()=>_alpha.FadeOut(0d, 1))));			
			_taskExecutor.AddInstantTask(new TaskAction(new Action(()=>_alphaTitle.FadeIn(0d, 1))));
			_taskExecutor.AddInstantTask(new TaskAction(new Action(() => GOManager.SetActive(_light, false))));
			_taskExecutor.Pause(1);			
			_taskExecutor.AddInstantTask(new TaskAction(new Action(Hide)));
		}
	}
}
