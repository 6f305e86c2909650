using UnityEngine;

namespace App.View
{
    /// <summary>
    /// A prefab-backed view that can be initialised, shown, hidden and parented.
    /// </summary>
    public interface IVisualComponent
    {
        void Init(int zIndex = 0);
        void Show();
        void Hide();
        void Destruct();
        bool IsInit();
        bool IsShow();
        void SetParent(GameObject parent);
        GameObject GetContainer();
    }
}
