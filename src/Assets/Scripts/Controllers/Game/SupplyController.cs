namespace Assets.Scripts.Controllers.Game
{
    /// <summary>
    /// Holds the supply session of one play: it starts and ends with empty restock queues, so no
    /// table or light of an earlier layout is waited on.
    /// </summary>
    public class SupplyController
    {
        private bool _isActive;

        public void Init()
        {
            _isActive = true;
            PlayerItemDataController.ClearTablesToSupply();
            PlayerItemDataController.ClearLightToActivate();
        }

        public void Destruct()
        {
            if (!_isActive)
                return;
            _isActive = false;
            PlayerItemDataController.ClearTablesToSupply();
            PlayerItemDataController.ClearLightToActivate();
        }
    }
}
