/*
 * Handles mouse and keyboard input in the workshop editor through a per-frame callback that Init
 * registers and Destruct removes. Each frame it refreshes one input snapshot, runs keyboard
 * shortcuts on the workshop item list, then runs the mouse handler chosen by the current cursor
 * phase, and finally processes queued impulses. The cursor phase is static shared state.
 * SetCursorPhase runs an exit step for the phase being left: ending drags, finishing a tile
 * resize, completing a selection rectangle or hiding a construction gizmo. Init must run before
 * the first update, because it loads the cursor sprite and prepares both rectangles.
 */
namespace Assets.Scripts.Workshop
{
    using System.Collections.Generic;
    using System.Linq;
    using Assets.Scripts.Controllers.Audio;
    using Assets.Scripts.Workshop.FloorManager;
    using Assets.Scripts.Workshop.WallsManager;
    using UnityEngine;

    //класс обработки событий с мыши и клавиатуры
    public class WorkshopInputController
    {
        /// <summary>
        /// MouseEvents has no case for Locked, so while the phase is Locked no mouse handler runs,
        /// though keyboard shortcuts and impulses still do.
        /// </summary>
        public enum CursorPhaseE //фазы состояния курсора
        {
            Free = 0, //свободное перемещение
            Locked = 1,
            Drawing = 2, //выделением области мыши
            Draging = 3, //перетаскивая спрайт
            EditTile = 4, //изменение размера тайла
            ConstructWall = 5, //конструирование стены
            ConstructFloor = 6 //конструирование пола
        }

        public static WorkshopInputController Instance { get { return _instance; } }
        /// <summary>
        /// Created eagerly, but every field except _maxShift and every method is static, so callers
        /// can use the class directly.
        /// </summary>
        private static readonly WorkshopInputController _instance = new WorkshopInputController();

        /// <summary>
        /// Changed through SetCursorPhase, except in DragNewObject, which assigns it directly, so
        /// no exit step runs for the phase that was active there.
        /// </summary>
        private static CursorPhaseE _cursorPhase = CursorPhaseE.Free; //текущие состояние курсора

        private static WorkshopDrawRect _drawRect = new WorkshopDrawRect();
        private static WorkshopDrawTileRect _tileRect = new WorkshopDrawTileRect();
        /// <summary>
        /// Set through SetInputAccess. The mouse flag is read only by FreeMouseEvent. The keyboard
        /// flag gates only the shortcuts after the access check in KeyBoardEvents.
        /// </summary>
        private static bool _canInputMouse = true;
        private static bool _canInputKeyboard = true;
        private static tk2dSprite _cursorSprite;

        private static WorkshopInputData _inputData = new WorkshopInputData();
        private static Ray _ray;
        private float _maxShift;
        /// <summary>
        /// One-shot flag set by SkipUpdateFrame and cleared by the next UpdateControll, which then
        /// returns without reading input or processing impulses.
        /// </summary>
        private static bool _skipUpdate = false;
        private static bool _skipMouseEvent = false;
        private static bool _skipKeyboardEvent = false;

        //инициализация при старте воркшопа
        public static void Init()
        {
            _cursorSprite = Assets.Scripts.Core.GameObjectManager.GOManager.LoadFromResources("Workshop/WSCursor").GetComponent<tk2dSprite>();
            // If a previous session left another phase active, this runs that phase's exit step.
            // If the phase is already Free, nothing happens.
            SetCursorPhase(CursorPhaseE.Free);

            _drawRect.Init();
            _cursorSprite.gameObject.SetActive(false);
            _tileRect.Init();
            _tileRect.HideDrawRect();
            _drawRect.HideDrawRect();

            _canInputMouse = true;
            _canInputKeyboard = true;
            // The update now runs every frame until Destruct removes the same delegate.
            Assets.Scripts.Core.FrameManager.FrameCreator.AddNormal(UpdateControll, 0f);
        }

        public static Vector2 GetMousePosition()
        {
            return _inputData.MousePosition;
        }

        //обработка событий
        static void UpdateControll()
        {
            if (_skipUpdate)
            {
                _skipUpdate = false;
                return;
            }

            // Refreshed once, before both handlers, so keyboard and mouse code read the same
            // frame's state.
            _inputData.UpdateControllData();
           
            KeyBoardEvents();
            MouseEvents();
            // Runs after both handlers, which may add impulses during the frame (drag and tile
            // resize add UpdateTileRectE).
            WorkshopImpulseController.ProcessAllImpulses();
        }

