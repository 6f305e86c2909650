using UnityEngine;

namespace Assets.Scripts.Utilites.MeshGenerator
{
    /// <summary>
    /// A particle quad built in code: its vertex colour and its size.
    /// </summary>
    public class GeneratedMesh : MonoBehaviour
    {
        public Color ColorVerts = Color.white;

        public Vector3 Scale = Vector3.one;
    }
}
