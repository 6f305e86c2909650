/*
 * Shows kill and maximum counts as digit sprites plus padded text meshes, and flashes a knife
 * background. The digit array, text meshes and counters are static, so the static setters work
 * without an instance but write to whatever those fields currently hold. Each text setter returns
 * early while its mesh is null. IncreaseTotalNpcCountAndUpdateGui adds to the running total and
 * routes it through SetNpcCount, which fills the digit slots and then the text. FixedUpdate drives
 * the knife flash as a two-phase state machine on two flags.
 */
using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.SpriteManager;
using Assets.Scripts.Npc;
using Assets.Scripts.Utilites.Addons;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
	public class ScoreGui : MonoBehaviour
	{
		private tk2dBaseSprite[] digits;
		private tk2dSprite _knifeBg;
		/// <summary>
		/// Slots 0 and 1 hold the tens and units of the kill count, and slots 3 and 4 hold those of
		/// the maximum; slot 2 is not written here.
		/// </summary>
		private static tk2dBaseSprite[] countDigits;
		private static int _npcStartCount;
		private static int _totalNpcCount;
		private bool _isinit;
		private bool _fadeKnifeRed;
		private bool _fadeKnifeGoBack;
		private int _digitCount = 5;

		private List<TimerCustom> _timerList = new List<TimerCustom>();

		private static tk2dTextMesh scoreTitleText;
		private static tk2dTextMesh scoreTitleShadow;
		private static tk2dTextMesh scoreText;
		private static tk2dTextMesh scoreShadow;

		private static tk2dTextMesh killsTitleText;
		private static tk2dTextMesh killsTitleShadow;
		private static tk2dTextMesh killsText;
		private static tk2dTextMesh killsShadow;

		private static tk2dTextMesh maxText;
		private static tk2dTextMesh maxShadow;

		/// <summary>
		/// Zeroes both static counters; the digit sprites and texts keep their last values until
		/// the next SetNpcCount.
		/// </summary>
		public static void ResetCounter()
		{
			_npcStartCount = 0;
			_totalNpcCount = 0;
		}

		public void UpdateNpcCount()
		{
		}

		/// <summary>
		/// A negative count skips the kill digits and text, and an all of zero or below skips the
		/// max part, so callers can update one side alone. Only one- and two-digit values reach the
		/// sprites; a value of 100 or more leaves them unchanged but still reaches the text setter.
		/// </summary>
		public static void SetNpcCount(int count, int all = 0)
		{
			if (count >= 0)
			{
				string txt = count.ToString();
				int len = txt.Length;
				switch (len)
				{
					// Example: count 7 gives "7", so only slot 1 changes and slot 0 keeps its old
					// digit; SetKills then shows "07".
					case 1:
						countDigits[1].SetSprite((int)txt[0]);
						break;
					case 2:
						countDigits[0].SetSprite((int)txt[0]);
						countDigits[1].SetSprite((int)txt[1]);
						break;
				}
				SetKills(txt);
			}

			if (all > 0)
			{
				// The max slots are filled from all, which SetMax also receives.
				string txt = all.ToString();
				switch (all.ToString().Length)
				{
					case 1:
						countDigits[4].SetSprite((int)txt[0]);
						break;
					case 2:
						countDigits[3].SetSprite((int)txt[0]);
						// A two-digit max sets both slot 3 and slot 4.
						if (txt.Length < 2)
						{
							break;
						}
						countDigits[4].SetSprite((int)txt[1]);
						break;
				}
				SetMax(all.ToString());
			}

		}

		/// <summary>
		/// Example: a total of 9 plus 3 gives 12, so slots 3 and 4 get '1' and '2' and the max text
		/// shows "12". Passing count 0 also rewrites slot 1 and sets the kills text to "00".
		/// </summary>
		public static void IncreaseTotalNpcCountAndUpdateGui(int value)
		{
			_totalNpcCount += value;
			SetNpcCount(0, _totalNpcCount);
		}

		private void FixedUpdate()
		{

			if (_knifeBg != null)
			{
				// Phase one: brightness rises by 0.05 per fixed step and is capped at 0.55, which
				// hands over to phase two; starting from zero this takes about 11 steps.
				if (_fadeKnifeRed)
				{
					HSBColor knifeColor = HSBColor.FromColor(_knifeBg.color);
					knifeColor.b += 0.05f;
					if (knifeColor.b > 0.55f)
					{
						knifeColor.b = 0.55f;
						_fadeKnifeRed = false;
						_fadeKnifeGoBack = true;
					}
					_knifeBg.color = HSBColor.ToColor(knifeColor);
				}
			}
			if (_knifeBg != null)
			{
				if (!_fadeKnifeRed)
				{
					// Phase two: brightness falls by 0.02 per step, about 28 steps from 0.55. At
					// zero the color is set to a fixed near-black Color32 with its own alpha
					// instead of being converted back from HSB. Because the go-back flag stays
					// set, this assignment repeats every step.
					if (_fadeKnifeGoBack)
					{
						HSBColor knifeColor = HSBColor.FromColor(_knifeBg.color);
						knifeColor.b -= 0.02f;
						if (knifeColor.b <= 0.0f)
						{
							knifeColor.b = 0.0f;
							_knifeBg.color = new Color32(3, 0, 0, 226);
						}
						else
						{
							_knifeBg.color = HSBColor.ToColor(knifeColor);
						}
					}
				}
			}
		}

		public void UpdateScore()
		{
			if (!_isinit)
			{
				return;
			}
		}

		/// <summary>
		/// Left-pads to four characters: "7" becomes "0007", "42" becomes "0042" and "123" becomes
		/// "0123", while four or more characters pass unchanged. The shadow mesh gets the same
		/// text, and Commit is called on each mesh to rebuild it.
		/// </summary>
		private static void SetScore(string count = "0000")
		{

			if (scoreText == null)
			{
				return;
			}

			var txt = count;
			if (count.Length < 2)
			{
				txt = "000" + count;
			}
			else if (count.Length < 3)
			{
				txt = "00" + count;
			}
			else if (count.Length < 4)
			{
				txt = "0" + count;
			}

			scoreText.text = txt;
			scoreText.Commit();

			scoreShadow.text = txt;
			scoreShadow.Commit();
		}

		/// <summary>
		/// Pads to two characters, so "5" becomes "05"; longer text is kept as is.
		/// </summary>
		private static void SetKills(string count = "00")
		{


			if (killsText == null)
			{
				return;
			}
			var txt = count;
			if (count.Length < 2)
			{
				txt = "0" + count;
			}

			killsText.text = txt;
			killsText.Commit();

			killsShadow.text = txt;
			killsShadow.Commit();
		}


		/// <summary>
		/// Uses the same two-character padding as SetKills, applied to the max text and its shadow.
		/// </summary>
		private static void SetMax(string count = "00")
		{

			if (maxText == null)
			{
				return;
			}

			var txt = count;
			if (count.Length < 2)
			{
				txt = "0" + count;
			}

			maxText.text = txt;
			maxText.Commit();

			maxShadow.text = txt;
			maxShadow.Commit();
		}

	}
}