        public static WorkshopInputData GetInputData()
        {
            return _inputData;
        }


        //события мыши
        private static void MouseEvents()
        {
            switch(_cursorPhase)
            {
                case CursorPhaseE.Free:
                    FreeMouseEvent();

                break;
                case CursorPhaseE.Draging:
                    DraggingMouseEvent();
                break;
                case CursorPhaseE.EditTile:
                    DrawTileEvent();
                break;
                case CursorPhaseE.Drawing:
                    DrawingSelectRectEvent();
                break;
                case CursorPhaseE.ConstructWall:
                    DrawingWallMouseEvent();
                break;
                case CursorPhaseE.ConstructFloor:
                    DrawingFloorMouseEvent();
                break;
            }
        }


        //события клавиатуры
        private static void KeyBoardEvents()
        {
            //переворот объектов пробелом
            if (_inputData.SpaceHit)
            {
                // Space flips every flippable item in the workshop, not only selected or dragged
                // ones.
                WorkshopController.GetItemsList().Where(e => e.GetData().IsFlipable()).ToList().ForEach(e => e.FlipItem());
            }

            //переворт объекта нажатием релоада
            if ((UnityEngine.Input.GetKeyDown(KeyCode.JoystickButton4) || UnityEngine.Input.GetKeyDown(KeyCode.R)))
            {

                // Read straight from Unity input instead of the snapshot. It flips only items
                // currently being dragged.
                WorkshopController.GetItemsList().Where(e => e.GetData().IsDragged).ToList().ForEach(e => e.FlipItem());
            }

            //переключение слотов оружия
            if(_inputData.Key1Hit)
            {
                // An else-if chain, so if several number keys are hit in one frame only the lowest
                // one selects a slot (keys 1–5 map to indices 0–4).
                WindowsController.Instance.ToolWindow.SelectSlot(0);
            }
            else if(_inputData.Key2Hit)
            {
                WindowsController.Instance.ToolWindow.SelectSlot(1);
            }
            else if (_inputData.Key3Hit)
            {
                WindowsController.Instance.ToolWindow.SelectSlot(2);
            }
            else if (_inputData.Key4Hit)
            {
                WindowsController.Instance.ToolWindow.SelectSlot(3);
            }
            else if (_inputData.Key5Hit)
            {
                WindowsController.Instance.ToolWindow.SelectSlot(4);
            }

            // Runs every frame while Shift is held and nothing is being dragged. It is placed
            // before the access check, so it also works when keyboard access is off.
            if(_inputData.ShiftHold && WorkshopController.GetItemsList().Where(e => e.GetData().IsDragged).ToList().FirstOrDefault() == null)
            {
                WorkshopController.ActivateLastSpawned();
            }

            // Space, reload, slot keys and Shift above still work when keyboard access is off or
            // an NGUI input field has focus. The shortcuts below do not.
            if (!GetInputAccessKeys())
            {
                return;
            }

            //ctrl+c
            if (_inputData.CtrlHold && _inputData.CHit)
            {
                WorkshopController.CopyToBuffer(WorkshopController.GetItemsList().Where(e => e.GetData().IsSelected).ToList());
            }

            //del
            if (_inputData.DeleteHit)
            {
                Debug.Log("DeleteHit");

                // Selected node items go to the track creator window before the destroy call
                // below, so the window receives them while they still exist.
                WindowsController.Instance.TrackCreatorWindow.DeleteWorkshopNode(WorkshopController.GetItemsList().Where(e => e.GetData().IsSelected && e.GetData().ItemType == ScrollItemBase.ItemTypeE.NodeItem ).ToList());

                WorkshopController.GetItemsList().Where(e => e.GetData().IsSelected).ToList().ForEach(WorkshopController.DestroyItem);
            }
            //ctrl+x
            if (_inputData.CtrlHold && _inputData.XHit)
            {
                WorkshopController.CopyToBuffer(WorkshopController.GetItemsList().Where(e => e.GetData().IsSelected).ToList());
                // Cut copies the selection to the buffer, then removes each item's clip from the
                // target registry before destroying it.
                WorkshopController.GetItemsList().Where(e => e.GetData().IsSelected).ToList().ForEach(e => { Assets.Scripts.Controllers.Npc.TargetController.RemoveTarget(e.Clip, true); Debug.Log("DeleteHit"); WorkshopController.DestroyItem(e); });
            }
            //стрелки для ривдактирования позиции объекта
            if (_inputData.LeftArrowHit || _inputData.UpArrowHit || _inputData.DownArrowHit || _inputData.RightArrowHit)
            {
                // The checks inside the loop overwrite one another in order, so Up beats Down,
                // Down beats Right, and Right beats Left. For example, Left and Down together move
                // each selected item by (0, -0.5) once per key hit.
                Vector2 shiftPos = Vector2.zero;

                foreach (var e in WorkshopController.GetItemsList().Where(e => e.GetData().IsSelected))
                {
                    if (_inputData.LeftArrowHit)
                    {
                        shiftPos = new Vector2(-0.5f, 0);
                    }
                    if (_inputData.RightArrowHit)
                    {
                        shiftPos = new Vector2(0.5f, 0);
                    }
                    if (_inputData.DownArrowHit)
                    {
                        shiftPos = new Vector2(0, -0.5f);
                    }
                    if (_inputData.UpArrowHit)
                    {
                        shiftPos = new Vector2(0, 0.5f);

                    }
                    e.TranslateObject(shiftPos);
                }


            }

            //ctrl+v
            if (_inputData.CtrlHold && _inputData.VHit)
            {
                WorkshopController.PasteFromBuffer();
            }


            //ctrl+a
            if (_inputData.CtrlHold && _inputData.AHit)
            {
                WorkshopController.SelectAllItems();
            }
        }


