namespace UITween
{
	/// <summary>
	/// A contract for interface parts that toggle between opened and closed with a timed animation.
	/// </summary>
	public interface IAniamtionPartProxy
	{
		bool IsObjectOpened();

		void ChangeStatus();

		void SetAniamtioDuration(float duration);

		float GetAnimationDuration();
	}
}
