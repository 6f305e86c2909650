/*
 * Shows a coloured sliced-sprite overlay sized to a collider, created as a child of a given UI
 * parent. isInit becomes true only when both the prefab and its sprite component are found, and
 * every method except Show and Destruct returns early otherwise. SetColor shows the overlay for
 * any colour other than white and hides it for white.
 */
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

public class ItemViewFlow
{
    public GameObject clip;
    public bool isInit;

    private string path = "Items/ItemViewFlow";

    private tk2dSlicedSprite _slicedSprite;

    public ItemViewFlow(GameObject parent)
    {
        var prefab = Resources.Load(path) as GameObject;
        if (prefab == null)
        {
            return;
        }
        clip = NGUITools.AddChild(parent, prefab);
        _slicedSprite = clip.GetComponent<tk2dSlicedSprite>();
        if (_slicedSprite == null)
        {
            return;
        }
        // Starts hidden until SetColor is given a non-white colour.
        Show(false);
        isInit = true;
    }

    public void SetSize(Collider collider)
    {
        if (!isInit || collider == null)
        {
            return;
        }
        var center = collider.bounds.center;
        var size = collider.bounds.size;
        clip.transform.position = center;
        // Z is forced to -0.2 after moving to the collider centre, since the position alone would
        // carry the collider's Z.
        clip.SetZ(-0.2f);
        _slicedSprite.dimensions = size;
    }

    public void SetSizeDefault()
    {
        if (!isInit)
        {
            return;
        }
        clip.transform.position = Vector3.zero;
        _slicedSprite.dimensions = Vector3.zero;
        clip.SetZ(-0.2f);
    }

    public void SetColor(Color color)
    {
        if (!isInit)
        {
            return;
        }
        if (color != Color.white)
        {
            _slicedSprite.color = color;
            Show(true);
        }
        else
        {
            Show(false);
        }
    }

    public void Show(bool state)
    {
        clip.SetActive(state);
    }

    public void Destruct()
    {
        _slicedSprite = null;
        NGUITools.Destroy(clip);
    }
}