        //события мыши в свободном поведении
        private static void FreeMouseEvent()
        {
            // Also ignored while the exit warning window is fully shown.
            if (!GetInputAccessMouse() || (WindowsController.Instance.ExitWarningWindow != null && WindowsController.Instance.ExitWarningWindow.GetViewPhase() == Assets.Scripts.Workshop.Windows.WindowBase.ShowPhaseE.Showed))
            {
                return; 
            }

            // The selection rectangle follows the cursor even when no rectangle is being drawn.
            _drawRect.SetPosition(GetMousePosition());

            bool isMouseOverUI = true;
            // In the in-game editor this stays true. Otherwise it is true only when NGUI hovers
            // nothing, or only its root objects named "2D UI" or "NguiRoot". So true means no real
            // widget is under the cursor.
            if (!BrisazoWorkshop.IsIngameEditor)
            {
                isMouseOverUI = UICamera.hoveredObject == null ||
                                UICamera.hoveredObject.name == "2D UI" ||
                                UICamera.hoveredObject.name == "NguiRoot";
            }

            
            // Placed before the hover check, so any left release closes the context menu, even
            // over a widget.
            if (_inputData.MouseLeftReleased)
            {
                WindowsController.HideWindow(WindowsController.WindowTidE.ContexMenu);
            }
            if (!isMouseOverUI)
            {
                WorkshopController.DehoverAll(); //эта проверка нужна что бы когда курсор над стенами перекрывался інгейм компонентами, то конвертные панели не отображались
                return;
            }

            WorkshopTileCornerController.UpdateHighlights(GetMousePosition());
            bool selectionRayHitsItem = _drawRect.UpdateSelectionRay();//проверяем курсор направлен на объект
            bool isUIHover = WorkshopController.GetItemsList().Exists(ui => ui.GetData().UobjRef != null  && ui.GetData().UobjRef.GetUobjectUIController().IsEditUIHover()); //проверяем находится ли курсор над контекстным UI

            // Tile resizing takes priority: holding the left button with exactly one corner
            // highlighted enters EditTile even without mouse movement.
            if (_inputData.MouseLeftHold && WorkshopTileCornerController.GetHighlightedCount() == 1)
            {
                SetCursorPhase(CursorPhaseE.EditTile);
                return;
            }
            else if (_inputData.MouseLeftHold && _inputData.IsMouseMoved)//если навести курсор на объект и нажать левую кнопку мыши
            {
                // Holding and moving either starts a drag over an item, or a selection rectangle
                // over empty space when no item's context UI is hovered. Both paths return early.
                if (selectionRayHitsItem) //если на объекте
                {
                    SetCursorPhase(CursorPhaseE.Draging); 
                    StartDragging();
                }
                else if (!isUIHover)//если нет контекстного UI
                {                
                    SetCursorPhase(CursorPhaseE.Drawing);
                    _drawRect.SetStartDrawingPoint(GetMousePosition());
                }
                return;
            }
            else if (_inputData.MouseLeftReleased && !_inputData.IsMouseMoved)//мышь над объектом или UI
            {
                // A click is a release without movement. With Ctrl, each hovered item's selection
                // is toggled and the item is passed to double-click processing, with Shift as a
                // flag. Without Ctrl, hovered items replace the selection, unless a context UI is
                // under the cursor.
                if (selectionRayHitsItem) //если ниже есть объект
                {
                    if (_inputData.CtrlHold)
                    {
                        WorkshopController.GetItemsList().Where(e => e.GetData().IsHovered).ToList().ForEach(e => { e.SetSelected(!e.GetData().IsSelected); WorkshopController.ProcessDoubleClick(e, _inputData.ShiftHold); });
                    }
                    else
                    {
                        if (isUIHover) //если UI под курсором
                        {
                            return;
                        }

                        List<WorkshopEditItem> selectedList = WorkshopController.GetItemsList().Where(e => e.GetData().IsHovered).ToList();
                        WorkshopController.DeselectAll(selectedList);
                        selectedList.ForEach(e => e.SetSelected(true)); 
                    }
                    return;
                }
                else if(!isUIHover)//если объект не под курсором, сбрасываем выбор
                {
                    // Clicking empty space with no context UI hovered clears the selection.
                    WorkshopController.DeselectAll();
                }
            }

            // Reached only when no earlier branch returned, so a right press is ignored on frames
            // that start a drag, rectangle or resize, or that click an item.
            if (_inputData.MouseRightPressed)
            {
                WorkshopController.ActivateLastSpawned();
            }

        }


