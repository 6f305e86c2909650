/*
 * Builds the feedback window from the CommentWindow prefab, wires its email and comment fields and
 * its Close and Send buttons, and on Send packs the typed text together with device and screen
 * details into one string for the server. Init must run first, since it creates the panel and
 * every field and button the click handlers use. Both handlers hide the window through
 * WindowsController's CommentWindow instance, and Send hands the text to ServerRequest only once
 * hiding has finished. The nested Field class wraps one labelled NGUI input found by child names.
 */
using System.Text;
using App.Server;
using Assets.Scripts.Core;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Workshop;
using Assets.Scripts.Workshop.Windows;
using UnityEngine;

namespace Assets.Scripts.Windows.CommentWindow
{
    public class CommentWindow : WindowBase
    {
        private ButtonBase _closeButton;
        private ButtonBase _sendButton;
        private Field _email;
        private Field _comment;
        private UILabel _titleLabel;

        public WindowBase Init(WindowsController.WindowTidE windowtid)
        {
            GameObject nguiRoot = GameObject.FindGameObjectWithTag("NguiRoot");
            UIPanel panel =
            NGUITools.AddChild(nguiRoot, Resources.Load<GameObject>("Windows/MainMenu/CommentWindow")).GetComponent<UIPanel>();
            base.Init(panel, windowtid);
            GameObject dataGroup = GOManager.GetChildByName(DragContent.gameObject, "DataGroup");
            GameObject emailParent = GOManager.GetChildByName(dataGroup, "Email");
            GameObject commentParent = GOManager.GetChildByName(dataGroup, "Comment");

            _email = new Field(emailParent);
            _email.SetLabel(Lang.Transl("Your e-mail:"));
            _email.SetSaveInputValue(Lang.Transl("email optional"));

            _comment = new Field(commentParent);
            _comment.SetLabel(Lang.Transl("Your comment:"));
            _comment.SetSaveInputValue(Lang.Transl("write your comment here"));

            GameObject closeButton = GOManager.GetChildByName(DragContent.gameObject, "CloseButton");
            _closeButton = AddButton(closeButton.GetComponent<UIButton>(),
                 new System.Action(CloseButtonClick), "button");

            GameObject sendButton = GOManager.GetChildByName(DragContent.gameObject, "SendButton");
            _sendButton = AddButton(sendButton.GetComponent<UIButton>(),
                 new System.Action(SendButtonClick), "button");
            _sendButton.SetLabel(Lang.Transl("SEND"));

            _titleLabel = GOManager.GetChildByName(DragContent.cachedGameObject,
                "TitleLabel").GetComponent<UILabel>();
            var partyName = Lang.Transl("Leave comment");
            // Any line breaks in the translated title are replaced by single spaces before it is
            // shown.
            partyName = partyName.Replace(System.Environment.NewLine, " ");
            _titleLabel.text = partyName;

            SetPosition(new Vector2(-500, 340));
            return this;
        }

        private void SendButtonClick()
        {
            // Lines are joined with \n: sender email, comment, then device model, system memory
            // size, device name, graphics device name and vendor, and the current screen
            // resolution.
            var textInfo = new StringBuilder();
            textInfo.Append(" From: ").Append(_email.GetInputValue()).Append("\nComment: ")
                .Append(_comment.GetInputValue()).Append("\n").Append(SystemInfo.deviceModel).Append("\n")
                .Append(SystemInfo.systemMemorySize).Append("\n")
                .Append(SystemInfo.deviceName).Append("\n").Append(SystemInfo.graphicsDeviceName).Append("\n")
                .Append(SystemInfo.graphicsDeviceVendor).Append("\n").Append(Screen.currentResolution);
            var sysInfo = textInfo.ToString();

            // The text is captured before hiding; the request field is set and sent only in the
            // hide callback, and comment must be assigned before SendComment is called.
            WindowsController.Instance.CommentWindow.HideOutWindow(() =>
            {
                ServerRequest.Instance.comment = sysInfo;
                ServerRequest.SendComment();
            });
        }

        private void CloseButtonClick()
        {
            WindowsController.Instance.CommentWindow.HideOutWindow(null);
        }

        private class Field
        {
            public GameObject cachedGameobject;
            private UIInput _input;
            private UILabel _label;

            /// <summary>
            /// Expects children named Input and Label under the given object, each carrying the
            /// matching NGUI component.
            /// </summary>
            public Field(GameObject cachedGameobject)
            {
                this.cachedGameobject = cachedGameobject;
                _input = GOManager.GetChildByName(cachedGameobject, "Input").GetComponent<UIInput>();
                _label = GOManager.GetChildByName(cachedGameobject, "Label").GetComponent<UILabel>();
            }
            public void SetLabel(string value)
            {
                _label.text = value;
            }

            public void SetInputValue(string value)
            {
                _input.value = value;
            }

            public string GetInputValue()
            {
                return _input.value;
            }

            /// <summary>
            /// Writes to the input's label text and not to _input.value, so GetInputValue does not
            /// return this text.
            /// </summary>
            public void SetSaveInputValue(string value)
            {
                _input.label.text = value;
            }
        }
    }
}
