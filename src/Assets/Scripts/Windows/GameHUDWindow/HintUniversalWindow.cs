/*
 * Shows one floating hint panel at a time. It is either a single titled text or a list of
 * two-column lines, and it is placed next to the mouse or next to a position given beforehand.
 * Every public show call first passes through Delay on _taskDelay. Delay hides a hint that is
 * already visible, waits a number of frames, and then runs the matching ShowHintSimple or
 * ShowHintList. ShowHintSimple fills and measures the text through a second queue, _taskManager,
 * and then calls SetPosition and ShowInWindow. Init must run first, because every ShowHint returns
 * early until _isInit is set.
 */
using UnityEngine;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Workshop;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Workshop.Windows;

namespace Assets.Scripts.Windows.GameHUDWindow
{
  public class HintUniversalWindow : WindowBase
  {
    private SimpleHint _simpleHint;
    private ListHint _listHint;

    /// <summary>
    /// Queue for the fill, measure and place steps of a simple hint. It is kept apart from
    /// _taskDelay so that cleaning one queue never cancels the work pending in the other.
    /// </summary>
    private TaskExecutor _taskManager = new TaskExecutor();
    /// <summary>
    /// Queue for the timing of showing and hiding. Delay and HideHint clean it, so a newer call
    /// replaces a pending one.
    /// </summary>
    private TaskExecutor _taskDelay = new TaskExecutor();

    private bool _isInit;

    private Vector3 _posObj;
    /// <summary>
    /// One-shot flag set by SetPosition(Vector3). The next SetPosition(int, int) anchors to _posObj
    /// instead of the mouse and then clears the flag.
    /// </summary>
    private bool _itemHint;

    /// <summary>
    /// The y part moves the hint 40 units down from its anchor. The x part is a 20-unit nudge used
    /// only when a mouse-anchored hint is flipped to the left.
    /// </summary>
    private Vector3 _offset = new Vector3(20, -40, 0);

    public WindowBase Init(WindowsController.WindowTidE windowtid)
    {
      // Uses the cached NGUI root when it exists, and otherwise finds the root by its tag.
      GameObject NguiRoot = WindowsController.NguiRoot ? WindowsController.NguiRoot.gameObject : GameObject.FindGameObjectWithTag("NguiRoot");
      GameObject obj = NGUITools.AddChild(NguiRoot, Resources.Load<GameObject>("Windows/GameHUDWindow/HintUniversalWindow"));
      var p = obj.GetComponent<UIPanel>();
      base.Init(p, windowtid);

      // Both hint layouts are children of DragContent, so positioning DragContent moves whichever
      // layout is active.
      GameObject simpleObj = GOManager.GetChildByName(DragContent.cachedGameObject, "Simple");
      _simpleHint = new SimpleHint(simpleObj);

      GameObject listObj = GOManager.GetChildByName(DragContent.cachedGameObject, "List");
      _listHint = new ListHint(listObj);

      // The show steps queued on _taskManager run in the executor's Normal update mode.
      _taskManager.updateType = TaskExecutor.UpdateTypeE.Normal;

      // Set only after both hint wrappers exist; the ShowHint guards rely on it.
      _isInit = true;
      return this;
    }

    #region SimpleHint

    private void ShowHintSimple(int id, string hintText = "", bool negative = false)
    {
      _listHint.SetActive(false);
      _simpleHint.SetActive(true);

      // Drops any fill steps still queued from an earlier hint, so stale text is never applied
      // over this one.
      _taskManager.Clean();
      HintData hintData = new HintData();
      // An empty hintText means the text comes from PartyData by id, and negative swaps in its
      // negative text. Any other text is shown as given, under the translated title "Info".
      if (hintText == string.Empty)
      {
        hintData = PartyData.GetHintData(id);
        if (negative)
        {
          hintData.text = hintData.negative;
        }
      }
      else
      {
        hintData.title = Lang.Transl("Info");
        hintData.text = hintText;
      }

      // The width is chosen from the text length before the text is set, so the label wraps to
      // that width when it is filled.
      _simpleHint.SetWidth(CalcWidth(hintData.text.Length));

      // The three steps are queued in this order: set the texts, let UpdatePosText arrange them,
      // then read the resulting width and height to place and show the panel.
      _taskManager.AddInstantTask(new TaskAction(() => 
      {
        _simpleHint.SetTitle(hintData.title);
        _simpleHint.SetText(hintData.text);
      }), false);

      _taskManager.AddInstantTask(new TaskAction(() => { _simpleHint.UpdatePosText(); }), false);
      _taskManager.AddInstantTask(new TaskAction(() => 
      { 
        SetPosition(_simpleHint.GetWidth(), _simpleHint.GetHeight());
        ShowInWindow();
      }), false);
    }

