using Assets.Scripts.Controllers.Engine;
using Assets.Scripts.Windows.ThemeSelectionWindow.Data;
using Assets.Scripts.Workshop;

namespace Assets.Scripts.Controllers.Game
{
    /// <summary>
    /// Shows a tip from the Tip table in the TipWindow while tips are switched on in the options.
    /// </summary>
    public static class TipController
    {
        /// <summary>
        /// The values are the ids of the Tip table's rows.
        /// </summary>
        public enum TipMessageE
        {
            UnknownCompatibility = 1,
            PartyPopularity = 2,
            HirePerson = 3,
            GradeMarketing = 4,
            RechargFoodDrink = 5,
            ThemesInRow = 6,
            UsePersonal = 7
        }

        public static bool IsShowTips = true;

        public static void Init()
        {
            IsShowTips = GameOptionsController.Instance.TipsEnable;
        }

        public static void ShowTip(TipMessageE tip, bool withEffect = true)
        {
            var window = WindowsController.Instance.TipWindow;
            if (!IsShowTips || window == null)
                return;
            window.SetTipData(PartyData.GetTipMessage(tip));
            window.ShowIn(withEffect);
        }
    }
}
