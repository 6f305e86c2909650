namespace Assets.Scripts.Controllers.TargetTween
{
	/// <summary>
	/// A scenery figure that TargetTweenController starts and stops by tween type.
	/// </summary>
	public interface ITargetTween
	{
		void StartTweenByType(TargetTweenController.TargetTweenTypeE tweenType);

		void Destruct();
	}
}
