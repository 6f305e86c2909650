/*
 * Builds one user row on the win screen. It clones a prefab under the given parent, finds that
 * clone's buttons, labels and sprites by child name, and fills them from the given FriendData. A
 * user with no face gets a randomly picked sprite from the icon's atlas, and that pick is passed
 * to ServerRequest.SetFace with the user's Uid.
 */
using System;
using App.Data;
using App.Server;
using Assets.Scripts.Controllers;
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

namespace Assets.Scripts.Windows.WinScreenWindow
{
    public class TwitchUserItem
    {

        private UIButton mainButton, moneyButton, likeButton;
        private UILabel nameLabel, likeLabel, moneyLabel;
        private UISprite likePadIcon, moneyPadIcon, playerIcon, playerIconBg;
        private FriendData _user;

        public TwitchUserItem(GameObject parent, FriendData user)
        {

            // The prefab is loaded from Resources and added as a child of parent, and every lookup
            // below searches inside this clone.
            var clip = NGUITools.AddChild(parent, Resources.Load<GameObject>("Windows/WinScreenWindow/TwitchUserItem"));
            _user = user;

            mainButton = GOManager.GetChildByName(clip, "MainButton").GetComponent<UIButton>();
            moneyButton = GOManager.GetChildByName(clip, "MoneyButton").GetComponent<UIButton>();
            likeButton = GOManager.GetChildByName(clip, "LikeButton").GetComponent<UIButton>();
            playerIcon = GOManager.GetChildByName(clip, "Icon").GetComponent<UISprite>();
            playerIconBg = GOManager.GetChildByName(clip, "IconBg").GetComponent<UISprite>();
            // The gamepad icons are searched for under their own buttons rather than under the
            // clip root.
            likePadIcon = GOManager.GetChildByName(likeButton.gameObject, "LikeIconGamePad").GetComponent<UISprite>();
            moneyPadIcon = GOManager.GetChildByName(moneyButton.gameObject, "BuyIconGamePad").GetComponent<UISprite>();
            // Each button holds its own child named Label, so the search starts at the owning
            // button to pick the right one.
            nameLabel = GOManager.GetChildByName(mainButton.gameObject, "Label").GetComponent<UILabel>();
            likeLabel = GOManager.GetChildByName(likeButton.gameObject, "Label").GetComponent<UILabel>();
            moneyLabel = GOManager.GetChildByName(moneyButton.gameObject, "Label").GetComponent<UILabel>();

            nameLabel.text = user.Uid.ToUpper();
            moneyLabel.text = SimpleIntConverter.Convert(user.Price.ToString());
            likeLabel.text = SimpleIntConverter.Convert(user.Likes.ToString());
            // Random.Range with int bounds excludes the upper bound, so the index runs from 0 to
            // size - 1 and stays inside the atlas sprite list.
            var name = string.IsNullOrEmpty(user.Face) ? playerIcon.atlas.GetListOfSprites()[UnityEngine.Random.Range(0, playerIcon.atlas.GetListOfSprites().size)] : user.Face;

            // The same empty-face test is repeated so that the server call happens only when the
            // name was picked at random here. An existing face is used as it is.
            if (string.IsNullOrEmpty(user.Face))
            {
                ServerRequest.SetFace(user.Uid, name);
            }
            Debug.Log("faceName : " + name);
            playerIcon.spriteName = name;

            // The money button's handler only writes a log line. The main and like buttons get no
            // click handler here.
            EventDelegate.Add(moneyButton.onClick, () =>
            {
                Debug.Log("Money CLICK");
            });

        }

        /// <summary>
        /// The finalizer only drops the widget references and does not destroy the cloned clip.
        /// </summary>
        ~TwitchUserItem()
        {
            mainButton = null;
            moneyButton = null;
            likeButton = null;
            nameLabel = null;
            likeLabel = null;
            moneyLabel = null;
            likePadIcon = null;
            moneyPadIcon = null;
            playerIcon = null;
            playerIconBg = null;
        }

    }
}
