/*
 * Builds a party popup that shows fan counts per grade and a row-wrapped strip of item icons for
 * one room. The constructor finds the icon groups and fan-grade widgets under the clip. GetPeoples
 * fills the fan labels. SetPictureItem clears earlier rows, counts the room's food, equipment and
 * decor items, and places icons group by group into generated line objects, starting a new line
 * when the next icon would pass _widthWindow. _currLine, _lastImage, _p and _visibleCount act as a
 * shared placement cursor across CreatePicture, SetParentItem, NextLine and ChangeLine.
 * ChangePositionLine then stacks the lines vertically, using the heights recorded in
 * _firstElement.
 */
using System.Collections.Generic;
using System;
using UnityEngine;
using Holoville.HOTween;
using Assets.Scripts.Controllers;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Core.Localization;

/// <summary>
/// Логический блок PartyPopUp 
/// </summary>
internal class PartyPopUpItem  {
    /// <summary>
    /// Multiplier applied to the last people icon's local x when that row is measured against the
    /// title and background widths.
    /// </summary>
    private float _scale = 1.5f;

    private GameObject clip;
    private const int MAXHP = 10;
    /// <summary>
    /// Gap added between consecutive rows in ChangePositionLine.
    /// </summary>
    private int _verticalRetreat = 10;

    /// <summary>
    /// GetCountItem fills only index 0 for food and decor, while equipment uses one slot per
    /// equipment type.
    /// </summary>
    private List<int> _countFood;
    private List<int> _countDecor;
    private List<int> _countEquip; // [3] - AirHockey (в порядке отображения на UI)

    private List<int> _foodColor; // [0] - базовый уровень, [1] - выше 30%, [2] - ниже 30%
    private List<int> _speakerColor; // [0] - базовый уровень, [1] - выше 30%, [2] - ниже 30%
    private List<int> _lightColor; // [0] - базовый уровень, [1] - выше 30%, [2] - ниже 30%
    private List<int> _djColor; // [0] - базовый уровень, [1] - выше 30%, [2] - ниже 30%
    private List<int> _airHockeyColor; // [0] - базовый уровень, [1] - выше 30%, [2] - ниже 30%
    private List<int> _decorColor; // [0] - базовый уровень, [1] - выше 30%, [2] - ниже 30%

    private List<GameObject> _foods;
    private List<GameObject> _speaker;
    private List<GameObject> _light;
    private List<GameObject> _dj;
    private List<GameObject> _airHockey;
    private List<GameObject> _decor;

    private List<GameObject> _lines;
    private GameObject _lastImage; // последняя добавленная картинка
    private GameObject _foodL;
    private GameObject _speakerL;
    private GameObject _lightL;
    private GameObject _djL;
    private GameObject _airHockeyL;
    private GameObject _decorL;
    private GameObject _lineL;

    /// <summary>
    /// AddToList appends entries in line order and ChangePositionLine reads them by index, so entry
    /// i is taken as the height of line i.
    /// </summary>
    private List<float> _firstElement = new List<float>(); // высоты первых элементов каждой строки
    private int _prevLine = -1;

    private UISprite _textBg;
    private UILabel _titleLabel;

    private UILabel _equipmentLabel;
    private UILabel _funsLabel;

    private UISprite _line1;

    private int _firstLineY = 25;
    private int _peopleOffset = 19;

    /// <summary>
    /// Local x of every new line and of an icon placed first on a line. AddToList treats an exact
    /// match as "first icon in its line".
    /// </summary>
    private float _firstItemPosX = 12f;
    private UIWidget _peopleWidget;

    private Sequence _seq;

    /// <summary>
    /// Number of non-last icons already placed after _lastImage in the current group. It is
    /// multiplied by the group's step dx to get the next x.
    /// </summary>
    private int _visibleCount;
    /// <summary>
    /// Extra x gap for the next group's first icon. It is set to the previous group's distance and
    /// reset to 0 whenever a new line starts.
    /// </summary>
    private float _p;

    private int _currLine;

