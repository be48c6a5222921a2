/*
 * Enumerations for game layouts, toys, socks and colors; GameType values are set explicitly to 2,
 * 3 and 4.
 */
namespace lanbevo
{
	public enum GameType
	{
		TwoSide = 2,
		WheelThree = 3,
		WheelFour = 4
	}
	public enum ToyType
	{
		Doll = 0,
		Plane = 1,
		Car = 2,
		Bear = 3,
		Rocket = 4
	}
	public enum SockType
	{
		Blue = 0,
		Green = 1,
		Orange = 2,
		Red = 3
	}
	public enum ColorType
	{
		Red = 0,
		Green = 1,
		Blue = 2,
		Orange = 3
	}
}
