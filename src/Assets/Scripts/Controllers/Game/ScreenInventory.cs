/*
 * Keeps one icon object per item type in a vertical column under the GUI container's
 * ScreenInventory child. Init must run first, because adding an item parents it to that container.
 * AddItemToScreenInventory loads the icon prefab by type and stores it hidden, and RearrangeItems
 * lays out the whole column again after each add or remove. The other methods look items up by
 * type and adjust the Normal sprite's color, the Required highlight and the ReloadBar animation.
 * Highlight effects are chains of Alpha fades, where each fade's OnFadeOut callback ends that
 * fader and starts the next step.
 */
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Item;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Controllers.Game
{
    public class ScreenInventory : MonoBehaviour
    {

        private GameObject screenInventory;
        /// <summary>
        /// Maps each item type to its icon instance; the column is laid out in this dictionary's
        /// enumeration order.
        /// </summary>
        private Dictionary<ItemTemplate.ItemTidE, GameObject> myDictionary = new Dictionary<ItemTemplate.ItemTidE, GameObject>();
        /// <summary>
        /// Holds the reload bars that have already been moved right, so RearrangeItems applies the
        /// offset to each bar only once.
        /// </summary>
        private HashSet<GameObject> shiftedReloadBars = new HashSet<GameObject>();
        private int curCount = 0;

        public void Init()
        {
            screenInventory = GOManager.GetChildByName(GameController.Instance.GuiContainer, "ScreenInventory");
        }


        public void AddItemToScreenInventory(ItemTemplate.ItemTidE tid)
        {
            // A new instance is loaded on every call; when the type is already present, the stored
            // instance is kept and the new one is not tracked here.
            GameObject item = GOManager.LoadFromResources("Items/" + tid, null);
            tk2dBaseSprite sprite = GOManager.GetChildByName(item, "Normal").GetComponent<tk2dBaseSprite>();

            // Icons start hidden, and ShowItem makes one visible.
            item.SetActive(false);

            // Add item to Dictionary
            if (!myDictionary.ContainsKey(tid))
            {
                myDictionary.Add(tid, item);
            }

            RearrangeItems();
        }

        public void ShowItem(ItemTemplate.ItemTidE requiredTid)
        {
            // This scan over the keys behaves like a direct lookup and does nothing when the type
            // is absent. Showing an item also resets its reload bar to full.
            foreach (ItemTemplate.ItemTidE tid in myDictionary.Keys)
            {
                if (tid.Equals(requiredTid))
                {
                    GameObject item = myDictionary[tid];
                    item.SetActive(true);
                    ChangeReloadBar(item, "Ready100");
                }
            }
        }

        /// <summary>
        /// Returns the world-space position. An absent type yields the zero vector, which callers
        /// cannot tell apart from an icon at the origin.
        /// </summary>
        public Vector3 getGlobalPosition(ItemTemplate.ItemTidE requiredTid)
        {
            foreach (ItemTemplate.ItemTidE tid in myDictionary.Keys)
            {
                if (tid.Equals(requiredTid))
                {
                    GameObject item = myDictionary[tid];
                    return item.transform.position;
                }
            }
            return new Vector3(0, 0, 0);
        }

        public void LockItem(ItemTemplate.ItemTidE tid)
        {
            if (myDictionary.ContainsKey(tid))
            {
                GameObject item = myDictionary[tid];
                tk2dBaseSprite sprite = GOManager.GetChildByName(item, "Normal").GetComponent<tk2dBaseSprite>();
                // Alpha 120 of 255 dims the icon to about 47 percent opacity while keeping its
                // color.
                sprite.color = new Color32(255, 255, 255, 120);
            }
        }

        public void UnlockItem(ItemTemplate.ItemTidE tid)
        {
            if (myDictionary.ContainsKey(tid))
            {
                GameObject item = myDictionary[tid];
                // Unlocking also resets the reload bar to the full animation before restoring
                // opacity.
                ChangeReloadBar(item, "Ready100");
                tk2dBaseSprite sprite = GOManager.GetChildByName(item, "Normal").GetComponent<tk2dBaseSprite>();
                sprite.color = new Color32(255, 255, 255, 255);
            }
        }

        /// <summary>
        /// Lays icons out top to bottom, each slot 12 units lower: index 0 at y 0, index 1 at -12,
        /// index 2 at -24. Scales and the Required tint are reset on every pass, so calling this
        /// again after a fade restores those values.
        /// </summary>
        private void RearrangeItems()
        {
            int currentItem = 0;
            foreach (ItemTemplate.ItemTidE tid in myDictionary.Keys)
            {
                GameObject item = myDictionary[tid];
                float distanceFromCenter = currentItem * 12 * -1;
                GOManager.SetParent(screenInventory, item, true);
                GOManager.SetY(item.gameObject, distanceFromCenter, true);
                tk2dBaseSprite itemSprite = GOManager.GetChildByName(item, "Normal").GetComponent<tk2dBaseSprite>();
                tk2dBaseSprite itemRequired = GOManager.GetChildByName(item, "Required").GetComponent<tk2dBaseSprite>();
                itemSprite.scale = new Vector3(1, 1, 1);
                itemRequired.scale = new Vector3(1, 1, 1);
                // Sets the Required highlight tint to yellow at alpha 150.
                itemRequired.color = new Color32(255, 242, 0, 150);
                // Items without a ReloadBar child are laid out without one.
                GameObject reloadbar = GOManager.GetChildByName(item, "ReloadBar");
                if (reloadbar != null)
                {
                    tk2dBaseSprite reloadbarSprite = reloadbar.GetComponent<tk2dBaseSprite>();
                    reloadbarSprite.scale = new Vector3(1f, 1f, 1f);
                    // Moves the reload bar 8 units right of its prefab position, only once per bar,
                    // so repeated rearranges leave it in place.
                    if (shiftedReloadBars.Add(reloadbar))
                    {
                        GOManager.SetX(reloadbarSprite.gameObject, reloadbarSprite.transform.localPosition.x + 8f, true);
                    }
                }
                currentItem += 1;
            }
        }

        public void RemoveItem(ItemTemplate.ItemTidE tid)
        {
            if (myDictionary.ContainsKey(tid))
            {
                GameObject item = myDictionary[tid];
                // The entry is removed before the rearrange, so the remaining icons are indexed
                // again and the gap closes; for example, an icon at index 2 moves to index 1, at y
                // -12.
                myDictionary.Remove(tid);
                GOManager.Destroy(item);
                item = null;
            }
            // This runs even when the type was not present.
            GOManager.DeactivateAllChilds(screenInventory);
            RearrangeItems();
        }

        public void RemoveAllItems()
        {
            // Destroying inside the loop works because the dictionary itself is not modified.
            // Clear waits until after the loop, since changing a Dictionary during foreach throws
            // InvalidOperationException.
            foreach (ItemTemplate.ItemTidE tid in myDictionary.Keys)
            {
                GameObject item = myDictionary[tid];
                GOManager.Destroy(item);
                item = null;
            }
            GOManager.DeactivateAllChilds(screenInventory);
            myDictionary.Clear();
        }

        /// <summary>
        /// The reload bar switches to Ready0 at once, while the highlight fades from 0.4 up to 0.7
        /// and back to 0. onComplete runs only after the last fade and is invoked directly, so it
        /// must not be null.
        /// </summary>
        public void AnimateUseItem(ItemTemplate.ItemTidE tid, Action onComplete)
        {
            if (myDictionary.ContainsKey(tid))
            {
                GameObject item = myDictionary[tid];
                tk2dBaseSprite itemRequired = GOManager.GetChildByName(item, "Required").GetComponent<tk2dBaseSprite>();
                FadeInOnUseRequiredItemHighLight(itemRequired, onComplete);
                ChangeReloadBar(item, "Ready0");
            }
        }

        /// <summary>
        /// Flashes the highlight from 0.4 to 0.7, then fades the whole icon from 1 to 0 and
        /// deactivates it. The entry stays in the dictionary and keeps its slot in the column.
        /// </summary>
        public void AnimateAndRemoveUseItem(ItemTemplate.ItemTidE tid)
        {
            if (myDictionary.ContainsKey(tid))
            {
                GameObject item = myDictionary[tid];
                tk2dBaseSprite itemRequired = GOManager.GetChildByName(item, "Required").GetComponent<tk2dBaseSprite>();
                FadeInOnUseAndRemoveRequiredItemHighLight(itemRequired, item);
            }
        }

        public void HighLightItem(ItemTemplate.ItemTidE tid)
        {
            if (myDictionary.ContainsKey(tid))
            {
                GameObject item = myDictionary[tid];
                tk2dBaseSprite itemRequired = GOManager.GetChildByName(item, "Required").GetComponent<tk2dBaseSprite>();
                FadeInRequiredItemHighLight(itemRequired);
            }
        }

        public void HideHighLightItem(ItemTemplate.ItemTidE tid)
        {
            if (myDictionary.ContainsKey(tid))
            {
                GameObject item = myDictionary[tid];
                tk2dBaseSprite itemRequired = GOManager.GetChildByName(item, "Required").GetComponent<tk2dBaseSprite>();
                FadeOutRequiredItemHighLight(itemRequired);
            }
        }

        /// <summary>
        /// Fades the highlight from 0 up to 0.4, with the first FadeOut argument acting as the
        /// target alpha. The final color alpha of 102 equals 0.4 of 255, so the color set after the
        /// fader ends matches where the fade stopped.
        /// </summary>
        private void FadeInRequiredItemHighLight(tk2dBaseSprite required)
        {
            required.gameObject.SetActive(true);
            var alpha = new Alpha(required.gameObject);
            alpha.SetAlpha(0.0);
            alpha.OnFadeOut = () =>
            {
                alpha.Destruct();
                required.color = new Color32(255, 242, 0, 102);
            };
            alpha.FadeOut(0.4f, 5);
        }

        /// <summary>
        /// Fades from 0.4 down to 0 and then hides the highlight object.
        /// </summary>
        private void FadeOutRequiredItemHighLight(tk2dBaseSprite required)
        {

            var alpha = new Alpha(required.gameObject);
            alpha.SetAlpha(0.4);
            alpha.OnFadeOut = () =>
            {
                alpha.Destruct();
                required.gameObject.SetActive(false);
            };
            alpha.FadeOut(0.0, 5);
        }

        private void FadeInOnUseRequiredItemHighLight(tk2dBaseSprite required, Action onComplete)
        {
            required.gameObject.SetActive(true);
            var alpha = new Alpha(required.gameObject);
            alpha.SetAlpha(0.4);
            alpha.OnFadeOut = () =>
            {
                alpha.Destruct();
                FadeOutOnUseRequiredItemHighLight(required, onComplete);
            };
            alpha.FadeOut(0.7f, 5);
        }

        /// <summary>
        /// Deactivation and onComplete happen before this fader is destructed, while the other
        /// callbacks destruct first.
        /// </summary>
        private void FadeOutOnUseRequiredItemHighLight(tk2dBaseSprite required, Action onComplete)
        {
            required.gameObject.SetActive(true);
            var alpha = new Alpha(required.gameObject);
            alpha.SetAlpha(0.7);
            alpha.OnFadeOut = () =>
            {
                required.gameObject.SetActive(false);
                onComplete();
                alpha.Destruct();
            };
            alpha.FadeOut(0.0, 5);
        }

        private void FadeInOnUseAndRemoveRequiredItemHighLight(tk2dBaseSprite required, GameObject clip)
        {
            required.gameObject.SetActive(true);
            var alpha = new Alpha(required.gameObject);
            alpha.SetAlpha(0.4);
            alpha.OnFadeOut = () =>
            {
                alpha.Destruct();
                FadeOutOnUseAndRemoveRequiredItemHighLight(clip);
            };
            alpha.FadeOut(0.7f, 5);
        }

        private void FadeOutOnUseAndRemoveRequiredItemHighLight(GameObject clip)
        {
            // This fader works on the whole icon object, not only on the highlight sprite.
            var alpha = new Alpha(clip);
            alpha.SetAlpha(1.0);
            alpha.OnFadeOut = () =>
            {
                alpha.Destruct();
                clip.SetActive(false);
            };
            alpha.FadeOut(0.0, 5);
        }

        /// <summary>
        /// Clears the map and destroys the container. Init must run again before adding items,
        /// because the container reference is null afterwards.
        /// </summary>
        public void Destruct()
        {
            myDictionary.Clear();
            GOManager.Destroy(screenInventory);
            screenInventory = null;
        }

        /// <summary>
        /// Unknown types are ignored; the animation name is passed to ChangeReloadBar unchanged.
        /// </summary>
        public void UpdateReloadBar(ItemTemplate.ItemTidE tid, string animation)
        {
            if (myDictionary.ContainsKey(tid))
            {
                GameObject item = myDictionary[tid];
                ChangeReloadBar(item, animation);
            }
        }

        /// <summary>
        /// Plays the named clip only if the reload bar's animator has it, so an unknown name does
        /// nothing. The ReloadBar child needs a tk2dSpriteAnimator, because GetComponent returns
        /// null otherwise.
        /// </summary>
        private void ChangeReloadBar(GameObject item, string animation = "Ready100")
        {
            GameObject reloadbar = GOManager.GetChildByName(item, "ReloadBar");
            if (reloadbar != null)
            {
                tk2dSpriteAnimator reloadBarNames = reloadbar.GetComponent<tk2dSpriteAnimator>();
                if (reloadBarNames.GetClipByName(animation) != null)
                {
                    reloadBarNames.Play(animation);
                    reloadBarNames.gameObject.SetActive(true);
                }
            }
        }

        public GameObject GetScreenInventory()
        {
            return screenInventory;
        }

    }
}
