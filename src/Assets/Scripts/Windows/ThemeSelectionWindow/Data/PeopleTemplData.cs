using UnityEngine;
namespace Assets.Scripts.Windows.ThemeSelectionWindow.Data
{
    // данные о шаблоном человечке для тысачи однотипных аддонов 
    [System.Serializable]
    public class PeopleTemplData
    {
        public int id;
        public string face;
        public PeopleGradeE grade;
    }
}