    private void ShowHintSimple(string key, string hintText = "", bool negative = false)
    {
      _listHint.SetActive(false);
      _simpleHint.SetActive(true);

      _taskManager.Clean();
      HintData hintData = new HintData();

      if (hintText == string.Empty)
      {
        hintData = PartyData.GetHintData(key);
        // The key lookup can return null. That case, and a hint with null text, return below after
        // the simple panel has already been activated, but it is neither placed nor shown.
        if (negative && hintData != null)
        {
          hintData.text = hintData.negative;
        }
      }
      else
      {
        hintData.title = Lang.Transl("Info");
        hintData.text = hintText;
      }

      if (hintData == null || hintData.text == null)
      {
        return;
      }

      _simpleHint.SetWidth(CalcWidth(hintData.text.Length));

      _taskManager.AddInstantTask(new TaskAction(() =>
      {
        _simpleHint.SetTitle(hintData.title);
        _simpleHint.SetText(hintData.text);
      }), false);

      _taskManager.AddInstantTask(new TaskAction(() => { _simpleHint.UpdatePosText(); }), false);
      _taskManager.AddInstantTask(new TaskAction(() =>
      {
        SetPosition(_simpleHint.GetWidth(), _simpleHint.GetHeight());
        ShowInWindow();
      }), false);
    }

    /// <summary>
    /// Only stores the anchor. The move happens at the next SetPosition(int, int), which uses this
    /// point once and then goes back to the mouse.
    /// </summary>
    public void SetPosition(Vector3 pos)
    {
      _posObj = pos;
      _itemHint = true;
    }

    /// <summary>
    /// Moves DragContent to the anchor, shifts it down by _offset.y and clamps it to x in [-960,
    /// 960] and y in [-540, 540]. It then flips the hint left or up when its size would cross the
    /// right or bottom edge.
    /// </summary>
    public void SetPosition(int width, int height)
    {
      Vector3 pos;
      pos = new Vector3();

      float off = 0;
      if (!_itemHint)
      {
        pos = Input.mousePosition;
        pos = ResolutionController.ScreenToWorldPoint(pos);
      }
      else
      {
        pos = _posObj;
        // For an item anchor, the extra left shift on a flip is width / 2.55. For example, width
        // 260 gives about 102.
        off = width / 2.55f;
      }
      // The world position is set first so that the local offset and clamp below work in the
      // panel's own coordinates.
      DragContent.cachedTransform.position = new Vector3(pos.x, pos.y, DragContent.cachedTransform.position.z);
      DragContent.cachedTransform.localPosition += new Vector3(0, _offset.y, 0);
      DragContent.cachedTransform.localPosition = new Vector3(
                                                     Mathf.Clamp(DragContent.cachedTransform.localPosition.x, -960, 960),
                                                     Mathf.Clamp(DragContent.cachedTransform.localPosition.y, -540, 540),
                                                     0);
      int wscreen = 960;
      int hscreen = 540;

      // Example: x 800 with width 260 gives 1060, which is over 960, so x becomes 540. A mouse
      // hint then adds 20 to reach 560, and an item hint subtracts about 102.
      if (DragContent.cachedTransform.localPosition.x + width > wscreen)
      {
        DragContent.cachedTransform.localPosition = new Vector3(DragContent.cachedTransform.localPosition.x - width,
                                                                DragContent.cachedTransform.localPosition.y,
                                                                DragContent.cachedTransform.localPosition.z);
        if (!_itemHint)
        {
          DragContent.cachedTransform.localPosition += new Vector3(_offset.x, 0, 0);
        }
        else
        {
          DragContent.cachedTransform.localPosition += new Vector3(-off, 0, 0);
        }
      }


      // Example: y -400 with height 200 gives -600, which is below -540, so y becomes -200 and
      // then -160 after the downward offset is undone.
      if (DragContent.cachedTransform.localPosition.y - height < -hscreen)
      {
        DragContent.cachedTransform.localPosition = new Vector3(DragContent.cachedTransform.localPosition.x,
                                                                DragContent.cachedTransform.localPosition.y + height,
                                                                DragContent.cachedTransform.localPosition.z);
        DragContent.cachedTransform.localPosition += new Vector3(0, -_offset.y, 0);
      }
      // Cleared on every call, so an item anchor never carries over to the next hint.
      _itemHint = false;
    }


    #endregion

    #region ListHint