        public static void SetInputAccess(bool _mouseInput, bool _keysInput)
        {
            _canInputMouse = _mouseInput;
            _canInputKeyboard = _keysInput;
        }

        public static bool GetInputAccessMouse()
        {
            return _canInputMouse;
        }

        public static bool GetInputAccessKeys()
        {
            // A non-null UIInput.selection means an NGUI text field has focus, so shortcuts do not
            // fire while the user types.
            return _canInputKeyboard  && UIInput.selection == null;
        }


        //события курсора при ресайзе тайла 
        private static void DrawTileEvent()
        {
            // The resize follows the cursor every frame until the left button is released.
            WorkshopTileCornerController.UpdateResizing(GetMousePosition());

            if (_inputData.MouseLeftReleased)
            {
                WorkshopTileCornerController.FinishResize();
                // The phase is still EditTile here, so SetCursorPhase also runs its EditTile exit
                // step: FinishResize plus a launched UpdateTileRectE impulse.
                SetCursorPhase(CursorPhaseE.Free);
                 WorkshopImpulseController.AddImpulse(WorkshopImpulse.ImpulseE.UpdateTileRectE, true);
            }
        }

        //удаление только что добавленного драг объекта, при входе курсора в UI
        public static void DeleteItemDragCopy()
        {
           // Only items that are both dragged and newly created are destroyed. Existing items
           // being moved stay.
           var DeleteItems =  WorkshopController.GetItemsList().Where(e => e.GetData().IsDragged && e.GetData().IsNewlyCreated).ToList();

            DeleteItems.ForEach(WorkshopController.DestroyItem);

            // The phase returns to Free only if something was removed. Otherwise the current phase
            // is kept.
            if(DeleteItems.Count > 0)
            {
                SetCursorPhase(CursorPhaseE.Free);
            }
        }

