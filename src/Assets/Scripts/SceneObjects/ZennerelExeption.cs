/*
 * A serializable exception that carries a message, an inner exception, or an arbitrary object.
 */
using UnityEngine;

namespace Assets.Scripts.SceneObjects
{
    [System.Serializable]
    class ZennerelExeption : System.Exception
    {
        object p;

        public ZennerelExeption(){}
        /// <summary>
        /// The object is kept only in the private field and no message goes to the base, so Message
        /// keeps its default text.
        /// </summary>
        public ZennerelExeption(object p)
        {
            this.p = p;
        }
        public ZennerelExeption(string message) : base(message) { }
        public ZennerelExeption(string message, System.Exception innerException) : base(message, innerException) { }
        protected ZennerelExeption(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
