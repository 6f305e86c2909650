/*
 * Makes Target follow this object's position, rotation, scale and active state, in edit mode as
 * well as play mode. The first Update that has a Target caches this object's transform values.
 * Each Update then briefly parents Target under this object, snaps the chosen local values and
 * restores the old parent.
 */
using UnityEngine;

[ExecuteInEditMode]
public class AnimatorHelper : MonoBehaviour
{
    public Transform Target;

    public bool ChangeScale = true;
    public bool ChangeRotation = true;
    public bool ChangePosition = true;
    public bool AnimateColor;
    public Color32 Color;

    public bool Renderer = true;

    private Vector3 _scale;
    private Vector3 _rotation;
    private Vector3 _position;

    private GameObject _baseSprite;

    private bool _renderer = true;

    void Preinit()
    {
        _baseSprite = Target.gameObject;

        _scale = transform.localScale;
        _position = transform.position;
        _rotation = transform.eulerAngles;
    }

    void Update()
    {
        if (Target == null)
        {
            return;
        }

        if (_baseSprite == null)
        {
            Preinit();
        }

        // While parented here, a local position of zero puts Target exactly on this object; moving
        // this to (3,0,0) leaves Target at (3,0,0) once its parent is restored, since assigning
        // parent keeps world placement.
        Transform targetParrent = Target.parent;
        Target.parent = gameObject.transform;

        if (ChangeScale && _scale != transform.localScale)
        {
            _scale = transform.localScale;
            Target.transform.localScale = Vector3.one;
        }

        if (ChangeRotation)
        {
            _rotation = transform.eulerAngles;
            Target.transform.rotation = transform.rotation;
        }

        if (ChangePosition && _position != transform.position)
        {
            _position = transform.position;
            Target.transform.localPosition = Vector3.zero;
        }
        
        if (Renderer != _renderer)
        {
            _renderer = Renderer;
            Target.gameObject.SetActive(Renderer);
        }

        Target.parent = targetParrent;
    }
}
