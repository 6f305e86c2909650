/*
 * Shows one hint line as two labels inside a clip object, with the text and colors taken from a
 * LineHintData. A line is visible only while it is marked busy. LineHintData is serializable and
 * stores each color as four floats in r, g, b, a order, rebuilding the Color when it is read.
 */
using UnityEngine;
using Assets.Scripts.Core.GameObjectManager;
using System;

public class LineHint
{
  public GameObject clip;

  private UILabel _text1;
  private UILabel _text2;

  private bool _isBusy;

  public LineHint(GameObject clip)
  {
    this.clip = clip;
    this._text1 = GOManager.GetChildByName(clip, "Text1").GetComponent<UILabel>();
    this._text2 = GOManager.GetChildByName(clip, "Text2").GetComponent<UILabel>();

    // Goes through the property, so a new line starts hidden.
    IsBusy = false;
  }

  public bool IsBusy
  {
    get { return _isBusy; }
    // Marking a line busy shows it, and freeing it hides it.
    set
    {
      _isBusy = value;
      SetActive(_isBusy);
    }
  }

  public void SetData(LineHintData data)
  {
    _text1.text = data.Text1;
    _text2.text = data.Text2;

    _text1.color = data.ColorText1;
    _text2.color = data.ColorText2;
  }

  public void SetActive(bool value)
  {
    clip.SetActive(value);
  }

  public void SetPosition(Vector3 pos)
  {
    clip.transform.localPosition = pos;
  }

  public void SetPositionY(int y)
  {
    clip.transform.localPosition = new Vector3(clip.transform.localPosition.x, y, clip.transform.localPosition.z);
  }

  public int GetWidth() { return _text1.width + _text2.width; }
  public int GetWidthText1() { return _text1.width; }
  public void SetWidthText1(int width)
  {
    _text1.width = width;
  }
  public void SetOverflowText1(UILabel.Overflow overflow)
  {
    _text1.overflowMethod = overflow;
  }
  public int GetWidthText2() { return _text2.width; }

  /// <summary>
  /// The height is that of the taller of the two labels.
  /// </summary>
  public int GetHeight() { return _text1.height <= _text2.height ? _text2.height : _text1.height; }

  public void Destruct()
  {
    _text1 = null;
    _text2 = null;

    NGUITools.Destroy(clip);
  }
}

[Serializable]
public class LineHintData
{
  private string _text1;
  private string _text2;

  /// <summary>
  /// Arrays start as all zeros, so a line built without colors reads as Color(0, 0, 0, 0).
  /// </summary>
  private float[] _colorText1 = new float[4];
  private float[] _colorText2 = new float[4];

  public LineHintData(string text1, string text2, Color colorText1, Color colorText2)
  {
    _text1 = text1;
    _text2 = text2;
    _colorText1 = GetArray(colorText1);
    _colorText2 = GetArray(colorText2);
  }

  /// <summary>
  /// Leaves both colors at their zero-filled defaults.
  /// </summary>
  public LineHintData(string text1, string text2)
  {
    _text1 = text1;
    _text2 = text2;
  }

  public Color ColorText1
  {
    get { return GetColor(_colorText1); }
    set { _colorText1 = GetArray(value); }
  }
  public Color ColorText2
  {
    get { return GetColor(_colorText2); }
    set { _colorText2 = GetArray(value); }
  }

  /// <summary>
  /// Expects an array of at least four values, in the order GetArray writes them.
  /// </summary>
  private Color GetColor(float[] colorArr)
  {
    return new Color(colorArr[0], colorArr[1], colorArr[2], colorArr[3]);
  }

  private float[] GetArray(Color color)
  {
    float[] arr = new float[4];
    arr[0] = color.r;
    arr[1] = color.g;
    arr[2] = color.b;
    arr[3] = color.a;
    return arr;
  }

  public string Text1 { get { return _text1; } }
  public string Text2 { get { return _text2; } }
}
