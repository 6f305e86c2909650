/*
 * Drives the result-screen statistics panel: the constructor finds each caption label under the
 * clip, finds its value label as a child of that caption and writes the translated caption text.
 * Setters fill in values, with -1 shown as "N/A" for visitor counts and money prefixed with "$".
 * InitButtonHints must be called separately to wire the four info buttons, which show a hint
 * window on click and hover-enter and hide it on hover-exit. Destruct drops the label references.
 */
using Assets.Scripts.Core.GameObjectManager;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Windows;
using UnityEngine;

public class  WinStatisticGroup
{
    public GameObject clip;
    public Transform cachedTransform;

    private UILabel _comesLabel;
    private UILabel _comesNameLabel;

    private UILabel _employedLabel;
    private UILabel _employedNameLabel;

    private UILabel _thrilledNameLabel;
    private UILabel _thrilledLabel;

    private UILabel _disappointedNameLabel;
    private UILabel _disappointedLabel;

    private UILabel _expensesNameLabel;
    private UILabel _expensesLabel;

    private UILabel _incomeLabel;
    private UILabel _incomeNameLabel;

    private UILabel _investmentsNameLabel;
    private UILabel _investmentsLabel;

    private UILabel _totalLabel;
    private UILabel _totalNameLabel;

    private Assets.Scripts.Workshop.Windows.ButtonBase _disappointedButton;
    private Assets.Scripts.Workshop.Windows.ButtonBase _thrilledButton;
    private Assets.Scripts.Workshop.Windows.ButtonBase _enjoyButton;
    private Assets.Scripts.Workshop.Windows.ButtonBase _invitedButton;

    /// <summary>
    /// Each value label is looked up under its caption label, not under clip, so the prefab must
    /// nest them that way.
    /// </summary>
    public WinStatisticGroup(GameObject Clip)
    {
        clip = Clip;
        cachedTransform = clip.transform;

        _comesNameLabel = GOManager.GetChildByName(clip, "ComesLabel").GetComponent<UILabel>();
        _comesLabel = GOManager.GetChildByName(_comesNameLabel.cachedGameObject, "Comes").GetComponent<UILabel>();
        _comesNameLabel.text = Lang.Transl("Invited") + ":";

        _employedNameLabel = GOManager.GetChildByName(clip, "EmployedLabel").GetComponent<UILabel>();
        _employedLabel = GOManager.GetChildByName(_employedNameLabel.cachedGameObject, "Employed").GetComponent<UILabel>();
        _employedNameLabel.text = Lang.Transl("Enjoyed") + ":";

        _thrilledNameLabel = GOManager.GetChildByName(clip, "ThrilledLabel").GetComponent<UILabel>();
        _thrilledLabel = GOManager.GetChildByName(_thrilledNameLabel.cachedGameObject, "Thrilled").GetComponent<UILabel>();
        _thrilledNameLabel.text = Lang.Transl("Thrilled") + ":";

        _disappointedNameLabel = GOManager.GetChildByName(clip, "DisappointedLabel").GetComponent<UILabel>();
        _disappointedLabel = GOManager.GetChildByName(_disappointedNameLabel.cachedGameObject, "Disappointed").GetComponent<UILabel>();
        _disappointedNameLabel.text = Lang.Transl("Disappointed") + ":";

        _expensesNameLabel = GOManager.GetChildByName(clip, "ExpensesLabel").GetComponent<UILabel>();
        _expensesLabel = GOManager.GetChildByName(_expensesNameLabel.cachedGameObject, "Expenses").GetComponent<UILabel>();
        _expensesNameLabel.text = Lang.Transl("Expenses") + ":";

        _incomeNameLabel = GOManager.GetChildByName(clip, "IncomeLabel").GetComponent<UILabel>();
        _incomeLabel = GOManager.GetChildByName(_incomeNameLabel.cachedGameObject, "Income").GetComponent<UILabel>();
        _incomeNameLabel.text = Lang.Transl("Income") + ":";

        _investmentsNameLabel = GOManager.GetChildByName(clip, "InvestmentsLabel").GetComponent<UILabel>();
        _investmentsLabel = GOManager.GetChildByName(_investmentsNameLabel.cachedGameObject, "Investments").GetComponent<UILabel>();
        _investmentsNameLabel.text = Lang.Transl("Investments") + ":";

        _totalNameLabel = GOManager.GetChildByName(clip, "TotalLabel").GetComponent<UILabel>();
        _totalLabel = GOManager.GetChildByName(_totalNameLabel.cachedGameObject, "Total").GetComponent<UILabel>();
        _totalNameLabel.text = Lang.Transl("Profit") + ":";
    }

