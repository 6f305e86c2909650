/*
 * Wires the rotate, delete, sell and cancel buttons under a workshop object's clip to
 * caller-supplied actions and hover highlighting. The constructor finds each button by child name,
 * registers click and hover callbacks, and dims each background to alpha 0.8; hovering raises it
 * to 1 and leaving restores 0.8. Delete and sell each hold a single action that its setter
 * replaces, while rotate is an event that several handlers can join or leave. The sell container
 * stays hidden until ShowSellButton, and the whole clip is hidden in workshop play mode.
 */
using System;
using UnityEngine;
using App.View;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Workshop;

public class UOjButtonsControll
{
    #region Private_variables
    /// <summary>
    /// Root object whose children are searched by name and which Show turns on and off.
    /// </summary>
    public GameObject clip;
    private ButtonReciever _rotateButtton;
    private ButtonReciever _deleteButton;
    private tk2dBaseSprite _rotateBg;
    private tk2dBaseSprite _deleteBg;
    private Action _deleteAction;
    private Action _rotateAction;
    #endregion

    #region Sell_button
    private ButtonReciever _sellButton;
    private Action _sellAction;
    private tk2dBaseSprite _sellBg;
    private tk2dBaseSprite _cancelBg;
    private GameObject sellButtonContainer;
    private GameObject sellButtonGO;
    private GameObject cancelButtonGO;
    private ButtonReciever _cancelButton;
    private TKText _sellButtonText;
    #endregion
    #region Constructors
    /// <summary>
    /// The rotate, delete, sell and cancel buttons are optional; a missing one leaves its fields
    /// null. Each button that is found needs a "Background" child with a tk2dBaseSprite.
    /// </summary>
    public UOjButtonsControll(GameObject Clip)
    {
        clip = Clip;
        var rightButton = GOManager.GetChildByName(clip, "RotateButton");
        var leftbutton = GOManager.GetChildByName(clip, "DeleteButton");
        if (rightButton != null)
        {
            _rotateButtton = rightButton.GetComponent<ButtonReciever>();
            _rotateBg = GOManager.GetChildByName(rightButton, "Background").GetComponent<tk2dBaseSprite>();
            _rotateButtton.SetAction(RotateClickAction);
            _rotateButtton.SetHoverEnter(RotateHoverEnterAction);
            _rotateButtton.SetHoverExit(RotateHoverExitAction);
            _rotateBg.color = new Color(_rotateBg.color.r, _rotateBg.color.g, _rotateBg.color.b, 0.8f);
        }
        if (leftbutton != null)
        {
            _deleteButton = leftbutton.GetComponent<ButtonReciever>();
            _deleteBg = GOManager.GetChildByName(leftbutton, "Background").GetComponent<tk2dBaseSprite>();
            _deleteButton.SetAction(DeleteClickAction);
            _deleteButton.SetHoverEnter(DeleteHoverEnterAction);
            _deleteButton.SetHoverExit(DeleteHoverExitAction);
            _deleteBg.color = new Color(_deleteBg.color.r, _deleteBg.color.g, _deleteBg.color.b, 0.8f);
        }
        // The sell and cancel buttons are looked up inside the container named SellButton, which
        // holds its own inner SellButton child.
        sellButtonContainer = GOManager.GetChildByName(clip, "SellButton");
        sellButtonGO = GOManager.GetChildByName(sellButtonContainer, "SellButton");
        cancelButtonGO = GOManager.GetChildByName(sellButtonContainer, "CancelButton");
        if (sellButtonGO != null)
        {
            _sellButton = sellButtonGO.GetComponent<ButtonReciever>();
            _sellBg = GOManager.GetChildByName(sellButtonGO, "Background").GetComponent<tk2dBaseSprite>();
            _sellButton.SetAction(SellClickAction);
            _sellButton.SetHoverEnter(SellHoverEnterAction);
            _sellButton.SetHoverExit(SellHoverExitAction);
            _sellBg.color = new Color(_sellBg.color.r, _sellBg.color.g, _sellBg.color.b, 0.8f);
            _sellButtonText = new TKText(GOManager.GetChildByName(sellButtonGO, "Text"), false);
        }
        if (cancelButtonGO != null)
        {
            _cancelButton = cancelButtonGO.GetComponent<ButtonReciever>();
            _cancelBg = GOManager.GetChildByName(cancelButtonGO, "Background").GetComponent<tk2dBaseSprite>();
            _cancelButton.SetAction(CancelClickAction);
            _cancelButton.SetHoverEnter(CancelHoverEnterAction);
            _cancelButton.SetHoverExit(CancelHoverExitAction);
            _cancelBg.color = new Color(_cancelBg.color.r, _cancelBg.color.g, _cancelBg.color.b, 0.8f);
        }
        sellButtonContainer.SetActive(false);
        Show(!GameController.Instance.IsWorkshopPlayMode);
    }
    #endregion
    #region Public_methods
    /// <summary>
    /// Cancel only hides the sell container; it runs no caller action.
    /// </summary>
    private void CancelClickAction()
    {
        HideSellButton();
    }