    private List<PeopleGrade> _peopleList = new List<PeopleGrade>();
    /// <summary>
    /// Last x applied to the first people icon. It changes only when the new value moves by more
    /// than 3.
    /// </summary>
    private float _prevPos;
    /// <summary>
    /// While true, the onChange handler set in ResizeWindow does not move the people row.
    /// </summary>
    private bool _blockPos;

    /// <summary>
    /// Right limit for icon placement, set in ResizeLabel from the title width plus _rightOffset.
    /// </summary>
    private int _widthWindow;
    /// <summary>
    /// Minimum x for the first people icon. ResetPeoplePos also moves the icon back here.
    /// </summary>
    private int _peoplesPos = 23;
    private int _rightOffset = 10;

    private GameObject _peoples;

    /// <summary>
    /// InitItem must run before InitPeople, because InitPeople looks up grade widgets under
    /// _peoples, which InitItem assigns.
    /// </summary>
    public PartyPopUpItem(GameObject Clip, UISprite bg, UILabel label) {
        clip = Clip;
        _textBg = bg;
        _titleLabel = label;
        InitItem();
        InitPeople();
    }

    /// <summary>
    /// Each group container's children become its icon pool. During layout the last child always
    /// ends the group, and the other children fill the earlier slots.
    /// </summary>
    public void InitItem() {
        _foodL = GOManager.GetChildByName(this.clip.gameObject, "FoodsHalf");
        _foods = GOManager.GetAllChilds(_foodL);
        _speakerL = GOManager.GetChildByName(this.clip.gameObject, "SpeakerHalf");
        _speaker = GOManager.GetAllChilds(_speakerL);
        _lightL = GOManager.GetChildByName(this.clip.gameObject, "LightHalf");
        _light = GOManager.GetAllChilds(_lightL);
        _djL = GOManager.GetChildByName(this.clip.gameObject, "DjHalf");
        _dj = GOManager.GetAllChilds(_djL);
        _airHockeyL = GOManager.GetChildByName(this.clip.gameObject, "AirHockey");
        _airHockey = GOManager.GetAllChilds(_airHockeyL);
        _decorL = GOManager.GetChildByName(this.clip.gameObject, "DecorHalf");
        _decor = GOManager.GetAllChilds(_decorL);

        _lineL = GOManager.GetChildByName(this.clip.gameObject, "Lines");
        _lines = new List<GameObject>();

        _funsLabel = GOManager.GetChildByName(clip, "NewFuns").GetComponent<UILabel>();
        _funsLabel.text = Lang.Transl("new fans");

        _equipmentLabel = GOManager.GetChildByName(clip, "Equipment").GetComponent<UILabel>();
        _equipmentLabel.text = Lang.Transl("equipment");

        SetAnchorLabel(_funsLabel);
        SetAnchorLabel(_equipmentLabel);

        _line1 = GOManager.GetChildByName(clip, "Line1").GetComponent<UISprite>();

        _peoples = GOManager.GetChildByName(this.clip, "Peoples");
        _peopleWidget = _peoples.GetComponent<UIWidget>();
    }

    /// <summary>
    /// Adds a PeopleGrade for each PeopleGradeE value that has a same-named child under Peoples, in
    /// enum order. Values without a child are skipped, so the list can be shorter than the enum.
    /// </summary>
    private void InitPeople()  {
        foreach (PeopleGradeE value in Enum.GetValues(typeof(PeopleGradeE))) {
            GameObject child = GOManager.GetChildByName(_peoples, value.ToString());
            if (child != null) {
                PeopleGrade people = new PeopleGrade(child);
                _peopleList.Add(people);
            }
        }
    }

    /// <summary>
    /// Wraps one fan-grade widget: the sprite on the child object and the UILabel on its "Label"
    /// child.
    /// </summary>
    private class PeopleGrade {
        public UISprite icon;
        public UILabel label;
        public GameObject clip;
        public PeopleGradeE peopleType;

        public PeopleGrade(GameObject clip) {
            icon = clip.GetComponent<UISprite>();
            label = GOManager.GetChildByName(clip, "Label").GetComponent<UILabel>();
        }

        public void Destruct() {
            icon = null;
            label = null;
        }
    }

