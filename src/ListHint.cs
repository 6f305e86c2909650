/*
 * Shows a titled list of rows backed by a growing pool of LineHint objects and sizes its
 * backgrounds to fit them. Show stores the row data, marks every pooled row free and calls
 * UpdateGeometry, which queues two tasks on its TaskExecutor. The first task fills rows with data
 * and lets their first text resize freely. The second stacks the rows, aligns the first column to
 * its widest entry and sizes the backgrounds before calling OnComplete.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.TaskManager;
using UnityEngine;

public class ListHint
{
    /// <summary>
    /// Rows in the pool at start: the prefab's own Line plus four clones.
    /// </summary>
    private const int POOL_COUNT = 5;

    public GameObject clip;

    private readonly TaskExecutor _tastManager = new TaskExecutor();
    private UILabel _titleLabel;
    private UISprite _titleBg;
    private UISprite _lineBg;
    private List<LineHintData> _lineHintDataList = new List<LineHintData>();
    private List<LineHint> _lineList = new List<LineHint>();
    private int _width;
    private int _height;

    public int DATA_ID;

    public ListHint(GameObject clip)
    {
        this.clip = clip;

        _titleLabel = GOManager.GetChildByName(clip, "TitleLabel").GetComponent<UILabel>();
        _titleBg = GOManager.GetChildByName(clip, "TitleBg").GetComponent<UISprite>();
        _lineBg = GOManager.GetChildByName(clip, "LineBg").GetComponent<UISprite>();

        _tastManager.updateType = TaskExecutor.UpdateTypeE.Normal;

        InitPool();
    }

    private void InitPool()
    {
        GameObject line = GOManager.GetChildByName(_lineBg.cachedGameObject, "Line");

        LineHint lineHint = new LineHint(line);
        _lineList.Add(lineHint);

        for (var i = 0; i < POOL_COUNT - 1; i++)
        {
            lineHint = new LineHint(NGUITools.AddChild(_lineBg.cachedGameObject, line));
            _lineList.Add(lineHint);
        }
    }

    /// <summary>
    /// Returns the first free row, growing the pool with a clone of row 0 when all rows are busy.
    /// </summary>
    private LineHint GetLineHint()
    {
        var line = _lineList.Find(e => e.IsBusy == false);

        if (line == null)
        {
            line = CreacteLine();
        }

        line.IsBusy = true;
        return line;
    }

    private LineHint CreacteLine()
    {
        LineHint lineHint = new LineHint(NGUITools.AddChild(_lineBg.cachedGameObject, _lineList[0].clip));
        _lineList.Add(lineHint);

        return lineHint;
    }

    /// <summary>
    /// Only clears IsBusy, so the next GetLineHint calls hand these rows out again in list order.
    /// </summary>
    private void FreeAll()
    {
        _lineList.ForEach(e => e.IsBusy = false);
    }

    public void AddLine(LineHintData lineData)
    {
        _lineHintDataList.Add(lineData);
    }

    public void UpdateGeometry(Action OnComplete)
    {
        // Clean drops tasks still queued from an earlier call, so a quick second Show replaces the
        // pending layout.
        _tastManager.Clean();
        List<LineHint> busyLineList = new List<LineHint>();

        _tastManager.AddInstantTask(new TaskAction(new System.Action(() =>
        {
            foreach (LineHintData lineData in _lineHintDataList)
            {
                LineHint lineHint = GetLineHint();
                lineHint.SetOverflowText1(UILabel.Overflow.ResizeFreely);
                lineHint.SetData(lineData);
                busyLineList.Add(lineHint);
            }
        })), false);

        // Queued after the fill task, so the sizes it reads come from labels that already hold
        // their text.
        _tastManager.AddInstantTask(new TaskAction(new System.Action(() =>
        {
            // Rows stack downward from y -6; for example, two rows 20 high go to -6 and -26, y
            // ends at -46, and the background height is |-46 - 6| = 52.
            int y = -6;
            int widthText1 = 0;

            foreach (LineHint lineHint in busyLineList)
            {
                lineHint.SetPositionY(y);
                y -= lineHint.GetHeight();
                if (widthText1 < lineHint.GetWidthText1()) widthText1 = lineHint.GetWidthText1();
            }

            busyLineList.ForEach(e =>
            {
                // Clamping every first text to the widest one lines up the second column.
                e.SetOverflowText1(UILabel.Overflow.ClampContent);
                e.SetWidthText1(widthText1);
            });


            // Width is the shared first-column width plus the first row's second text width plus
            // 10, but never less than the title label's width.
            int widthLine = widthText1 + busyLineList.FirstOrDefault().GetWidthText2() + 10;

            _lineBg.height = Mathf.Abs(y - 6);
            widthLine = widthLine <= _titleLabel.width ? _titleLabel.width : widthLine;
            _lineBg.width = widthLine;
            _titleBg.width = widthLine;
            if (OnComplete != null) OnComplete();
        })), false);
    }

    public void Show(Action OnComplete, string title, params LineHintData[] linesData)
    {
        // An empty title skips everything; with no rows the title text changes but the rows and
        // size stay as they were.
        if (string.IsNullOrEmpty(title)) return;

        _titleLabel.text = title;

        if (linesData.Length <= 0) return;

        _lineHintDataList.Clear();

        FreeAll();

        for (var i = 0; i < linesData.Length; i++)
        {
            AddLine(linesData[i]);
        }

        UpdateGeometry(OnComplete);
    }

    public int GetHeight()
    {
        // Total height is the title background plus the rows background that UpdateGeometry sized.
        return _titleBg.height + _lineBg.height;
    }

    public int GetWidth()
    {
        return _lineBg.width;
    }

    public void SetActive(bool value)
    {
        clip.SetActive(value);
    }

    public void Destruct()
    {
        _tastManager.Destruct();
        _lineHintDataList.Clear();
        _lineList.ForEach(e => e.Destruct());
        _lineList.Clear();
    }
}
