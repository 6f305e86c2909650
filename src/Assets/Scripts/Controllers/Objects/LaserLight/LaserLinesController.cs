/*
 * Drives a laser-lines effect made of child sprites and an Animator whose integer parameter
 * PatternId selects the pattern. Setup is lazy: the first ChangeState call gathers the Animator
 * and the child sprites and sends the inspector Pattern. Each state then sets the animation speed
 * and shows or hides the object. Finished gives every sprite a new random colour and, when Pattern
 * is Random, a new random pattern.
 */
using Assets.Scripts.Core.GameObjectManager;
using UnityEngine;
using System.Collections.Generic;
using Controllers.Objects.LaserLight;
using GameObjectManager = Assets.Scripts.Core.GameObjectManager;

namespace Assets.Scripts.Controllers.Objects.LaserLight {
  public class LaserLinesController : MonoBehaviour, IUObjCompatibility {

    Animator animController;
    tk2dSprite[] _imgs;
    LaserLinesPatternE _applyedPattern;
    Color _applyedColor = Color.black;
    int _patternsCount;
    bool isInit;

    public LaserLinesPatternE Pattern;
    [Range(0.0f, 15.0f)]
    public float Speed = 1;

    public Color Color = Color.red;

    void Init() {
      animController = this.gameObject.GetComponent<Animator> ();

      List<GameObject> childs = GameObjectManager.GOManager.GetAllChilds (this.gameObject);
      _imgs = new tk2dSprite[childs.Count];
      for (int i = 0; i < childs.Count; i++) {
        _imgs [i] = childs [i].GetComponent<tk2dSprite> ();
      }

      // One less than the number of enum names, so 5 for the six members.
      _patternsCount = System.Enum.GetNames(typeof(LaserLinesPatternE)).Length - 1;

      ChangeAnim (Pattern);

      isInit = true;
    }

    void Colorize() {
      for(int i = 0; i < _imgs.Length; i++) {
        _imgs [i].color = Color;
      }
      _applyedColor = Color;
    }

    void ChangeAnim(LaserLinesPatternE anim) {
      _applyedPattern = anim;
      animController.SetInteger ("PatternId", (int)_applyedPattern);
    }

    void RandomAnim() {
      if (Pattern == LaserLinesPatternE.Random) {
        // Random.Range with int bounds excludes the maximum: with _patternsCount at 5 it yields 1
        // to 4, that is LaserA to LaserD, and never Random itself.
        ChangeAnim ((LaserLinesPatternE)(Random.Range (1, _patternsCount)));
      }
    }

    public void Finished() {
      Color = LightColors.GetRandomColor ();
      Colorize ();
      RandomAnim ();
    }

    public void ChangeState(LaserLightStates state) {
      if(!isInit) {
        Init ();
      }
      switch(state) {
        case LaserLightStates.Disable:
          // Speed is zeroed before the object is deactivated; Edit and Enable both restore the
          // inspector Speed.
          animController.speed = 0;
          this.gameObject.SetActive (false);
          break;
        case LaserLightStates.Edit:
          animController.speed = Speed;
          this.gameObject.SetActive (true);
          break;
        case LaserLightStates.Enable:
          animController.speed = Speed;
          this.gameObject.SetActive (true);
          break;
      }
    }

    public enum LaserLinesPatternE {
      Random = 0,
      LaserA,
      LaserB,
      LaserC,
      LaserD,
      LaserE
    }
  }
}
