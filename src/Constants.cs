/// <summary>
/// Values shared by the gimmick controllers.
/// </summary>
public static class Constants
{
	/// <summary>
	/// Ball IDs for BallFactory.GetBall.
	/// </summary>
	public static class BallTypes
	{
		/// <summary>
		/// The ball a gimmick releases when it is cleared (kusudama, billiard pocket, gimmick ball):
		/// the same blueberry ball the chest spills.
		/// </summary>
		public const int ClearBall = (int)BallFactory.eBallTag.BlueBerry;
	}

	/// <summary>
	/// Tags set on game objects.
	/// </summary>
	public static class GameObjectTag
	{
		public const string Ball = "Ball";
	}
}
