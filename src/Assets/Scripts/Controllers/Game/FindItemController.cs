/*
 * Plays a found-item popup. Init builds the popup once from the "Gui/FoundItem" resource and hides
 * it. Show loads the item's prefab into the item container and, when an item template exists,
 * queues a chain on one shared TaskExecutor. The chain is ShowItemIcon (a fade-in and a 0.5 s
 * drop), then ShakeItemContainer, then the letter-by-letter title from PrintText, then Hide, which
 * fades the popup out and empties the container. Init must run before Show, and Destruct destroys
 * what Init created.
 */
using System;
using UnityEngine;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Effects;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Item;
using Holoville.HOTween;

namespace Assets.Scripts.Controllers.Game
{
    public class FindItemController : MonoBehaviour
    {
        #region Privates 

        /// <summary>
        /// Runs the queued steps and pauses in order; every stage of a showing appends to this one
        /// executor.
        /// </summary>
        private readonly TaskExecutor _taskExecutor = new TaskExecutor();
        private GameObject _clip;
        private GameObject _itemContainer;
        private tk2dTextMesh _itemTitle;
        private string _text;

        #endregion

        public void Init()
        {
            _clip = GOManager.LoadFromResources("Gui/FoundItem");
            _clip.SetActive(false);
            _itemTitle = GOManager.GetChildByName(_clip, "ItemTitle").GetComponent<tk2dTextMesh>();
            _itemContainer = GOManager.GetChildByName(_clip, "ItemContainer");
            _itemContainer.SetActive(false);
            SetItemTitle(string.Empty);
            GOManager.SetParent(GameController.Instance.GuiContainer, _clip);
            GOManager.SetZ(_clip, 0, true);
            _clip.transform.localScale = Vector3.one;
        }

        private void SetItemTitle(string title)
        {
            _itemTitle.text = title.ToUpper();
            _itemTitle.Commit();
        }

        public void Show(ItemTemplate.ItemTidE tid)
        {
            _clip.SetActive(true);
            // The prefab path is "Items/" followed by the enum name of tid.
            var item = GOManager.LoadFromResources("Items/" + tid);
            GOManager.SetParent(_itemContainer, item);
            GOManager.SetX(item, 0, true);
            GOManager.SetY(item, 0, true);
            GOManager.SetZ(item, -0.0001f, true);
            GameObject itemNormal = GOManager.GetChildByName(item, "Normal");
            if (itemNormal != null)
            {
                tk2dBaseSprite sprite = itemNormal.GetComponent<tk2dBaseSprite>();
                sprite.scale = Vector3.one;
            }
            ItemTemplate itemTemplate = ItemTemplateList.Instance.GetItemByTid(tid);
            // Without a template nothing is queued, so the title stays empty and Hide is never
            // scheduled.
            if (itemTemplate != null)
            {
                _text = itemTemplate.GetItemTitle().ToUpper();
                StartShowItem();
            }
        }

        public void Hide()
        {
            var hideEffect = new Alpha(_clip);
            hideEffect.SetAlpha(1);
            hideEffect.OnFadeOut = delegate
                {
                    hideEffect.Destruct();
                    if (_clip != null)
                    {
                        _clip.SetActive(false);
                    }
                    // Puts the container back at the point the relative drop in ShowItemIcon
                    // starts from; from here the drop takes it from (-112, 65) to (-112, 25).
                    _itemContainer.transform.localPosition = new Vector3(-112, 65, 0);
                    _itemTitle.text = string.Empty;
                    _itemTitle.Commit();
                    // Removes the loaded item prefab so the next Show starts with an empty
                    // container.
                    GOManager.DestroyAllChilds(_itemContainer);
                };
            hideEffect.FadeOut(0, 20, 150);
        }

        public void Destruct()
        {
            _itemTitle = null;
            GOManager.Destroy(_itemContainer);
            GOManager.Destroy(_clip);
        }

        private void StartShowItem()
        {
            // Cleaning first matters when Show is called again before the previous chain reaches
            // Hide.
            _taskExecutor.Clean();
            _taskExecutor.AddInstantTask(new TaskAction(ShowItemIcon));
        }

        public void PrintText()
        {
            _itemTitle.text = string.Empty;
            // Relies on _text already being set, and upper-cased, by Show.
            string text = _text;
            // Leaves room for the whole title plus one character.
            _itemTitle.maxChars = text.Length + 1;
            // Queues one prefix for each length. For "KEY" the label shows "K", "KE" and "KEY",
            // each followed by a pause of 5; then the full text is held for 10 before Hide.
            for (int i = text.Length, j = 1; j <= i; j++)
            {
                _taskExecutor.AddInstantTask(new TaskAction(SetItemTitle, text.Substring(0, j)));
                _taskExecutor.Pause(5);
            }
            _taskExecutor.AddInstantTask(new TaskAction(SetItemTitle, text));
            _taskExecutor.Pause(10);
            _taskExecutor.AddInstantTask(new TaskAction(Hide));
        }

        private void ShowItemIcon()
        {
            _itemContainer.SetActive(true);
            var alphaEffect = new Alpha(_itemContainer);
            alphaEffect.SetAlpha(0);
            alphaEffect.OnFadeIn = delegate
                {
                    alphaEffect.Destruct();
                };
            alphaEffect.FadeIn(1, 15, true);
            // The true flag makes the move relative, 40 units down from the current local
            // position; the shake is queued only when this tween completes.
            HOTween.To(_itemContainer.transform, 0.5f, new TweenParms()
                .Prop("localPosition", new Vector3(0, -40, 0), true)
                .Ease(EaseType.EaseInCubic)
                .OnComplete(ShakeItemContainer));
        }

        private void ShakeItemContainer()
        {
            // The loop runs once: up 2, pause, down 2, pause, so the container ends where the drop
            // left it.
            for (int i = 0; i < 1; i++)
            {
                _taskExecutor.AddInstantTask(new TaskAction(TweenTo));
                _taskExecutor.Pause(5);
                _taskExecutor.AddInstantTask(new TaskAction(TweenFro));
                _taskExecutor.Pause(5);
            }
            _taskExecutor.AddInstantTask(new TaskAction(PrintText));
        }

        private void TweenTo()
        {
            _itemContainer.transform.localPosition = new Vector3(_itemContainer.transform.localPosition.x, _itemContainer.transform.localPosition.y + 2, _itemContainer.transform.localPosition.z);
        }

        private void TweenFro()
        {
            _itemContainer.transform.localPosition = new Vector3(_itemContainer.transform.localPosition.x, _itemContainer.transform.localPosition.y - 2, _itemContainer.transform.localPosition.z);
        }
    }
}
