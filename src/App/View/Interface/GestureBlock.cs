/*
 * A visual component whose only behaviour is loading the "GestureBlock" prefab from the gui
 * bundle.
 */
using App.View.Screens;

namespace App.View.Interface
{
	public class GestureBlock : VisualComponent
	{
		public GestureBlock() 
		{
		}

		public override void PreInit()
		{
			SetBundlPrefab("gui", "GestureBlock");
		}
	}
}
