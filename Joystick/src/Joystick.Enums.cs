namespace Joystick
{
	/// <summary>
	/// Only the value is kept by the constructor; the type does not affect how the knob snaps.
	/// </summary>
	public enum JoystickType
	{
		Analog, Digital
	}
	public enum JoystickMode
	{
		//relational = new mouse pos - initial click pos
		Relational,
		//position = from center to mouse pos
		Positional
	}
	public enum JoystickDirection
	{
		North, South, East, West,
		NorthEast, SouthEast,
		NorthWest, SouthWest,
		Center
	}
	/// <summary>
	/// Each value is a percent of the half-size the pointer must pass before leaving centre, so
	/// lower means more sensitive.
	/// </summary>
	public enum Sensitivity : int
	{
		Low = 70,
		MediumLow = 55,
		Medium = 40,
		MediumHigh = 25,
		High = 10
	}
}
