/*
 * Adds an AudioListener to its own GameObject at Start. Once InitParent sets a parent, it copies
 * that object's position every LateUpdate, so the listener follows the parent without being its
 * child.
 */
using UnityEngine;

namespace Assets.Scripts.Controllers.Audio
{
    public class AudioFixedListener : MonoBehaviour
    {

        GameObject _parent;
        public AudioFixedListener()
        {
        }

        void Start()
        {
            gameObject.AddComponent<AudioListener>();
        }

        public void InitParent(GameObject parent)
        {
            _parent = parent;
        }



        void LateUpdate()
        {
            if (_parent != null && _parent.transform != null)
            {
                transform.position = _parent.transform.position;
            }
        }
    }
}