    /// <summary>
    /// Clearing _blockPos re-enables the row centering in ResizeWindow's handler. Each object name
    /// is parsed as ColorE, with Green treated as Common, and then parsed by name into
    /// PeopleGradeE. A name missing from either enum makes Enum.Parse throw ArgumentException.
    /// Grades absent from the copied dictionary keep their previous text and color.
    /// </summary>
    public void GetPeoples() {
        _blockPos = false;

        _itemDict = new Dictionary<PeopleGradeE, int>(CalculationController.Instance.ZoneFansDict);
        if (_peopleList != null) {
            for (int i = 0; i < _peopleList.Count; i++) {
                CalendarDay.ColorE type = (CalendarDay.ColorE)Enum.Parse(typeof(CalendarDay.ColorE), _peopleList[i].icon.name);
                if (type == CalendarDay.ColorE.Green) type = CalendarDay.ColorE.Common;
                PeopleGradeE key = (PeopleGradeE)Enum.Parse(typeof(PeopleGradeE), type.ToString());
                if (_itemDict.ContainsKey(key)) {
                    _peopleList[i].icon.color = CalendarDay.GetColor(type);
                    _peopleList[i].label.color = CalendarDay.GetColor(type);
                    _peopleList[i].label.text = SimpleIntConverter.Convert(_itemDict[key].ToString()).Replace(" ", string.Empty);
                }
            }
        }
    }

    private Dictionary<PeopleGradeE, int> _itemDict = new Dictionary<PeopleGradeE, int>();


    /// <summary>
    /// Order matters. ResizeWindow sets _widthWindow before any icon is placed. ClearPicture
    /// empties _lines, so CreateLine(0) becomes index 0, matching _currLine. ClearColorList must
    /// run before GetCountItem, which increments the color lists.
    /// </summary>
    public void SetPictureItem(RoomData roomData) {
        ResizeWindow();

        _currLine = 0;

        ClearPicture();
        ClearColorList();
        GetCountItem(roomData);
        CreateLine(_currLine);
        ShowPicture();

        ResizeTextBg();
    }

    #region Ресайз-блок для увеличения окна

    /// <summary>
    /// Assigning onChange, rather than adding to it, replaces the handler from any earlier call, so
    /// handlers do not stack.
    /// </summary>
    public void ResizeWindow() {
        ResizeLabel();

        if (_peopleList != null && _peopleList[_peopleList.Count - 1] != null) {
            _peopleList[_peopleList.Count - 1].icon.onChange = () => {
                if (!_blockPos) {
                    int sum = _titleLabel.width >= 300 ? 0 : 13;
                    // Centers the people row in the background. Example: background width 400,
                    // title width 320 (sum 0), last icon x 100, label width 30: 100*1.5*0.92=138,
                    // plus 30 gives 168, and (400-168)/2 = 116.
                    float newPos = Mathf.FloorToInt((_textBg.width - sum - (_peopleList[_peopleList.Count - 1].icon.transform.localPosition.x * _scale * 0.92f +
                        _peopleList[_peopleList.Count - 1].label.width)) / 2);
                    // A new position within 3 of the last applied one is ignored, so small size
                    // jitter does not shift the row.
                    if (Mathf.Abs(_prevPos - newPos) > 3) {
                        _prevPos = newPos;
                    }

                    // Keeps the row from starting left of _peoplesPos.
                    if (_prevPos < _peoplesPos) _prevPos = _peoplesPos;
                    _peopleList[0].icon.transform.localPosition = new Vector3(_prevPos, _peopleList[0].icon.transform.localPosition.y);

                    PeopleTween();
                }
            };
        }
    }

