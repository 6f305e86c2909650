/*
 * Wraps one cell of the calendar grid, with sprites for today's marker, the click highlight, the
 * background and an event animation. CalendarWindow assigns each cell's weekday, date and clicked
 * month and drives its visibility and colors. Event data decides whether the animation shows and
 * what UpdateLabel sends to the holiday window. GetColor maps ColorE values to fixed RGB colors,
 * and any value without a case returns white.
 */
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;

public class CalendarDay
{
    public enum ColorE
    {
        Closed = 0,
        Blue = 1,
        Common = 2,
        Yellow = 3,
        Red = 4,
        Velvet = 5,
        LightBlue = 6,
        Pink = 7,
        Grey = 8,
        Green = 9,
        All = 10
    }

    public GameObject clip;
    private UISprite _selectedSprite;
    private UISprite _selectedSpriteClick;
    public UISprite _mainSprite;
    private UISpriteAnimation _anim;
    private UISprite _animSprite;

    private DayEventData _dayEventData;
    private System.DayOfWeek _dayOfWeek;
    /// <summary>
    /// Month that was on screen when the cell was last clicked. It starts at 0, which matches no
    /// month from 1 to 12.
    /// </summary>
    public int _monthClick;
    /// <summary>
    /// Set only when the cell is filled during a redraw, and kept after the cell is hidden.
    /// </summary>
    public System.DateTime date;
    public CalendarDay(GameObject Clip)
    {
        clip = Clip;
        _selectedSprite = GOManager.GetChildByName(clip, "Selected").GetComponent<UISprite>();
        _selectedSpriteClick = GOManager.GetChildByName(clip, "ClickSelected").GetComponent<UISprite>();
        _mainSprite = GOManager.GetChildByName(clip, "Background").GetComponent<UISprite>();

        _anim = GOManager.GetChildByName(clip, "Anim").GetComponent<UISpriteAnimation>();
        _animSprite = GOManager.GetChildByName(clip, "Anim").GetComponent<UISprite>();
        _monthClick = 0;
    }

    public System.DayOfWeek dayOfWeek
    {
        get { return _dayOfWeek; }
        set { _dayOfWeek = value; }
    }

    /// <summary>
    /// Storing event data also turns the animation on, and null turns it off.
    /// </summary>
    public void SetDayEventData(DayEventData data)
    {
        _dayEventData = data;
        EnabledAnim(_dayEventData != null);
    }

    /// <summary>
    /// Returns true when no event data is stored for the cell.
    /// </summary>
    public bool GetDayNull()
    {
        return _dayEventData == null;
    }

    public void Selected(bool state)
    {
        _selectedSprite.gameObject.SetActive(state);
    }

    public void EnabledAnim(bool state)
    {
        _anim.gameObject.SetActive(state);
    }

    /// <summary>
    /// Shows the holiday window with this cell's event, or hides the window when there is none.
    /// Nothing happens while the window doesn't exist.
    /// </summary>
    public void UpdateLabel()
    {
        if (Assets.Scripts.Workshop.WindowsController.Instance.HolidayWindow != null)
        {
            if (_dayEventData != null)
            {

                Assets.Scripts.Workshop.WindowsController.Instance.HolidayWindow.ShowWithData(_dayEventData);
            }
            else
            {
                Assets.Scripts.Workshop.WindowsController.Instance.HolidayWindow.Hide();
            }
        }

    }

    public void ClickSelected(bool state)
    {
        _selectedSpriteClick.gameObject.SetActive(state);
    } 

    /// <summary>
    /// Applies the same color to the background and the animation sprite, whereas SetEventColor
    /// recolors only the animation.
    /// </summary>
    public void SetColor(ColorE colorE)
    {
        Color32 c = GetColor(colorE);
        _mainSprite.color = c;
        _animSprite.color = c;
    }

    public void SetEventColor(ColorE colorE)
    {
        _animSprite.color = GetColor(colorE);
    }

    /// <summary>
    /// Cases with no branch, such as LightBlue, Pink, Grey and All, fall through to the white
    /// default.
    /// </summary>
    public static Color32 GetColor(ColorE colorE)
    {
        Color32 col = Color.white;
        switch (colorE)
        {
            case ColorE.Blue:
                col = new Color32(65, 99, 165, 255);
                break;
            case ColorE.Common:
                col = new Color32(3, 214, 130, 255);
                break;
            case ColorE.Yellow:
                col = new Color32(235, 200, 5, 255);
                break;
            case ColorE.Red:
                col = new Color32(227, 35, 35, 255);
                break;
            case ColorE.Velvet:
                col = new Color32(146, 0, 255, 255);
                break;
            case ColorE.Closed:
                col = new Color32(255, 88, 88, 255);
                break;
            case ColorE.Green:
                col = new Color32(128, 128, 128, 255);
                break;
        }
        return col;
    }

    /// <summary>
    /// A hidden cell is reset to the Blue color, so a later redraw starts from a known color.
    /// </summary>
    public void Show(bool state)
    {
        clip.SetActive(state);
        if (!state)
            SetColor(ColorE.Blue);
    }

    /// <summary>
    /// Destroys the cell's GameObject, including its child sprites, so the cell can't be used
    /// afterwards.
    /// </summary>
    public void Destruct()
    {
        _selectedSprite = null;
        _mainSprite = null;
        GameObject.Destroy(clip);
    }
}
