/*
 * Makes one warning line from a list-entry object and writes the localized message for its kind
 * into the Label child once, when it is constructed.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using UnityEngine;

/// <summary>
/// One line of the editor's warning window: the message for a problem found in the level.
/// </summary>
public class WarningItem
{
    public enum MessageTidE
    {
        TrackWithSameName,
        NoItemsOnLevel
    }

    public GameObject Clip;
    public MessageTidE MessageTid;

    public WarningItem(GameObject clip, MessageTidE messageTid)
    {
        Clip = clip;
        MessageTid = messageTid;
        GOManager.GetChildByName(Clip, "Label").GetComponent<UILabel>().text = GetText(messageTid);
    }

    /// <summary>
    /// Any kind other than TrackWithSameName gets the text about placing items, NoItemsOnLevel
    /// included.
    /// </summary>
    private static string GetText(MessageTidE messageTid)
    {
        switch (messageTid)
        {
            case MessageTidE.TrackWithSameName:
                return Lang.Transl("A track with this name already exists");
            default:
                return Lang.Transl("Place some items on the level");
        }
    }

    public void Destruct()
    {
        NGUITools.Destroy(Clip);
    }
}