    /// <summary>
    /// Widens the title when the people row, scaled and padded, would reach past the title's right
    /// edge; either way _widthWindow follows the title's width.
    /// </summary>
    private void ResizeLabel() {
        // Example: last icon x 200, label width 40, title width 300 at x 0. x1 = 300+40+19 = 359 ≥
        // 300, so the title becomes (200+40)*1.5+10 = 370 wide and _widthWindow becomes 380.
        if (_peopleList != null && _peopleList[_peopleList.Count - 1] != null) {
            Vector3 vec1 = _peopleList[_peopleList.Count - 1].icon.transform.localPosition;
            float x1 = vec1.x * _scale + _peopleList[_peopleList.Count - 1].label.width + _peopleOffset;
            float x2 = _titleLabel.width + _titleLabel.transform.localPosition.x;
            if (x1 >= x2) {
                // ResizeFreely sizes the label to its text, so the overflow mode is switched
                // before an explicit width is assigned.
                if (_titleLabel.overflowMethod == UILabel.Overflow.ResizeFreely) {
                    _titleLabel.overflowMethod = UILabel.Overflow.ClampContent;
                }

                _titleLabel.width = (int)((_peopleList[_peopleList.Count - 1].icon.transform.localPosition.x +
                                           _peopleList[_peopleList.Count - 1].label.width) * _scale + _rightOffset);
                _titleLabel.height = _titleLabel.fontSize + 1;
            }
            _widthWindow = _titleLabel.width + _rightOffset;
        }
    }

    #endregion

    #region Anchor

    // устранить оффсет при расширении окна.
    private void SetAnchorLabel(UILabel label) {
        // Example: width 120 sets the anchors to -60 and +60, which keeps the label centered at
        // its current width.
        int x = label.width / 2;
        label.leftAnchor.absolute = -x;
        label.rightAnchor.absolute = x;
    }

    #endregion

    #region Метод ресайза на основе содержимого

    /// <summary>
    /// Runs after ShowPicture and uses the counts and the final _currLine from that pass.
    /// </summary>
    private void ResizeTextBg() {
        if (!CheckList(_countFood) && !CheckList(_countEquip) && !CheckList(_countDecor)) {
            // When no food, equipment or decor was counted, the decor group's last icon stays in
            // its container at y 236, and the equipment caption and divider are hidden.
            _decor[_decor.Count - 1].transform.localPosition = new Vector3(_decor[_decor.Count - 1].transform.localPosition.x, 236f);
            _equipmentLabel.gameObject.SetActive(false);
            _line1.gameObject.SetActive(false);
        }
        else {
            // Otherwise that icon is moved onto the last created row at y 0.
            _decor[_decor.Count - 1].transform.parent = _lines[_currLine].transform;
            _decor[_decor.Count - 1].transform.localPosition = new Vector3(_decor[_decor.Count - 1].transform.localPosition.x, 0f);
            _equipmentLabel.gameObject.SetActive(true);
            _line1.gameObject.SetActive(true);
        }
        // Clears the placement cursor so the next rebuild starts from a line object.
        _lastImage = null;
        _p = 0;
    }

    #endregion

    #region Блок по отображению фанов

    /// <summary>
    /// Each group passes its pool, its color counters, the slot it reads in the count list, the gap
    /// left for the next group, and a step dx (food 10, speaker 5, light and DJ 6, air hockey 10,
    /// decor 8).
    /// </summary>
    private void ShowPicture() {
        CreatePicture(_countFood, _foods, _foodColor, -1, 0f, MAXHP);
        GoNextTypeLine(_countFood, _countEquip);

        // The speakers' distance is the last speaker sprite's width plus 3, so the light group
        // starts just past it.
        CreatePicture(_countEquip, _speaker, _speakerColor, 0, _speaker[_speaker.Count - 1].GetComponent<UISprite>().width + 3, 5);
        CreatePicture(_countEquip, _light, _lightColor, 1, _light[_light.Count - 1].GetComponent<UISprite>().width + 3, 6);
        CreatePicture(_countEquip, _dj, _djColor, 2, _dj[_dj.Count - 1].GetComponent<UISprite>().width + 3, 6);
        CreatePicture(_countEquip, _airHockey, _airHockeyColor, 3, 0f, MAXHP);
        GoNextTypeLine(_countEquip, _countDecor, _countFood);

        CreatePicture(_countDecor, _decor, _decorColor, -1, 0f, 8);
    }