        //события мыши в режиме перетаскивания объекта
        private static void DraggingMouseEvent()
        {
            UpdateDragPos();
   
            WorkshopImpulseController.AddImpulse(WorkshopImpulse.ImpulseE.UpdateTileRectE, true);

            // Right press in the in-game editor first discards new copies, then sells every item
            // still being dragged.
            if (BrisazoWorkshop.IsIngameEditor && _inputData.MouseRightPressed)
            {
                DeleteItemDragCopy();

                var items = WorkshopController.GetItemsList().Where(e => e.GetData().IsDragged).ToList();
                if (items.Count > 0)
                {
                    items.ForEach(e => e.GetData().UobjRef.SellItem(true));
                }
            }

            if (BrisazoWorkshop.IsIngameEditor && _inputData.MouseWheel != 0 )
            {
                    // A positive wheel value passes true to FlipItem and a negative one passes
                    // false.
                    WorkshopController.GetItemsList().Where(e => e.GetData().IsDragged).ToList().ForEach(e => e.FlipItem(_inputData.MouseWheel > 0));
            }
            // No drop happens while the cursor hovers the Play control.
            if (_inputData.MouseLeftReleased && !WorkshopLevelLauncher.Instance.PlayHover)
            {
                // If any dragged item is blocked, the drop is refused. The phase stays Draging, so
                // the drop is tried again on a later release.
                if(BrisazoWorkshop.IsIngameEditor && WorkshopController.GetItemsList().Where(e => e.GetData().IsDragged).Any(e => e.GetData().IsBlocked))
                {
                    return;
                }

                // Dropping onto a real NGUI widget deletes the new copies first, so only items
                // that already existed are placed.
                if (BrisazoWorkshop.IsIngameEditor && UICamera.hoveredObject != null
                    && UICamera.hoveredObject.name != "2D UI" 
                    && UICamera.hoveredObject.name != "NguiRoot")
                {
                    //если идет создание копии объекта в ингейм режиме и мы попали в UI то удаляем все новые копии
                    DeleteItemDragCopy();
                }

                // For each dropped item: play its sound when player item data exists, clear the
                // drag flag, run the purchase for newly bought items that have data, then clear
                // both "new" flags so later drags treat it as existing.
                WorkshopController.GetItemsList().Where(e => e.GetData().IsDragged).ToList().ForEach(e => {

                    PlayerItemData.PlayerItemDataElement itemData = null;

                    if (e.GetData().UobjRef != null)
                    {
                        itemData = e.GetData().UobjRef.GetPlayerItemData();
                    }

                    if (itemData != null)
                    {
                        AudioController.Instance.PlayAudio(itemData.sound);
                    }

                    e.SetDragged(false);

                    if (e.GetData().IsNewlyPurchased && itemData != null)
                    {
                        e.BuyItemTween();
                        e.GetData().UobjRef.BuyItem();
                    }

                    e.GetData().IsNewlyCreated = false;
                    e.GetData().IsNewlyPurchased = false;

                });


                // The dragged flags are already cleared, so the Draging exit step that clears them
                // on every item has nothing left to change.
                SetCursorPhase(CursorPhaseE.Free);
            }
        }


        private static void DrawingWallMouseEvent()
        {
            // In construction modes, the whole input snapshot goes to the wall constructor every
            // frame, and that controller interprets it.
            WallConstructorController.UpdateInputData(_inputData);
        }

        private static void DrawingFloorMouseEvent()
        {
            FloorConstructController.UpdateInputData(_inputData);
        }

        //обработка области выделения объектов
        private static void DrawingSelectRectEvent()
        {
            // The rectangle is redrawn while the button is held. On release, the switch to Free
            // runs the Drawing exit step, FinishDrawingAction, which is where the rectangle result
            // is applied.
            if (_inputData.MouseLeftHold)
            {
                _drawRect.ShowDrawRect(_inputData.ShiftHold);
                
            }
            else
            {
                SetCursorPhase(CursorPhaseE.Free);  
            }
        }

        public static void EnterWallConstructMode(bool state)
        {
            if (state)
            {
                SetCursorPhase(CursorPhaseE.ConstructWall);
            }
            else
            {
                // Turning the mode off leaves the current phase untouched unless it is
                // ConstructWall, so another active mode is not interrupted.
                if (_cursorPhase == CursorPhaseE.ConstructWall)
                {
                    SetCursorPhase(CursorPhaseE.Free);
                }
            }
        }

        public static void EnterFloorConstructMode(bool state)
        {
            if (state)
            {
                SetCursorPhase(CursorPhaseE.ConstructFloor);
            }
            else
            {
                // Same guard as for walls: only ConstructFloor is switched back to Free.
                if (_cursorPhase == CursorPhaseE.ConstructFloor)
                {
                    SetCursorPhase(CursorPhaseE.Free);
                }
            }
        }


