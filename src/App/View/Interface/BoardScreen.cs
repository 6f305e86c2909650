/*
 * Drives the level-select board. PreInit names the prefab. InitChilds finds the child objects by
 * name, fills the localized labels and builds the pin tables. OnShow and OnHide switch the three
 * board menus and a per-frame title check on and off. Pins show progress from the saved current
 * level number, and the newest clipped pin is revealed by a tween. InitChilds must run before the
 * other methods, because they use the fields it sets.
 */
using UnityEngine;
using App.View;
using App.View.Screens;
using Assets.Scripts.Core.TaskManager;
using System;
using System.Collections.Generic;
using Assets.Scripts.Core.GameObjectManager;

using Holoville.HOTween;
using Assets.Scripts.Core.Localization;
using Assets.Scripts.Controllers.Game.SaveGame;
using Assets.Scripts.Controllers.Game;
using Assets.Scripts.Core.FrameManager;
using Assets.Scripts.View.Menu;
using Assets.Scripts.View;
using Assets.Scripts.View.Screens;
using Assets.Scripts.Controllers.InputButton;



namespace App.View.Interface
{
 public class BoardSceeen : ScreenComponent
  {
  /// <summary>
  /// Searched by GetFlyerOnBoard. InitFlyers and UpdateFlyers have empty bodies.
  /// </summary>
  private List<FlyerOnBoard> flyerList = new List<FlyerOnBoard>();

  private GameObject FlyersContainer;

  private GameObject PinsContainer;
  public  GameObject itemsContainer;
  /// <summary>
  /// Maps a level number to its pin object. Key 1 always comes from Pin1; keys 2 to 14 are added
  /// only when that child exists.
  /// </summary>
  private  Dictionary<int, GameObject> pins = new Dictionary<int, GameObject>();
  /// <summary>
  /// Maps a level number to the clipped sprite of the matching "clipped" child. There is no entry
  /// for 1, because the loop starts at 2.
  /// </summary>
  private Dictionary<int, tk2dClippedSprite> pinsClipped = new Dictionary<int, tk2dClippedSprite>();

  private bool initFlyers = false;
  private tk2dTextMesh ItemsTitle;
  private tk2dTextMesh ItemsTitleShadow;
  private tk2dTextMesh SelectLevelItemTitle;
  /// <summary>
  /// Exclusive upper bound of the pin loop, so only pins 2 to 14 are looked up.
  /// </summary>
  private const int     MAX_LEVEL_COUN = 15;

  /// <summary>
  /// Last description written by CheckCurrentItemName. Empty means nothing is cached, so the next
  /// check rewrites the title.
  /// </summary>
  private string currentItemName = string.Empty;

    #region Score, Time
    private tk2dTextMesh scoreTitle;
    private tk2dTextMesh scoreValue;
    private tk2dTextMesh timeTitle;
    private tk2dTextMesh timeValue;
    #endregion

    #region InfoTitleSigns
    private tk2dSpriteAnimator infoSignSelectAnimation;
    private tk2dSpriteAnimator infoSignBackAnimation;
    private tk2dSpriteAnimator infoSignChangeAnimation;
    #endregion

    #region Menus
    public BoardItemsMenu boardItemsMenu = new BoardItemsMenu();
    public BoardLevelsMenu boardLevelsMenu = new BoardLevelsMenu();
    public BoardWorkshopMenu boardWorkshopMenu = new BoardWorkshopMenu();
    #endregion

    public BoardSceeen() : base(string.Empty, 200)
   {
 
   }

        
   public override void PreInit()
    {
        SetBundlPrefab("screen", "BoardScreen");

       
       
    }