    /// <summary>
    /// Starts a fresh line between groups. Example: for food {2,0,0} and equipment {0,0,0,0}
    /// followed by decor {1,0,0}, the first test fails but the second passes, so decor does not
    /// share the food row.
    /// </summary>
    private void GoNextTypeLine(List<int> prev, List<int> next, List<int> first = null) {
        if ((CheckList(prev) && CheckList(next)) || (first != null && CheckList(first) && !CheckList(prev) && CheckList(next)))  {
            _currLine++;
            CreateLine(_currLine);
            _lastImage = null;
            _p = 0;
            _visibleCount = 0;
        }
    }

    /// <summary>
    /// Icons are reparented back to their group containers before the line objects are destroyed,
    /// so destroying a line does not take the pooled icons with it.
    /// </summary>
    private void ClearPicture() {
        // востановить родителя для всех обьектов картинок фанов
        ResetPicture(_foods, _foodL);
        ResetPicture(_speaker, _speakerL);
        ResetPicture(_light, _lightL);
        ResetPicture(_dj, _djL);
        ResetPicture(_airHockey, _airHockeyL);
        ResetPicture(_decor, _decorL);

        _firstElement.Clear();

        // удалить строки
        _lines.ForEach((child) => { GameObject.Destroy(child); });

        _lines = new List<GameObject>();

        // сбросить таймер, по которому выставляется следующий элемент в строку
        _prevLine = -1;
    }