    /// <summary>
    /// Each button uses the same show method for click and hover-enter and a matching hide method
    /// for hover-exit.
    /// </summary>
    public void InitButtonHints()
    {
        _disappointedButton = new Assets.Scripts.Workshop.Windows.ButtonBase();
        _disappointedButton.Init(GOManager.GetChildByName(clip, "DisappointedInfo").GetComponent<UIButton>(), ShowdisappointedDetailed, "button");
        _disappointedButton.SetHoverEnter(ShowdisappointedDetailed);
        _disappointedButton.SetHoverExit(HidedisappointedDetailed);

        _thrilledButton = new Assets.Scripts.Workshop.Windows.ButtonBase();
        _thrilledButton.Init(GOManager.GetChildByName(clip, "ThrilledHint").GetComponent<UIButton>(), ShowthrilledDetailed, "button");
        _thrilledButton.SetHoverEnter(ShowthrilledDetailed);
        _thrilledButton.SetHoverExit(HidethrilledDetailed);

        _enjoyButton = new Assets.Scripts.Workshop.Windows.ButtonBase();
        _enjoyButton.Init(GOManager.GetChildByName(clip, "EnjoyedHint").GetComponent<UIButton>(), ShowenjoyDetailed, "button");
        _enjoyButton.SetHoverEnter(ShowenjoyDetailed);
        _enjoyButton.SetHoverExit(HideenjoyDetailed);

        _invitedButton = new Assets.Scripts.Workshop.Windows.ButtonBase();
        _invitedButton.Init(GOManager.GetChildByName(clip, "VisitedHint").GetComponent<UIButton>(), ShowinvitedDetailed, "button");
        _invitedButton.SetHoverEnter(ShowinvitedDetailed);
        _invitedButton.SetHoverExit(HideinvitedDetailed);
    }

    /// <summary>
    /// Only the disappointed hint has detail lines, taken from the party's WinScreenData; the other
    /// three pass an empty line array.
    /// </summary>
    private void ShowdisappointedDetailed()
    {
        Assets.Scripts.Windows.WinScreenWindow.WinScreenData wsData = Assets.Scripts.Windows.ThemeSelectionWindow.Data.PartyData.WinScreenData;
        Assets.Scripts.Workshop.WindowsController.Instance.HintUniversalWindow.ShowHintClick(3, Lang.Transl("Info"), wsData.DisappointedData.ToArray());
    }

    private void ShowthrilledDetailed()
    {
        Assets.Scripts.Workshop.WindowsController.Instance.HintUniversalWindow.ShowHintClick(4, Lang.Transl("Thrilled - Visitors who spent all the money they had"), new LineHintData[0]);
    }

    private void ShowenjoyDetailed()
    {
        Assets.Scripts.Workshop.WindowsController.Instance.HintUniversalWindow.ShowHintClick(5, Lang.Transl("Enjoyed - Visitors who have no specific opinion about the party"), new LineHintData[0]);
    }

    private void ShowinvitedDetailed()
    {
        Assets.Scripts.Workshop.WindowsController.Instance.HintUniversalWindow.ShowHintClick(6, Lang.Transl("Invited - All the people who wanted to visit your party (based on entrance fees) and people who were passing by"), new LineHintData[0]);
    }

    private void HidedisappointedDetailed()
    {
        Assets.Scripts.Workshop.WindowsController.Instance.HintUniversalWindow.HideHint();
    }

    private void HidethrilledDetailed()
    {
        Assets.Scripts.Workshop.WindowsController.Instance.HintUniversalWindow.HideHint();
    }

    private void HideenjoyDetailed()
    {
        Assets.Scripts.Workshop.WindowsController.Instance.HintUniversalWindow.HideHint();
    }

    private void HideinvitedDetailed()
    {
        Assets.Scripts.Workshop.WindowsController.Instance.HintUniversalWindow.HideHint();
    }

    public void SetComes(int comes)
    {
        // -1 marks a missing count and shows the translated "N/A"; every other value, including 0,
        // is shown as a number.
        _comesLabel.text = comes != -1 ? comes.ToString() : Lang.Transl("N/A");
    }

    public void SetEmployed(int enjoyed)
    {
        _employedLabel.text = enjoyed != -1 ? enjoyed.ToString() : Lang.Transl("N/A");
    }

    public void SetThrilled(int thrilled)
    {
        _thrilledLabel.text = thrilled != -1 ? thrilled.ToString() : Lang.Transl("N/A");
    }

    public void Setdisappointed(int disappointed)
    {
        _disappointedLabel.text = disappointed != -1 ? disappointed.ToString() : Lang.Transl("N/A");
    }

    /// <summary>
    /// No formatting is applied, so -50 shows as "$-50".
    /// </summary>
    public void SetExpenses(int spent)
    {
        _expensesLabel.text = "$" + spent;
    }

    public void SetInvestments(int profit)
    {
        _investmentsLabel.text = "$" + profit;
    }

    public void SetIncome(int profit)
    {
        _incomeLabel.text = "$" + profit;
    }

    /// <summary>
    /// Only a positive total is green; 0 and losses are red, so 0 shows "$0" in red.
    /// </summary>
    public void SetTotal(int total)
    {
        _totalLabel.text = "$" + total;
        if (total > 0)
            _totalLabel.color = Color.green;
        else
            _totalLabel.color = Color.red;
    }

    public void SetActive(bool value)
    {
        clip.SetActive(value);
    }

    public void Destruct()
    {
        cachedTransform = null;
        _comesLabel = null;
        _comesNameLabel = null;
        _employedLabel = null;
        _employedNameLabel = null;
        _thrilledNameLabel = null;
        _thrilledLabel = null;
        _disappointedNameLabel = null;
        _disappointedLabel = null;
        _expensesNameLabel = null;
        _expensesLabel = null;
        _incomeLabel = null;
        _incomeNameLabel = null;
        _totalLabel = null;
        _totalNameLabel = null;
    }
}
