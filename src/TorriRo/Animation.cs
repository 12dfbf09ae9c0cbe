namespace TorriRo
{
	public static class Animation
	{
		/// <summary>
		/// Safe to call every frame: does nothing without an animation or a clip of that name, and
		/// leaves a clip that is already playing alone.
		/// </summary>
		public static void Play(UnityEngine.Animation animation, string clipName)
		{
			if (animation == null || string.IsNullOrEmpty(clipName) || animation[clipName] == null)
			{
				return;
			}

			if (!animation.IsPlaying(clipName))
			{
				animation.Play(clipName);
			}
		}
	}
}