    /// <summary>
    /// Returns each non-null icon to its container at the origin. Every icon except the last gets
    /// its template sprite back through GetSprite(…, 0), which undoes sprite swaps made by
    /// NextLine. A null list is skipped.
    /// </summary>
    private void ResetPicture(List<GameObject> itemList, GameObject parent) {
        if (itemList != null) {
            if (itemList.Count > 0) {
                for (int i = 0; i < itemList.Count; i++) {
                    if (itemList.Contains(itemList[i])) {
                        if (itemList[i] != null) {
                            itemList[i].transform.parent = parent.transform;
                            itemList[i].transform.localPosition = new Vector3(0f, 0f);
                            if (i != itemList.Count - 1) GetSprite(itemList[i], itemList, 0);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Copies atlas, sprite name and size from list[count]. With count 0, when list[0] is as wide
    /// as the last entry and is not itself the last, list[1] is used instead.
    /// </summary>
    private void GetSprite(GameObject obj, List<GameObject> list, int count) { // 0 => первая картинка в окне
        if (count == 0 && list[count].GetComponent<UISprite>().width == list[list.Count - 1].GetComponent<UISprite>().width && count != list.Count - 1) {
            count++;
        }

        UISprite image = obj.GetComponent<UISprite>();
        image.atlas = list[count].GetComponent<UISprite>().atlas;
        image.spriteName = list[count].GetComponent<UISprite>().spriteName;
        image.width = list[count].GetComponent<UISprite>().width;
        image.height =  list[count].GetComponent<UISprite>().height;
    }

    /// <summary>
    /// True only when the entries sum to more than zero. Example: {0,2,0,0} gives true, while null
    /// or empty gives false.
    /// </summary>
    private bool CheckList(List<int> list) {
        int sum = 0;
        bool check = false;
        if (list != null) {
            if (list.Count > 0) {
                for (int i = 0; i < list.Count; i++) {
                    sum += list[i];
                }
            }
        }

        check = sum <= 0 ? false : true;
        return check;
    }

    #region Картинки и их рендер в окно

    /// <summary>
    /// Example: food count 3, dx 10, on a new line at x 12: icons 0 and 1 go to x 12 and 22, the
    /// pool's last child goes to 32, and _lastImage becomes that child. Slot k (0 when negative)
    /// selects the count.
    /// </summary>
    private void CreatePicture(List<int> countList, List<GameObject> itemList, List<int> listColor, int k = -1, float distance = 0f, int dx = 4) {
        _visibleCount = 0;
        int check = k < 0 ? 0 : k;

        if (countList != null) {
            if (countList.Count > 0) {
                // A zero count hides the whole pool, including its last child.
                if (countList[check] == 0) {
                    foreach (GameObject obj in itemList) {
                        obj.SetActive(false);
                    }
                }
                else {
                    // Hides the unused non-last slots. Example: count 3 in a pool of 6 hides
                    // indices 2 to 4, leaving 0, 1 and 5 shown.
                    for (int i = countList[check] - 1; i < itemList.Count - 1; i++) {
                        itemList[i].SetActive(false);
                    }

                    // The first group on a line measures from the line object itself, whose x
                    // equals _firstItemPosX.
                    _lastImage = _lastImage != null ? _lastImage : _lines[_currLine];
                    for (int i = 0; i < countList[check] - 1; i++) {
                        SetParentItem(itemList[i], listColor, (_lastImage.transform.localPosition.x + _visibleCount * dx + _p), itemList, i, false, dx);
                    }
                    SetParentItem(itemList[itemList.Count - 1], listColor, (_lastImage.transform.localPosition.x + _visibleCount * dx + _p), itemList, itemList.Count - 1, true, dx);

                    // _p is set after placement, so it only spaces the next group.
                    _p = distance;
                }
            }
        }
    }

    /// <summary>
    /// SetColor consumes one color counter per placed icon. Non-last icons advance _visibleCount,
    /// and the last icon becomes _lastImage for the next group. NextLine may then move the icon, or
    /// the one after it, to a new line.
    /// </summary>
    private void SetParentItem(GameObject obj, List<int> listColor, float posX, List<GameObject> list, int count, bool last, int dx) {
        obj.gameObject.transform.parent = _lines[_currLine].transform;
        obj.gameObject.transform.localPosition = new Vector3(posX, 0f);
        obj.SetActive(true);

        SetColor(obj, listColor);

        if (!last) _visibleCount++;
        if (last) {
            _lastImage = list[count];
        }

        NextLine(obj, _lastImage.transform.localPosition.x + _visibleCount * dx, 0f, count, list);
    }

    /// <summary>
    /// Records a line's height only for an icon at exactly _firstItemPosX, and only once per line.
    /// Speaker sprites are recorded at their plain height and all others at height + 1.
    /// </summary>
    private void AddToList(GameObject obj, float posX) {
        if (posX == _firstItemPosX) {
            string spriteName = obj.GetComponent<UISprite>().spriteName;
            if (_prevLine != _currLine) {
                if (spriteName != "popup-speaker-half_hd" && spriteName != "popup-speaker_hd") _firstElement.Add(obj.GetComponent<UISprite>().height + 1);
                else _firstElement.Add(obj.GetComponent<UISprite>().height);
            }
            _prevLine = _currLine;
        }
    }

    private void NextLine(GameObject obj, float x, float y, int num, List<GameObject> list) {
        #region Перевод на след. линию последней картинки

        // A non-last icon is tested as if it were the final sprite. Example: x 300, last-sprite
        // width 40, offset 10 gives 350; with _widthWindow 340 it does not fit.
        if (num != list.Count - 1) {
            Vector3 currPos = obj.transform.localPosition;

            if (currPos.x + list[list.Count - 1].GetComponent<UISprite>().width + _rightOffset > _widthWindow) {
                // последняя картинка не влазит
                GetSprite(obj, list, list.Count - 1);

                Vector3 vec = obj.transform.localPosition;
                // If even the swapped sprite overflows, the icon gets its template back and starts
                // the next line itself, with _visibleCount 1 so the following icons step after it.
                if (vec.x + obj.GetComponent<UISprite>().width > _widthWindow) {
                    // другие картинки выезжают за пределы окна
                    GetSprite(obj, list, 0);

                    ChangeLine(obj, 1);
                }
                else {
                    // переводим на следующую линию
                    if (num + 1 <= list.Count - 1) obj = list[num + 1];
                    ChangeLine(obj, 0);
                }
            }
        }

        // The group's last icon moves to a new line when it would cross _widthWindow.
        if (num == list.Count - 1) {
            Vector3 vec = obj.transform.localPosition;
            if (vec.x + list[list.Count - 1].GetComponent<UISprite>().width + _rightOffset > _widthWindow) {
                ChangeLine(obj, 0);
            }
        }

        #endregion

        AddToList(obj, obj.transform.localPosition.x);
    }

    /// <summary>
    /// Moves obj to x _firstItemPosX on a newly created line and restarts the cursor there. count
    /// seeds _visibleCount.
    /// </summary>
    private void ChangeLine(GameObject obj, int count) {
        _currLine++;
        CreateLine(_currLine);

        obj.transform.parent = _lines[_currLine].transform;
        obj.transform.localPosition = new Vector3(_lines[_currLine].transform.localPosition.x, 0f);

        _lastImage = obj;
        _p = 0f;
        _visibleCount = count;
    }

    /// <summary>
    /// Lines are appended in creation order, so index count in _lines holds the line named with
    /// count.
    /// </summary>
    private void CreateLine(int count) {
        float x = _firstItemPosX;
        int y = 0;
        GameObject line = new GameObject("Line" + count.ToString());
        line.transform.parent = _lineL.transform;
        line.transform.localPosition = new Vector3(x, y);
        // Scale is reset to 1 after parenting, so rows are not affected by the container's scale.
        line.transform.localScale = new Vector3(1f, 1f, 1f);
        line.SetActive(true);

        _lines.Add(line);
    }

    #endregion

    #endregion

    #region Сместить позицию строк

    /// <summary>
    /// Each row sits below the previous one by _verticalRetreat plus its own recorded height.
    /// Example: heights [30,20,25] give y -180, -210 and -245.
    /// </summary>
    public void ChangePositionLine() {
        float currPos = 0f;

        for (int i = 0; i < _lines.Count; i++) {
            if (i == 0) {
                float y = _firstElement == null || _firstElement.Count <= 0 ? 0f : -150f - _firstElement[0];
                _lines[i].transform.localPosition = new Vector3(_lines[i].transform.localPosition.x, y);
            }
            else {
                if (_lines != null && i >= _lines.Count) return;
                _lines[i].transform.localPosition = new Vector3(_lines[i].transform.localPosition.x, -_verticalRetreat - _firstElement[i] + currPos);
            }

            if (i - 1 >= 0) {
                var pos = _lines[i - 1].transform.localPosition;
                currPos = pos.y - _verticalRetreat - _firstElement[i];
            }

            if (currPos == 0) currPos = _lines[0].transform.localPosition.y;
        }
    }

    #endregion

    #region Получить количество элементов

    /// <summary>
    /// Counts the room's items by fnc and aiType, capped at each pool's size. Each counted item
    /// also adds to its group's color counters.
    /// </summary>
    private void GetCountItem(RoomData roomData) {
        _countFood = new List<int> { 0, 0, 0 };
        _countEquip = new List<int> { 0, 0, 0, 0 };
        _countDecor = new List<int> { 0, 0, 0 };

        for (int i = 0; i < PlayerItemDataController.GetItemRoom(roomData.id).Count; i++) {
            if (PlayerItemDataController.GetItemRoom(roomData.id)[i].fnc == "Food") {
                if (_countFood[0] < _foods.Count) {
                    _countFood[0]++;
                    SetColorList(_foodColor, PlayerItemDataController.GetItemRoom(roomData.id)[i].curHp, PlayerItemDataController.GetItemRoom(roomData.id)[i].maxHp);
                }
            }
            else if (PlayerItemDataController.GetItemRoom(roomData.id)[i].fnc == "Equipment") {
                if (PlayerItemDataController.GetItemRoom(roomData.id)[i].aiType == "Speaker" && _countEquip[0] < _speaker.Count) {
                    _countEquip[0]++;
                    SetColorList(_speakerColor, PlayerItemDataController.GetItemRoom(roomData.id)[i].curHp, PlayerItemDataController.GetItemRoom(roomData.id)[i].maxHp);
                }
                if (PlayerItemDataController.GetItemRoom(roomData.id)[i].aiType == "Light" && _countEquip[1] < _light.Count) {
                    _countEquip[1]++;
                    SetColorList(_lightColor, PlayerItemDataController.GetItemRoom(roomData.id)[i].curHp, PlayerItemDataController.GetItemRoom(roomData.id)[i].maxHp);
                }
                if (PlayerItemDataController.GetItemRoom(roomData.id)[i].aiType == "DjConsole" && _countEquip[2] < _dj.Count) {
                    _countEquip[2]++;
                    SetColorList(_djColor, PlayerItemDataController.GetItemRoom(roomData.id)[i].curHp, PlayerItemDataController.GetItemRoom(roomData.id)[i].maxHp);
                }
                if (PlayerItemDataController.GetItemRoom(roomData.id)[i].aiType == "AirHockey" && _countEquip[3] < _airHockey.Count) {
                    _countEquip[3]++;
                    SetColorList(_airHockeyColor, PlayerItemDataController.GetItemRoom(roomData.id)[i].curHp, PlayerItemDataController.GetItemRoom(roomData.id)[i].maxHp);
                }
            }
            else if (PlayerItemDataController.GetItemRoom(roomData.id)[i].fnc == "Decor") {
                if (_countDecor[0] < _decor.Count) {
                    _countDecor[0]++;
                    SetColorList(_decorColor, PlayerItemDataController.GetItemRoom(roomData.id)[i].curHp, PlayerItemDataController.GetItemRoom(roomData.id)[i].maxHp);
                }
            }
        }
    }

    /// <summary>
    /// Integer percentage. Example: 4/10 gives 40, which goes to [1]; 3/10 gives 30, which goes to
    /// [2]. A max of 0 throws DivideByZeroException.
    /// </summary>
    private void SetColorList(List<int> list, int curr, int max) {
        int color = curr * 100 / max;

        if (color > 30) {
            list[1]++;
        }
        else if (color <= 30) {
            list[2]++;
        }
    }

    #endregion

    /// <summary>
    /// Blocks the onChange repositioning until GetPeoples clears the flag, moves the row back to
    /// _peoplesPos, and shows 0 for every grade. An empty list returns early.
    /// </summary>
    public void ResetPeoplePos() {
        if (_peopleList.Count <= 0) return;
        _blockPos = true;
        _peopleList[0].icon.cachedTransform.localPosition = new Vector3(_peoplesPos, _peopleList[0].icon.cachedTransform.localPosition.y);
        for (int i = 0; i < _peopleList.Count; i++) {
            _peopleList[i].label.text = "0";
        }
    }

    public void SetAlpha() {
        ResetPeoplePos();
    }

    public void PeopleTween() {
        _peopleWidget.alpha = 1;
    }

    /// <summary>
    /// Counters above 30% are used up first, so healthy items are colored white before red is
    /// applied. Example: {0,2,1} colors two icons white and the third red.
    /// </summary>
    private void SetColor(GameObject obj, List<int> list) {
        if (list[1] > 0) {
            obj.GetComponent<UISprite>().color = Color.white;
            list[1]--;
        }
        else if (list[2] > 0) {
            obj.GetComponent<UISprite>().color = Color.red;
            list[2]--;
        }

    }

    /// <summary>
    /// Fresh counters each rebuild, so counts from an earlier room do not carry over into SetColor.
    /// </summary>
    private void ClearColorList() {
        _foodColor = new List<int> { 0, 0, 0 };
        _speakerColor = new List<int> { 0, 0, 0 };
        _lightColor = new List<int> { 0, 0, 0 };
        _djColor = new List<int> { 0, 0, 0 };
        _airHockeyColor = new List<int> { 0, 0, 0 };
        _decorColor = new List<int> { 0, 0, 0 };
    }

    private void ClearList(List<int> list) {
        if (list != null) list.Clear();
    }

    /// <summary>
    /// Empties the data lists and drops references to the group containers. The people wrappers
    /// release their widgets before that list is cleared.
    /// </summary>
    public void Destruct() {
        _itemDict.Clear();

        ClearList(_countFood);
        ClearList(_countDecor);
        ClearList(_countEquip);

        _peopleList.ForEach(e => e.Destruct());
        _peopleList.Clear();

        _firstElement.Clear();

        _foods.Clear();
        _speaker.Clear();
        _light.Clear();
        _dj.Clear();
        _airHockey.Clear();
        _decor.Clear();
        _lines.Clear();

        _lastImage = null;
        _foodL = null;
        _speakerL = null;
        _lightL = null;
        _djL = null;
        _airHockeyL = null;
        _decorL = null;
        _lineL = null;
    }
}