        //переключает состояние курсора
        public static void SetCursorPhase(CursorPhaseE phase)
        {
            // Setting the same phase again does nothing, so exit steps never run without a real
            // change.
            if (_cursorPhase == phase)
            {
                return;
            }

            // Only the phase being left gets a step. Entering a phase has no setup here, so
            // callers do that themselves (for example StartDragging or SetStartDrawingPoint).
            if (_cursorPhase == CursorPhaseE.Draging)
            {
                WorkshopController.GetItemsList().ForEach(e => e.SetDragged(false));
            }
            else if (_cursorPhase == CursorPhaseE.EditTile)
            {
                WorkshopTileCornerController.FinishResize();
                WorkshopImpulseController.CreateAndLaunchImpulse(WorkshopImpulse.ImpulseE.UpdateTileRectE);
            }
            else if (_cursorPhase == CursorPhaseE.Drawing)
            {

                // The Shift state at the moment of leaving is passed on to the rectangle.
                _drawRect.FinishDrawingAction(_inputData.ShiftHold);
            }
            else if (_cursorPhase == CursorPhaseE.ConstructWall)
            {
                WallConstructorController.HideGizmo();
            }
            else if (_cursorPhase == CursorPhaseE.ConstructFloor)
            {
                FloorConstructController.HideGizmo();
            }

            _cursorPhase = phase;
        }

        //сбрасывает UI
        public static void Reset()
        {
            SetCursorPhase(CursorPhaseE.Free);
            _tileRect.HideDrawRect();
            _drawRect.HideDrawRect();
            // The next UpdateControll call does nothing, so input from the current frame is not
            // handled after the reset.
            SkipUpdateFrame();
        }

        public static void SkipUpdateFrame()
        {
            _skipUpdate = true;
        }


        //перетаскивание одного или более объектов
        public static void DragNewObject(List<WorkshopEditItem> itemList)
        {
            // A null or empty list does nothing.
            if (itemList == null || itemList.Count <= 0)
            {
                return;
            }

            // resetRest is false here, so items in the list do not reset one another's state while
            // each is set to dragged.
            itemList.ForEach(e => DragNewObject(e, false)); 
        }


        //если выбрали тайл но ничего в нем не изменили, то пересчитываем размер тайла под обьекты в нем
        public static void UpdateTileFrame()
        {
            _tileRect.UpdateSizeToItems();
        }

        public static void DragNewObject(WorkshopEditItem item, bool resetRest = true)
        {
            if (resetRest)
            {
                // With the default true, every workshop item is reset before this one starts
                // dragging.
                WorkshopController.GetItemsList().ForEach(e => { e.ResetToDefault(); });
            }

            item.SetDragged(true);
            // Assigned directly rather than through SetCursorPhase. The skipped frame means drag
            // handling begins on the next update.
            _cursorPhase = CursorPhaseE.Draging;
            SkipUpdateFrame();
            _drawRect.HideDrawRect();
        }


        //выделяем объект и сохраняем начальную позицию и смещение курсора относительно объекта
        private static void StartDragging()
        {
            // If the framed item is not yet selected, it becomes selected. Without Ctrl, the old
            // selection is cleared first.
            if (WorkshopSceneItemController.GetFramedItem() != null && WorkshopSceneItemController.GetFramedItem().GetData().IsSelected == false)
            {
                if (!_inputData.CtrlHold)
                {
                    WorkshopController.DeselectAll();
                }

                WorkshopSceneItemController.GetFramedItem().SetSelected(true);
            }


            // The drag set includes hovered items as well as selected ones.
            List<WorkshopEditItem> dragItemsList = WorkshopController.GetItemsList().Where(e => e.GetData().IsSelected || e.GetData().IsHovered ).ToList();
            
            // Offsets and previous positions are stored before the items are flagged as dragged,
            // from the mouse position at the moment the drag starts.
            WorkshopSceneItemController.SetStartOffset(dragItemsList, GetMousePosition());
            WorkshopSceneItemController.SavePrevPosCache(dragItemsList);

            WindowsController.HideWindow(WindowsController.WindowTidE.ContexMenu);

            dragItemsList.ForEach(e => { e.SetDragged(true); });
        }

        private static void UpdateDragPos()
        {
            WorkshopSceneItemController.UpdateDragPos(GetMousePosition());
        }

        public static void Destruct()
        {

            // Releases both rectangles, drops the sprite reference and unregisters the update.
            // Init must run again before input works.
            _drawRect.Destruct();
            _tileRect.Destruct();
            _cursorSprite = null;
            Assets.Scripts.Core.FrameManager.FrameCreator.RemoveNormal(UpdateControll);
        }
    }


}
