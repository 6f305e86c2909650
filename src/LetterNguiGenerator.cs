/*
 * Splits a template label's text into one child label per character, lays them out left to right
 * and gives each a random vertical offset and tilt. Init builds the letters, and AlignLetters
 * records each letter's rest position. Generate draws new random poses and stores them, so
 * ButtonRandText can tween to them and later restore the rest positions. ClearLetters destroys the
 * letter objects that Init's list clear leaves behind.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[ExecuteInEditMode]
public class LetterNguiGenerator : MonoBehaviour
{
    [Serializable]
    public class LetterData
    {
        UILabel _letter;

        public Vector3 normalPos;
        public Vector3 randPos;
        public float randAngle;
        public Transform transform;
        public UIWidget.Pivot pivot { get { return _letter.pivot; } set { _letter.pivot = value; } }
        public int depth { get { return _letter.depth; } set { _letter.depth = value; } }
        public int width { get { return _letter.width; } set { _letter.width = value; } }

        public LetterData(UILabel label)
        {
            _letter = label;
            transform = label.transform;
        }

        public UILabel GetLabel()
        {
            return _letter;
        }

        public void SaveNormalPos()
        {
            normalPos = _letter.cachedTransform.localPosition;
        }

        public void ResetPos()
        {
            _letter.transform.localPosition = normalPos;
        }

        public void Destruct()
        {
            transform = null;
            // Destroys the label's GameObject immediately rather than at the end of the frame.
            if (_letter != null)
                NGUITools.DestroyImmediate(_letter.gameObject);
        }
    }

    private string _text;
    public UILabel LetterTemplate;
    [SerializeField]
    public List<LetterData> lettersList = new List<LetterData>();
    public Color color;
    public int Depth = 1;

    public void Init()
    {
        lettersList.Clear();

        // Shifts this object left by half the template width, so a row starting at local x 0 is
        // centred on the parent.
        gameObject.transform.localPosition = new Vector3(-LetterTemplate.width * 0.5f, 0f, 0f);

        _text = LetterTemplate.text;

        // Empty text leaves the list empty and skips alignment.
        if ((LetterTemplate == null) || (_text == string.Empty)) return;

        for (var i = 0; i < _text.Length; i++)
        {
            var letterText = _text[i].ToString();

            var letter = NGUITools.AddChild(gameObject, LetterTemplate.gameObject);
            letter.name = letterText == " " ? "Space" : letterText;
            var createdLetter = letter.GetComponent<UILabel>();
            // A left pivot during layout makes each letter's x its left edge, so widths can be
            // added directly.
            createdLetter.pivot = UIWidget.Pivot.Left;
            createdLetter.color = color;
            createdLetter.text = _text[i].ToString();

            LetterData letterData = new LetterData(createdLetter);
            lettersList.Add(letterData);
        }

        AlignLetters();
    }

    private void AlignLetters()
    {
        // Example: widths 20, 30 and 25 give x positions 0, 20 and 50.
        lettersList[0].transform.localPosition = new Vector3(0f, 0f, 0f);

        for (var i = 1; i < lettersList.Count; i++)
        {
            var pos = new Vector3(lettersList[i - 1].transform.localPosition.x + lettersList[i - 1].width, 0f, 0f);
            lettersList[i].transform.localPosition = pos;
        }

        // The pivot switches to Center only after layout, and the rest position is saved after
        // that switch.
        for (var i = 0; i < lettersList.Count; i++)
        {
            lettersList[i].pivot = UIWidget.Pivot.Center;
            lettersList[i].SaveNormalPos();
        }
    }

    public void ClearLetters()
    {
        for (int i = 0; i < lettersList.Count; i++)
        {
            lettersList[i].Destruct();
        }
        lettersList.Clear();
    }

    public void Generate()
    {
        for (var i = 0; i < lettersList.Count; i++)
        {
            Vector3 pos;
            Vector3 oldPos = lettersList[i].transform.localPosition;
            // Random.Range with integers excludes the maximum, so y is -3 to 2 and the angle -5 to
            // 4 degrees; x keeps the aligned value.
            pos = new Vector3(oldPos.x, UnityEngine.Random.Range(-3, 3), 0f);
            var angle = UnityEngine.Random.Range(-5, 5);
            lettersList[i].transform.localPosition = pos;
            // The tilt is written to world eulerAngles, while randAngle is later tweened as a
            // relative local angle.
            lettersList[i].transform.eulerAngles = new Vector3(0f, 0f, angle);
            lettersList[i].randPos = pos;
            lettersList[i].randAngle = angle;
        }
    }
}
