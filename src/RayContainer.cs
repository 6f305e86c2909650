/*
 * Pools ray sprites loaded from the "UObjectComp/RayContainer" prefab under a given parent,
 * together with a "Point" marker. Get hands out a free ray and clones the first ray when all are
 * busy. ReturnRay and ReturnAll hide rays and mark them free. Each RayObj stretches and rotates
 * toward another decor object's container, and shows a compatibility value as thickness, colour
 * and animation.
 */
using Assets.Scripts.Core.GameObjectManager;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.SceneObjects;
using UnityEngine;

public class RayContainer
{
    private GameObject _container;

    private List<RayObj> _listRay = new List<RayObj>();

    public Transform cashedTransform;

    public tk2dSprite _point;

    /// <summary>
    /// Every tiled sprite in the prefab joins the pool, hidden and free through the RayObj
    /// constructor. The prefab also needs a "Point" child with a tk2dSprite.
    /// </summary>
    public RayContainer(GameObject parent)
    {
        GameObject pref = (GameObject)Resources.Load("UObjectComp/RayContainer");
        _container = NGUITools.AddChild(parent, pref);
        cashedTransform = _container.transform;

        tk2dTiledSprite[] rayTiledSprites = _container.GetComponentsInChildren<tk2dTiledSprite>();
        for (int i = 0; i < rayTiledSprites.Length; i++)
        {
            RayObj rayObj = new RayObj(rayTiledSprites[i], rayTiledSprites[i].GetComponent<tk2dSpriteAnimator>());
            _listRay.Add(rayObj);
        }
        _point = _container.GetChildByName("Point").GetComponent<tk2dSprite>();
    }

    /// <summary>
    /// The point is shown even when a new ray has to be created. Free rays are reused in pool
    /// order.
    /// </summary>
    public RayObj Get()
    {
        ShowPoint(true);
        RayObj ray = _listRay.Find(e => !e.isBusy);
        if (ray != null)
        {
            ray.Get();
            return ray;
        }
        return Create();
    }

    /// <summary>
    /// Leaves the point visible. Only ReturnAll hides it.
    /// </summary>
    public void ReturnRay(RayObj ray)
    {
        ray.Reset();
    }

    public void ReturnAll()
    {
        _listRay.ForEach(e => e.Reset());
        ShowPoint(false);
    }

    public void ShowPoint(bool value)
    {
        _point.gameObject.SetActive(value);
    }

    /// <summary>
    /// Clones the first pooled ray's object, so the prefab needs at least one tiled sprite. The
    /// clone joins the pool already busy.
    /// </summary>
    private RayObj Create()
    {
        GameObject rayGameObject = NGUITools.AddChild(_container, _listRay.FirstOrDefault().cachedTransform.gameObject);
        RayObj ray = new RayObj(rayGameObject.GetComponent<tk2dTiledSprite>(), rayGameObject.GetComponent<tk2dSpriteAnimator>());
        _listRay.Add(ray);
        ray.Get();
        return ray;
    }

    public class RayObj
    {
        public bool isBusy;

        public tk2dTiledSprite sprite;

        public Transform cachedTransform;

        private tk2dSpriteAnimator anim;

        public RayObj(tk2dTiledSprite sprite, tk2dSpriteAnimator anim)
        {
            this.sprite = sprite;
            this.anim = anim;
            this.cachedTransform = sprite.gameObject.transform;
            Reset();
        }

        public void SetColor(Color clr)
        {
            sprite.color = clr;
        }

        /// <summary>
        /// Thresholds: 0 or below is red with thickness 10; up to 0.3 is orange with the red clip
        /// and thickness 10; up to 0.6 is yellow with thickness 5; above that is green with
        /// thickness 3. Example: 0.45 gives yellow and thickness 5. This call resets the length to
        /// 1, so it must come before SetTarget.
        /// </summary>
        public void SetCompatibility(float compatibility)
        {
            Color clr;
            if (compatibility <= 0)
            {
                sprite.dimensions = new Vector2(1, 10);
                clr = Color.red;
                anim.Play("red");
            }
            else if (compatibility <= 0.3f)
            {
                sprite.dimensions = new Vector2(1, 10);
                clr = new Color(1, 0.44f, 0);
                anim.Play("red");
            }
            else if (compatibility <= 0.6f)
            {
                sprite.dimensions = new Vector2(1, 5);
                clr = Color.yellow;
                anim.Play("yellow");
            }
            else
            {
                sprite.dimensions = new Vector2(1, 3);
                clr = Color.green;
                anim.Play("green");
            }
            sprite.color = clr;
        }

        /// <summary>
        /// Rotates from this ray's position toward the target's container and sets the length to
        /// the distance between them, keeping the current thickness. It also shows the target's
        /// point.
        /// </summary>
        public void SetTarget(UObjDecor obj)
        {
            Vector3 targetPos = obj.GetRayContainer().cashedTransform.position;
            obj.GetRayContainer().ShowPoint(true);
            cachedTransform.rotation = GOManager.FaceObject(new Vector2(cachedTransform.position.x, cachedTransform.position.y), 
                new Vector2(targetPos.x, targetPos.y), GOManager.FacingDirection.RIGHT);

            float dist = Vector3.Distance(cachedTransform.position, targetPos);
            sprite.dimensions = new Vector2(dist,sprite.dimensions.y);
        }

        public void Get()
        {
            this.isBusy = true;
            this.sprite.gameObject.SetActive(true);
        }

        /// <summary>
        /// Shrinks the ray to 1×1 so that a reused ray does not keep its previous length or
        /// thickness.
        /// </summary>
        public void Reset()
        {
            this.sprite.gameObject.SetActive(false);
            this.isBusy = false;
            sprite.dimensions = new Vector2(1,1);
        }
    }
}
