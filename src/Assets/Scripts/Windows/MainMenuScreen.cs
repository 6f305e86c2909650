/*
 * Animates the main menu backdrop. Start looks up named child animators and two light sprites,
 * starts the character animations, and schedules a light sweep after a random 10 to 15 seconds.
 * The sticker and flyer replay after random pauses through their completion callbacks. The two
 * light sequences are built once, restarted by Light and killed in OnDestroy. OnDestroy also
 * clears _clip, so replays that are still pending skip playing.
 */
namespace Assets.Scripts.Windows
{
	using Assets.Scripts.Core;
	using Assets.Scripts.Core.FrameManager;
	using Assets.Scripts.Core.GameObjectManager;
	using Holoville.HOTween;
	using UnityEngine;

	public class MainMenuScreen : MonoBehaviour
	{
		private GameObject _clip;

		private tk2dSpriteAnimator _logo;
		private tk2dSpriteAnimator _sprites;
		private tk2dSpriteAnimator _sticker;
		private tk2dSpriteAnimator _flyer;
		private tk2dSpriteAnimator _dj;
		private tk2dSpriteAnimator _juice;

		private tk2dSprite _light1;
		private tk2dSprite _light2;

		private Sequence _light1Seq;
		private Sequence _light2Seq;

		public MainMenuScreen()
		{
		}

		private void Start()
		{
			_clip = this.gameObject;

			_logo = GOManager.GetChildByName(_clip, "Logo").GetComponent<tk2dSpriteAnimator>();
			_sprites = GOManager.GetChildByName(_clip, "Sprites").GetComponent<tk2dSpriteAnimator>();
			_sticker = GOManager.GetChildByName(_clip, "Sticker").GetComponent<tk2dSpriteAnimator>();
			_flyer = GOManager.GetChildByName(_clip, "Flyer").GetComponent<tk2dSpriteAnimator>();
			_dj = GOManager.GetChildByName(_clip, "Dj").GetComponent<tk2dSpriteAnimator>();
			_juice = GOManager.GetChildByName(_clip, "Juice").GetComponent<tk2dSpriteAnimator>();

			_light1 = GOManager.GetChildByName(_clip, "Light1").GetComponent<tk2dSprite>();
			// Both lights start fully transparent; their sequences fade them up to 0.8 alpha and
			// back to 0.
			_light1.color = new Color(1f, 1f, 1f, 0f);
			_light2 = GOManager.GetChildByName(_clip, "Light2").GetComponent<tk2dSprite>();
			_light2.color = new Color(1f, 1f, 1f, 0f);

			this.LightInit();
			this.Animate();

			FrameCreator.AddDelayedTask(this.Light, Random.Range(10f, 15f), "MainMenu: Light");

			// Only light2 plays at start; light1 first plays when the scheduled Light call runs.
			_light2Seq.Play();
		}

		private void Animate()
		{
			_logo.Play();
			_sprites.Play();
			_dj.Play();
			_juice.Play();

			// Each completion schedules a replay after 0.5 to 3 seconds. The _clip check stops the
			// replay once OnDestroy has set it to null.
			_sticker.AnimationCompleted = delegate
			{
				FrameCreator.AddDelayedTask(() =>
				{
					if (_clip != null)
					{
						_sticker.Play();
					}
				}, Random.Range(.5f, 3f), "MainMenu: Sticker");
			};
			_sticker.Play();

			_flyer.AnimationCompleted = delegate
			{
				FrameCreator.AddDelayedTask(() =>
				{
					if (_clip != null)
					{
						// The integer Random.Range(0, 2) returns 0 or 1, so Flyer1 plays on 1 and
						// Flyer2 on 0, at even odds.
						_flyer.Play((Random.Range(0, 2) != 1) ? "Flyer2" : "Flyer1");
					}
				}, Random.Range(1f, 5f), "MainMenu: Flyer");
			};
			_flyer.Play();
		}

		private void LightInit()
		{
			// autoKillOnComplete is false so the sequence survives completion and can be
			// restarted. It runs a 0.5 s fade-in and then a 1.33 s fade-out. From 0.33 s, a 1.33 s
			// move to (-238, 12) overlaps the fades.
			_light1Seq = new Sequence
			{
				autoKillOnComplete = false,
				id = "light1Seq"
			};
			_light1Seq.Append(HOTween.To(_light1, .5f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, .8f))
				.Ease(EaseType.EaseInStrong)));
			_light1Seq.Append(HOTween.To(_light1, 1.33f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f))
				.Ease(EaseType.EaseInOutExpo)));
			_light1Seq.Insert(.33f, HOTween.To(_light1.transform, 1.33f, new TweenParms().Prop("localPosition", new Vector2(-238f, 12f))
				.Ease(EaseType.EaseInOutExpo)));

			_light2Seq = new Sequence
			{
				autoKillOnComplete = false,
				id = "light2Seq"
			};
			_light2Seq.Append(HOTween.To(_light2, .5f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, .8f))
				.Ease(EaseType.EaseInStrong)));
			_light2Seq.Append(HOTween.To(_light2, 1.33f, new TweenParms().Prop("color", new Color(1f, 1f, 1f, 0f))
				.Ease(EaseType.EaseInOutExpo)));
			_light2Seq.Insert(.33f, HOTween.To(_light2.transform, 1.33f, new TweenParms().Prop("localPosition", new Vector2(-238f, 12f))
				.Ease(EaseType.EaseInOutExpo)));
		}

		/// <summary>
		/// Restarts both sweeps and then schedules itself again, so the sweep repeats every 10 to
		/// 15 seconds for the life of the object.
		/// </summary>
		private void Light()
		{
			_light1Seq.Restart();
			_light2Seq.Restart();
			FrameCreator.AddDelayedTask(this.Light, Random.Range(10f, 15f), "MainMenu: Light");
		}

		private void OnDestroy()
		{
			_light1Seq.Kill();
			_light2Seq.Kill();
			_clip = null;
		}
	}
}