    /// <summary>
    /// The menus are initialised first. Everything after is found by child name under _clip, which
    /// ties this code to the prefab's hierarchy.
    /// </summary>
    protected override void InitChilds()
    {
        boardItemsMenu.Init(199);
        boardLevelsMenu.Init(199);
        boardWorkshopMenu.Init(199);


        #region FlyersContainer
        FlyersContainer = _clip.GetChildByName("FlyersContainer");        

      
        #endregion

        #region PinsContainer
        PinsContainer = _clip.GetChildByName("PinsContainer");
      
        // Pin1 is added without being hidden, so the first pin keeps whatever state the prefab
        // gives it.
        pins.Add(1, PinsContainer.GetChildByName("Pin1"));

        // Every pin found here is hidden. InitPins later turns on only those up to the saved
        // level.
        for (int index = 2; index < MAX_LEVEL_COUN; index++)
        {
            GameObject pinGo = PinsContainer.GetChildByName("Pin" + index);
            GameObject pinClipped = PinsContainer.GetChildByName("Pin" + index + "clipped");
            if (pinGo != null)
            {
                pins.Add(index, pinGo);
                pinGo.SetActive(false);
            }

            if (pinClipped != null)
            {
                tk2dClippedSprite cm_sprite = pinClipped.GetComponent<tk2dClippedSprite>();
                pinsClipped.Add(index, cm_sprite);                
                cm_sprite.gameObject.SetActive(false);
            }
        }

        #endregion

        #region InfoSigns
        GameObject infoSignContainer = _clip.GetChildByName("InfoSigns");
        GameObject infoSignSelectContainer = infoSignContainer.GetChildByName("InfoSignSelect");
        infoSignSelectAnimation = infoSignSelectContainer.GetChildByName("UObjSign").GetComponent<tk2dSpriteAnimator>();
        // The animation clip is picked by the name of the sign InputButtonSignController reports.
        // PlayCurrentInputSignAnimation repeats this so the icons follow later changes.
        infoSignSelectAnimation.Play(InputButtonSignController.Instance.GetPickObjectButtonSign().ToString());
        infoSignSelectAnimation.gameObject.SetActive(true);

        tk2dTextMesh infoSignSelectTitle = infoSignSelectContainer.GetChildByName("Title").GetComponent<tk2dTextMesh>();
        infoSignSelectTitle.text = Lang.Transl("select").ToUpper();
        infoSignSelectTitle.Commit();

        GameObject infoSignBackContainer = infoSignContainer.GetChildByName("InfoSignBack");
        infoSignBackAnimation = infoSignBackContainer.GetChildByName("UObjSign").GetComponent<tk2dSpriteAnimator>();
        infoSignBackAnimation.Play(InputButtonSignController.Instance.GetSkipSelectPersonButtonSign().ToString());
        tk2dTextMesh infoSignBackTitle = infoSignBackContainer.GetChildByName("Title").GetComponent<tk2dTextMesh>();
        infoSignBackTitle.text = Lang.Transl("back").ToUpper();
        infoSignBackTitle.Commit();

        GameObject infoSignChangeContainer = infoSignContainer.GetChildByName("InfoSignChange");
        infoSignChangeAnimation = infoSignChangeContainer.GetChildByName("UObjSign").GetComponent<tk2dSpriteAnimator>();
        infoSignChangeAnimation.Play(InputButtonSignController.Instance.GetPickObjectButtonSign().ToString());

        SelectLevelItemTitle = infoSignChangeContainer.GetChildByName("Title").GetComponent<tk2dTextMesh>();
        SelectLevelItemTitle.text = Lang.Transl("SELECT LEVEL");
        SelectLevelItemTitle.Commit();
        #endregion

        #region ItemsConatiner
        itemsContainer = _clip.GetChildByName("ItemsContainer");
        GameObject itemsTitleContainer = itemsContainer.GetChildByName("ItemNameContainer");
        ItemsTitle = itemsTitleContainer.GetChildByName("ItemsTitle").GetComponent<tk2dTextMesh>();
        ItemsTitleShadow = itemsTitleContainer.GetChildByName("ItemsTitleShadow").GetComponent<tk2dTextMesh>();

        GameObject itemTitle = itemsContainer.GetChildByName("TitleContainer");
        tk2dTextMesh     itemTitle3d   = itemTitle.GetChildByName("ItemsTitle").GetComponent<tk2dTextMesh>();
        tk2dTextMesh     itemTitle3dShadow   = itemTitle.GetChildByName("ItemsTitleShadow").GetComponent<tk2dTextMesh>();
       
        // The skin list starts hidden, and SelectItemsMenu turns it on.
        itemsContainer.SetActive(false);
        string itemTitleText = Lang.Transl("Skins").ToUpper();
        itemTitle3d.text = itemTitleText;
        itemTitle3d.Commit();
        itemTitle3dShadow.text = itemTitleText;
        itemTitle3dShadow.Commit();
        #endregion

        #region ScoreTime
        GameObject scoreContainer = _clip.GetChildByName("ScoreContainer");
       
        GameObject scoreTextContainer = scoreContainer.GetChildByName("ScoreTextContainer");
        scoreTitle = scoreTextContainer.GetChildByName("Title").GetComponent<tk2dTextMesh>();
        scoreValue = scoreTextContainer.GetChildByName("Value").GetComponent<tk2dTextMesh>();
        scoreTitle.text = Lang.Transl("score").ToUpper();
        scoreTitle.Commit();
        scoreValue.text = "0";
        scoreValue.Commit();

        GameObject timeTextContainer = scoreContainer.GetChildByName("TimeTextContainer");
        timeTitle = timeTextContainer.GetChildByName("Title").GetComponent<tk2dTextMesh>();
        timeValue = timeTextContainer.GetChildByName("Value").GetComponent<tk2dTextMesh>();
        timeTitle.text = Lang.Transl("time").ToUpper();
        timeTitle.Commit();
        timeValue.text = "00:00:00";
        timeValue.Commit();
        #endregion

        InitFlyers();
    }


  