    private void ShowHintList(int data_id, string title, params LineHintData[] linesData)
    {
      _simpleHint.SetActive(false);
      _listHint.SetActive(true);

      // Records which source owns the list, so UpdateHintListData refreshes only that source.
      _listHint.DATA_ID = data_id;
      // The callback places and shows the panel; it is passed so this happens only after Show has
      // laid the lines out.
      _listHint.Show(() =>
      {
        SetPosition(_listHint.GetWidth(), _listHint.GetHeight());
        ShowInWindow();
      },
      title, linesData);
    }

    /// <summary>
    /// A refresh passes a null callback, so the lines change but the panel keeps its place and
    /// visibility. Calls for any other data_id are ignored.
    /// </summary>
    public void UpdateHintListData(int data_id, string title, params LineHintData[] linesData)
    {
      if (_listHint.DATA_ID == data_id)
      {
        _listHint.Show(null, title, linesData);
      }
    }

    #endregion

    public void ShowHint(int id, string hintText = "")
    {
      if (!_isInit)
      { return; }

      // Waits 10 frames after hiding a visible hint, or 20 when none is visible.
      Delay(() => { ShowHintSimple(id, hintText); }, 10, 20);
    }

    public void ShowHint(string key, string hintText = "", bool negative = false)
    {
      if (!_isInit)
      { return; }

      Delay(() => { ShowHintSimple(key, hintText, negative); }, 10, 20);
    }

    public void ShowHint(int id, int frameWait1, int frameWait2, string hintText = "")
    {
      if (!_isInit)
      { return; }

      Delay(() => { ShowHintSimple(id, hintText); }, frameWait1, frameWait2);
    }

    /// <summary>
    /// Cleans _taskDelay, so only the latest show request survives. A hint in the Showed or ShowIn
    /// phase is hidden first and then frameWait1 frames pass; otherwise frameWait2 frames pass.
    /// </summary>
    private void Delay(System.Action OnComplete, int frameWait1, int frameWait2)
    {
      _taskDelay.Clean();

      if (GetViewPhase() == ShowPhaseE.Showed || GetViewPhase() == ShowPhaseE.ShowIn)
      {
        HideOutWindow();
        _taskDelay.Pause(frameWait1);
      }
      else
      {
        _taskDelay.Pause(frameWait2);
      }

      _taskDelay.AddInstantTask(new TaskAction(() =>
      {
        // The show action runs only if the view phase at that moment is not Hided and a callback
        // was given.
        if (GetViewPhase() != ShowPhaseE.Hided && GetViewPhase() != ShowPhaseE.Hided && OnComplete != null)
        {
          OnComplete();
          OnComplete = null;
        }
      }), false);
    }

    public void ShowHint(int data_id, string title, params LineHintData[] linesData)
    {
      if (!_isInit)
      { return; }

      Delay(() => { ShowHintList(data_id, title, linesData); }, 10, 20);
    }

    /// <summary>
    /// With no lines, this falls back to ShowHint(int, string). The title becomes the hint text
    /// under "Info", and an empty title makes the hint load by id instead.
    /// </summary>
    public void ShowHintClick(int data_id, string title, params LineHintData[] linesData)
    {
      if (linesData.Length < 1)
      { 
        ShowHint(data_id, title);
        return;
      }

      if (!_isInit)
      { return; }

      // Zero waits, so a click shows the list without the hover delay.
      Delay(() => { ShowHintList(data_id, title, linesData); }, 0, 0);
    }

    /// <summary>
    /// Cleaning _taskDelay cancels a pending show, so a hover that ends within the delay never
    /// shows its hint. The hide itself waits 20 frames.
    /// </summary>
    public void HideHint()
    {
      _itemHint = false;
      _taskDelay.Clean();
      _taskDelay.Pause(20);
      _taskDelay.AddInstantTask(new TaskAction(() => { HideOutWindow(); }), false);
    }

    /// <summary>
    /// Does not clean _taskDelay, so the pause and hide are added after whatever is already queued.
    /// </summary>
    public void HideHintDelay(int frames)
    {
      _taskDelay.Pause(frames);
      _taskDelay.AddInstantTask(new TaskAction(() => { HideOutWindow(); }), false);
    }

    /// <summary>
    /// Maps text length to panel width. For example, 120 characters is under 160 and gives 330, and
    /// 240 or more gives 150.
    /// </summary>
    public int CalcWidth(int strLenght)
    {
      if (strLenght < 100)
      { return 260; }

      if (strLenght < 160)
      { return 330; }

      if (strLenght < 240)
      { return 390; }

      return 150;
    }

    public override void Destruct()
    {
      base.Destruct();
      _simpleHint.Destruct();
      _listHint.Destruct();
      _taskDelay.Destruct();
      _taskManager.Destruct();
      // After teardown, every ShowHint call returns at its _isInit guard.
      _isInit = false;
    }
  }
}