    /// <summary>
    /// Null when the container has no inner SellButton.
    /// </summary>
    public ButtonReciever GetButtonSell()
    {
        return _sellButton;
    }

    private void DeleteHoverEnterAction()
    {
        _deleteBg.color = new Color(_deleteBg.color.r, _deleteBg.color.g, _deleteBg.color.b, 1f);
    }
    private void DeleteHoverExitAction()
    {
        _deleteBg.color = new Color(_deleteBg.color.r, _deleteBg.color.g, _deleteBg.color.b, 0.8f);
    }
    private void RotateHoverEnterAction()
    {
        _rotateBg.color = new Color(_rotateBg.color.r, _rotateBg.color.g, _rotateBg.color.b, 1f);
    }
    private void RotateHoverExitAction()
    {
        _rotateBg.color = new Color(_rotateBg.color.r, _rotateBg.color.g, _rotateBg.color.b, 0.8f);
    }
    private void SellHoverEnterAction()
    {
        _sellBg.color = new Color(_sellBg.color.r, _sellBg.color.g, _sellBg.color.b, 1f);
    }
    private void CancelHoverExitAction()
    {
        _cancelBg.color = new Color(_cancelBg.color.r, _cancelBg.color.g, _cancelBg.color.b, 0.8f);
    }
    private void CancelHoverEnterAction()
    {
        _cancelBg.color = new Color(_cancelBg.color.r, _cancelBg.color.g, _cancelBg.color.b, 1f);
    }
    private void SellHoverExitAction()
    {
        _sellBg.color = new Color(_sellBg.color.r, _sellBg.color.g, _sellBg.color.b, 0.8f);
    }
    /// <summary>
    /// Does nothing until SetActionDelete has supplied an action.
    /// </summary>
    private void DeleteClickAction()
    {
        if (_deleteAction != null)
            _deleteAction();
    }
    public void SellClickAction()
    {
        if (_sellAction != null)
            _sellAction();
    }
    /// <summary>
    /// Ignored while any workshop item is being dragged.
    /// </summary>
    private void RotateClickAction()
    {
        if (!WorkshopSceneItemController.IsAnyDragObject() && OnRotate != null)
            OnRotate();
    }

    public void Show(bool state)
    {
        clip.SetActive(state);
    }
    /// <summary>
    /// Replaces any previous delete action; passing null makes the button do nothing.
    /// </summary>
    public void SetActionDelete(Action action)
    {
        _deleteAction = action;
    }
    /// <summary>
    /// Each call adds one more subscriber, so add and remove calls must be paired to avoid running
    /// a handler twice.
    /// </summary>
    public void AddActionRotate(Action action)
    {
        OnRotate += action;
    }
    public void RemoveActionRotate(Action action)
    {
        OnRotate -= action;
    }
    public void SetActionSell(Action action)
    {
        _sellAction = action;
    }
    /// <summary>
    /// Requires the inner SellButton child, since its text object is created only when that child
    /// exists.
    /// </summary>
    public void ShowSellButton(string text)
    {
        sellButtonContainer.SetActive(true);
        _sellButtonText.SetText(text, false);
    }
    public void HideSellButton()
    {
        sellButtonContainer.SetActive(false);
    }
    #endregion
    #region Events
    /// <summary>
    /// The event is private, so handlers join or leave only through AddActionRotate and
    /// RemoveActionRotate.
    /// </summary>
    private event Action OnRotate;
    #endregion
}