    public  void InitFlyers()
    {
    }

    public void UpdateFlyers()
    {
                       
    }


    /// <summary>
    /// Linear search that returns the first flyer with a matching level number, or null when there
    /// is none, including when the list is empty.
    /// </summary>
    public FlyerOnBoard GetFlyerOnBoard(int levelNum)
    {
        foreach (FlyerOnBoard item in flyerList)
        {
            if (item.levelNumber == levelNum)
            {
                return item;
            }
        }

        return null;
    }

  protected override  void DestructChilds()
    {
        
    }


   public override void OnCompleteShow()
    {
        base.OnCompleteShow();
     
    }




    /// <summary>
    /// Pins are refreshed from the save on every show. Then the level and workshop menus open, the
    /// hint reads the select-level text, and the item title reads the select-skin text until the
    /// per-frame check replaces it.
    /// </summary>
    protected override void OnShow()
    {      
        InitFlyers();
        InitPins();
        UpdateFlyers();             
                
        boardLevelsMenu.Show();
        boardWorkshopMenu.Show();
        SelectLevelItemTitle.text = Lang.Transl("SELECT LEVEL").ToUpper();
        SelectLevelItemTitle.Commit();        
        string playerText = Lang.Transl("select skin").ToUpper();
        ChangeItemName(playerText);
        // CheckCurrentItemName runs every frame from here on, until OnHide removes it.
        FrameCreator.AddNormal(CheckCurrentItemName);
    }

    /// <summary>
    /// Undoes OnShow and SelectItemsMenu: the skin list and all three menus are hidden, and input
    /// no longer goes to a board menu. Clearing currentItemName makes the next show's check rewrite
    /// the title.
    /// </summary>
    protected override void OnHide()
    {        
        itemsContainer.SetActive(false);
        boardItemsMenu.Hide();
        boardLevelsMenu.Hide();
        boardWorkshopMenu.Hide();
        MenuInputManager.Instance.SetMenuContext(null);
        FrameCreator.RemoveNormal(CheckCurrentItemName);
        currentItemName =  string.Empty;
    }



    /// <summary>
    /// Hides the pause screen directly rather than through Gui, so Gui's current screen and back
    /// stack stay as they were. It then unpauses the game.
    /// </summary>
    public void Continue()
    {
        MenuInputManager.Instance.SetMenuContext(null);
        Gui.GamePauseScrn.Hide();
        GameController.Instance.Paused = false;
    }

    /// <summary>
    /// The title is rewritten only when the description changes, so per-frame calls cost one
    /// comparison.
    /// </summary>
    public void CheckCurrentItemName()
    {
        string itemDescr = boardItemsMenu.GetDescritionFromPlayerType();

        if (!currentItemName.Equals(itemDescr))
        {
            currentItemName = itemDescr;

            ChangeItemName(currentItemName);
        }
    }


    /// <summary>
    /// The text and its shadow copy get the same string. Each mesh is committed so the new text is
    /// shown.
    /// </summary>
    public void ChangeItemName(string name)
    {
        ItemsTitle.text = name;
        ItemsTitle.Commit();
        ItemsTitleShadow.text = name;
        ItemsTitleShadow.Commit();
    }


    /// <summary>
    /// Shows the skin list, selects its first active entry, then hands menu input to it. The hint
    /// text switches to the select-skin wording and the workshop play button appears.
    /// </summary>
    public void SelectItemsMenu()
    {
        Debug.Log("SelectItemsMenu");
        itemsContainer.SetActive(true);

        boardItemsMenu.Show();
    
        boardItemsMenu.SelectFirstActive();
        MenuInputManager.Instance.SetMenuContext(boardItemsMenu);
        boardItemsMenu.SelectFirstActive();
        SelectLevelItemTitle.text = Lang.Transl("SELECT SKIN").ToUpper();
        SelectLevelItemTitle.Commit();
        boardWorkshopMenu.ShowPlayBtn();
    }



