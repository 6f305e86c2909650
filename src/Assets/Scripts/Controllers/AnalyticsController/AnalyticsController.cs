/*
 * Forwards resource and progression events to GameAnalytics and builds design events from three
 * parts. Category parts are buffered in a static dictionary until category, subcategory and
 * outcome are all present; they are then joined with colons and sent. Adding a part whose type is
 * already buffered first sends what is buffered. Destruct flushes any incomplete buffer.
 */
using System.Collections.Generic;
using GameAnalyticsSDK;

namespace Assets.Scripts.Controllers.AnalyticsController
{
    public static class AnalyticsController
    {
        public static void SendAnalyticsEvent(GAResourceFlowType type, string currency, float amount, string itemType, string itemId)
        {
            GameAnalytics.NewResourceEvent(type, currency, amount, itemType, itemId);

            Dictionary<string, object> eventData = new Dictionary<string, object>
            {
                { "type", type.ToString() },
                { "currency", currency },
                { "amount", amount.ToString() },
                { "itemType", itemType },
                { "itemId", itemId }
            };
        }

        public static void SendAnalyticsEvent(GAProgressionStatus status, string progression1, string progression2 = "", string progression3 = "", int score = 0)
        {
            GameAnalytics.NewProgressionEvent(status, progression1, progression2, progression3, score);
            Dictionary<string, object> eventData = new Dictionary<string, object>
            {
                { "status", status.ToString() },
                { "progression1", progression1 },
                { "progression2", progression2 },
                { "progression3", progression3 },
                { "score", score }
            };
        }

        #region CATEGORIES
        public enum CategoryType
        {
            Category = 0,
            SubCategory,
            Outcome
        }

        /// <summary>
        /// Buffered parts of the next design event, holding at most one value per CategoryType.
        /// </summary>
        private static Dictionary<CategoryType, string> _nextEventDic = new Dictionary<CategoryType, string>();

        public static void AddCategoryEvent(CategoryType type, string value)
        {
            // A repeated type starts a new event: Category "a" followed by Category "b" sends "a"
            // alone and leaves "b" buffered.
            if(_nextEventDic.ContainsKey(type))
            {   
                SendCategoryEvent();
            }
            _nextEventDic.Add(type, value);

            // E.g. Category "shop", SubCategory "gold" and Outcome "buy", added in any order, are
            // sent once the third arrives.
            if(CheckReadyEvent())
            {   
                SendCategoryEvent();                
            }
        }

        public static void AddCategoryEvent(string category, string subcategory, string outcome)
        {
            // The buffer is flushed first, so the three Add calls below never meet an existing
            // key. The readiness check then always passes, and the event goes out immediately.
            if(_nextEventDic.Count > 0)
            {   
                SendCategoryEvent();
            }
            _nextEventDic.Add(CategoryType.Category, category);
            _nextEventDic.Add(CategoryType.SubCategory, subcategory);
            _nextEventDic.Add(CategoryType.Outcome, outcome);

            if(CheckReadyEvent())
            {   
                SendCategoryEvent();                
            }
        }

        private static bool CheckReadyEvent()
        {
            return _nextEventDic.ContainsKey(CategoryType.Category) && _nextEventDic.ContainsKey(CategoryType.SubCategory) && _nextEventDic.ContainsKey(CategoryType.Outcome);
        }

        private static void SendCategoryEvent()
        {
            string value = string.Empty;
            // Joins the values in the dictionary's enumeration order with ":" between them, e.g.
            // "shop:gold:buy". A separator is added only after a non-empty accumulated value.
            foreach(CategoryType type in _nextEventDic.Keys)
            {
                if(value != string.Empty)
                {
                    value += ":";
                }
                value += _nextEventDic[type];
            }
            // Cleared before sending, so the next AddCategoryEvent starts from an empty buffer.
            _nextEventDic.Clear();
            GameAnalytics.NewDesignEvent(value);
        }

        /// <summary>
        /// Sends a partial event if any parts are still buffered, e.g. only a category.
        /// </summary>
        public static void Destruct()
        {
            if(_nextEventDic.Count > 0)
            {
                SendCategoryEvent();
            }
        }

        #endregion
    }
}
