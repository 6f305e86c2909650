/*
 * Serializable settings and progress of one crowd inflector, plus a helper that copies one
 * record's fields into another.
 */
namespace Assets.Scripts.WorldMap
{
    using Assets.Scripts.Windows.ThemeSelectionWindow.Data;

    [System.Serializable]
    public class MapInflectorData
    {
        public int Id;
        /// <summary>
        /// Two-element arrays; CreateInflector reads StartPosition as x and y.
        /// </summary>
        public int[] Radius = new int[2];
        public float[] CurrPosition = new float[2];
        public int[] Density = new int[2];
        public int LerpSteps;
        public int Steps = 10;
        public int CurrStep;
        public int FadeOut;
        public int[] StartPosition = new int[2];
        public int[] Destination = new int[2];
        public PeopleGradeE CrowdColor = PeopleGradeE.Blue;
        public int Seed;

        /// <summary>
        /// Arrays are assigned by reference, so after a copy both records share Radius,
        /// CurrPosition, Density, StartPosition and Destination, and a change through one shows in
        /// the other.
        /// </summary>
        public static void CopyData(MapInflectorData srcData, MapInflectorData trgtData)
        {
            trgtData.Id = srcData.Id;
            trgtData.Radius = srcData.Radius;
            trgtData.CurrPosition = srcData.CurrPosition;
            trgtData.Density = srcData.Density;
            trgtData.LerpSteps = srcData.LerpSteps;
            trgtData.Steps = srcData.Steps;
            trgtData.CurrStep = srcData.CurrStep;
            trgtData.FadeOut = srcData.FadeOut;
            trgtData.StartPosition = srcData.StartPosition;
            trgtData.Destination = srcData.Destination;
            trgtData.CrowdColor = srcData.CrowdColor;
            trgtData.Seed = srcData.Seed;
        }
    }
}