    /// <summary>
    /// Example: a saved level of 4 turns on pins 1 to 4 and shows clipped pins 2 and 3 fully.
    /// Clipped pin 4 starts at zero width and widens to full. Pins are only ever turned on here,
    /// never off.
    /// </summary>
    private void InitPins()
    {
    
        int levelPinNum = SaveGameController.Instance.GetSaveGameData().CurrentLevelNum;
        foreach (int pinsKeyNum in pins.Keys)
        {
            if (pinsKeyNum <= levelPinNum)
            {
                pins[pinsKeyNum].SetActive(true);

            }
        }

        foreach (int pinsClipKeyNum in pinsClipped.Keys)
        {
            // Clipped pins for levels already passed are shown fully at once.
            if (pinsClipKeyNum > 1 && pinsClipKeyNum < levelPinNum)
            {
                pinsClipped[pinsClipKeyNum].gameObject.SetActive(true);       
                pinsClipped[pinsClipKeyNum].ClipRect = new Rect(0, 0, 1, 1);
              
   
            }

            // The clipped pin for the current level starts at zero width. A level of 1 matches no
            // clipped pin.
            if (pinsClipKeyNum > 1 && pinsClipKeyNum == levelPinNum)
            {
              
                pinsClipped[pinsClipKeyNum].gameObject.SetActive(true);
                pinsClipped[pinsClipKeyNum].ClipRect = new Rect(0, 0, 0, 1);

                // The ClipRect property is tweened over 0.3 seconds, with a one-second delay and
                // sine easing in and out.
                Holoville.HOTween.HOTween.To(pinsClipped[pinsClipKeyNum], 0.3f, new TweenParms().Prop("ClipRect", new Rect(0, 0, 1, 1), true).Ease(EaseType.EaseInOutSine).Delay(1));           
            }
        }

    }


    /// <summary>
    /// time is divided by 60 and then split into hours, minutes and seconds. Example: 222000 gives
    /// 3700, which becomes 1 hour, 1 minute and 40 seconds, shown as "01:01:40". Fractions are cut
    /// off: 150 gives 2.5, shown as "00:00:02".
    /// </summary>
    public void UpdateScoreAndTime(int score, int time)
    {
        
        scoreValue.text = score.ToString().ToUpper();
        scoreValue.Commit();
        double seconds = time / 60f;
        double hours = System.Math.Floor(seconds / 3600);
        double min = System.Math.Floor((seconds - hours * 3600 ) / 60);
        double sec = seconds - hours * 3600  - min * 60;
        int valueHours = (int)hours;
        int valueMin = (int)min;
        int valueSec = (int)sec;
        string textHours = valueHours.ToString();
        string textMin = valueMin.ToString();
        string textSec = valueSec.ToString();
        // Values under 10 get a leading zero. Hours of 100 or more print in full.
        if (hours < 10) textHours = "0" + valueHours;
        if (min < 10) textMin = "0" + valueMin;
        if (sec < 10) textSec = "0" + valueSec;

        string textTime =  textHours + ":" + textMin + ":" + textSec;
        timeValue.text = textTime.ToUpper();
        timeValue.Commit();

    }

    /// <summary>
    /// Reverses SelectItemsMenu's display changes. Clearing the cached name lets the per-frame
    /// check rewrite the title again.
    /// </summary>
    public void DisableItemsContainer()
    {
        itemsContainer.SetActive(false);
        boardItemsMenu.Hide();
        currentItemName = string.Empty;
        SelectLevelItemTitle.text = Lang.Transl("SELECT LEVEL").ToUpper();
        SelectLevelItemTitle.Commit();
        boardWorkshopMenu.HidePlayBtn();
    }


    /// <summary>
    /// Returns early when InitChilds has not yet set the animators. Otherwise it replays each sign
    /// with the clip for the sign now reported.
    /// </summary>
    public void PlayCurrentInputSignAnimation()
    {
        if (infoSignSelectAnimation == null || infoSignBackAnimation == null || infoSignChangeAnimation == null)
        {
            return;
        }

        infoSignSelectAnimation.Play(InputButtonSignController.Instance.GetPickObjectButtonSign().ToString());
        infoSignBackAnimation.Play(InputButtonSignController.Instance.GetSkipSelectPersonButtonSign().ToString());
        infoSignChangeAnimation.Play(InputButtonSignController.Instance.GetPickObjectButtonSign().ToString());
    }
}

/// <summary>
/// Pairs a level number with a board object. Its "Enabled" and "Disabled" children are looked up
/// once, at construction.
/// </summary>
public class FlyerOnBoard
{
    public int levelNumber;
    public GameObject flyer;
  

    public GameObject enabled;
    public GameObject disabled;


    public FlyerOnBoard(int num, GameObject go)
    {
        levelNumber = num;
        flyer = go;        
        enabled = flyer.GetChildByName("Enabled");
        disabled = flyer.GetChildByName("Disabled");
    }

  

}


}
