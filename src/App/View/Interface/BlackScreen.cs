/*
 * Declares a ScreenComponent built with an empty string and 200, whose PreInit passes "gui" and
 * "BlackScreen" to SetBundlPrefab.
 */
using UnityEngine;
using App.View;
using App.View.Screens;
using Assets.Scripts.Core.TaskManager;
using Assets.Scripts.Core.GameObjectManager;


namespace App.View.Interface
{
 public class BlackScreen : ScreenComponent
  {    
  public BlackScreen() : base(string.Empty, 200)
   {
 
   }

        
   public override void PreInit()
    {
        SetBundlPrefab("gui", "BlackScreen");
    }
}
}
