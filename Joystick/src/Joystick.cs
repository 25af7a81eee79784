/*
 * Implements a WPF on-screen joystick: a canvas with a base background image and a knob image
 * child that snaps to one of nine positions. Mouse-down captures the pointer, records the drag
 * start, starts a one-second hint timer and runs UpdateFromPoint. Each move while dragging also
 * runs UpdateFromPoint, which turns the pointer offset into a direction and calls MoveKnob.
 * MoveKnob sets the knob margin and CurrentDirection, whose setter raises DirectionChanged.
 * Mouse-up raises DirectionCommitted for any direction other than Center, restores the base image
 * and returns the knob to Center.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace Joystick
{
	public class Joystick : Canvas
	{
		/// <summary>
		/// Keys that UpdateFromPoint and ResetJoystick pass to MoveKnob to pick one of the nine
		/// knob positions.
		/// </summary>
		private const string DirectionNorth = "north";
		private const string DirectionNorthEast = "northeast";
		private const string DirectionEast = "east";
		private const string DirectionSouthEast = "southeast";
		private const string DirectionSouth = "south";
		private const string DirectionSouthWest = "southwest";
		private const string DirectionWest = "west";
		private const string DirectionNorthWest = "northwest";
		private const string DirectionCenter = "center";

		public delegate void ChangingHandler(object sender, EventArgs e);

		public event ChangingHandler DirectionChanged;
		public event ChangingHandler DirectionCommitted;

		/// <summary>
		/// Set on mouse-down and cleared on mouse-up or reset; mouse moves are ignored while it is
		/// false.
		/// </summary>
		private bool isDragging;
		private JoystickDirection currentDirection;
		private int knobToEdgeMarginPercentage;
		private Sensitivity sensitivity;
		/// <summary>
		/// Ticks once after one second of holding the button; ShowHint stops it, so the hint image
		/// appears at most once per press.
		/// </summary>
		private DispatcherTimer hintTimer = new DispatcherTimer();
		/// <summary>
		/// Relational mode measures offsets from this point, so the update on mouse-down itself
		/// always gives a zero offset and Center.
		/// </summary>
		private Point dragStart = new Point(0d, 0d);
		private Image knob = new Image();
		private BitmapImage backImage = new BitmapImage();
		private BitmapImage hintImage = new BitmapImage();
		private Size backSize = default(Size);
		private Size knobSize = default(Size);
		private JoystickMode mode = JoystickMode.Positional;

		/// <summary>
		/// The margin percentage is set through its property so it is clamped; the knob image is
		/// the canvas's only child and is placed afterwards only through its Margin.
		/// </summary>
		public Joystick(BitmapImage JoystickBack, BitmapImage JoystickTop, BitmapImage JoystickHint, JoystickType joytype, JoystickMode joymode, Size JoybackSize, Size JoyKnobSize)
		{
			On = true;
			Sensitivity = Sensitivity.MediumHigh;
			KnobToEdgeMarginPercentage = 30;
			MouseDown += Joystick_MouseDown;
			MouseUp += Joystick_MouseUp;
			MouseMove += Joystick_MouseMove;
			MouseLeave += Joystick_MouseLeave;
			SizeChanged += Joystick_SizeChanged;

			backImage = JoystickBack;
			hintImage = JoystickHint;
			mode = joymode;

			ImageBrush backgroundBrush = new ImageBrush();
			backgroundBrush.ImageSource = JoystickBack;
			Background = backgroundBrush;

			knob.Source = JoystickTop;
			knob.Stretch = Stretch.Fill;
			knob.Width = JoyKnobSize.Width;
			knob.Height = JoyKnobSize.Height;
			Children.Add(knob);

			backSize = JoybackSize;
			knobSize = JoyKnobSize;
			knob.HorizontalAlignment = HorizontalAlignment.Left;
			knob.VerticalAlignment = VerticalAlignment.Top;

			hintTimer.Interval = new TimeSpan(0, 0, 0, 1, 0);
			hintTimer.Tick += HintTimer_Tick;
		}

		public bool On { get; set; }

		public Sensitivity Sensitivity
		{
			get { return sensitivity; }
			set { sensitivity = value; }
		}

		public int KnobToEdgeMarginPercentage
		{
			get { return knobToEdgeMarginPercentage; }
			// Clamps to 1..99, so 150 becomes 99 and 0 or any negative value becomes 1.
			set
			{
				knobToEdgeMarginPercentage = value;
				if (knobToEdgeMarginPercentage >= 100)
				{
					knobToEdgeMarginPercentage = 99;
				}
				if (knobToEdgeMarginPercentage <= 0)
				{
					knobToEdgeMarginPercentage = 1;
				}
			}
		}

		public JoystickDirection CurrentDirection
		{
			get { return currentDirection; }
			// Every assignment raises DirectionChanged, even when the value does not change.
			set
			{
				currentDirection = value;
				OnDirectionChanged();
			}
		}

		private void Joystick_SizeChanged(object sender, SizeChangedEventArgs e)
		{
			// Any resize recentres the knob through ResetJoystick, which also raises
			// DirectionChanged.
			ResetJoystick();
		}

		private void Joystick_MouseUp(object sender, MouseButtonEventArgs e)
		{
			// The commit check runs before anything resets the direction; OnDirectionCommitted
			// resets the joystick itself, so the Center assignment below raises DirectionChanged
			// once more.
			if (CurrentDirection != JoystickDirection.Center)
			{
				OnDirectionCommitted();
			}
			ShowHint(false);
			isDragging = false;
			ReleaseMouseCapture();
			CurrentDirection = JoystickDirection.Center;
		}

		private void Joystick_MouseDown(object sender, MouseButtonEventArgs e)
		{
			isDragging = true;
			// The capture keeps moves and the release coming when the pointer leaves the control.
			CaptureMouse();
			hintTimer.Start();
			dragStart = e.GetPosition(this);
			UpdateFromPoint(e.GetPosition(this));
		}

		private void ShowHint(bool show)
		{
			// Swaps the background between the hint and base images and stops the timer in both
			// cases, so a release before the first tick cancels the hint.
			ImageBrush brush = new ImageBrush();
			if (show)
			{
				brush.ImageSource = hintImage;
			}
			else
			{
				brush.ImageSource = backImage;
			}
			Background = brush;
			hintTimer.Stop();
		}

		private void HintTimer_Tick(object sender, EventArgs e)
		{
			ShowHint(true);
		}

		private void Joystick_MouseLeave(object sender, MouseEventArgs e)
		{
		}

		public void ResetJoystick()
		{
			isDragging = false;
			double backHalfHeight = backSize.Height / 2d;
			double knobHalfHeight = knobSize.Height / 2d;
			double backHalfWidth = backSize.Width / 2d;
			double knobHalfWidth = knobSize.Width / 2d;
			MoveKnob(DirectionNorthWest);
			CurrentDirection = JoystickDirection.NorthWest;
			MoveKnob(DirectionCenter);
			CurrentDirection = JoystickDirection.Center;
			knob.Margin = new Thickness(backHalfWidth - knobHalfWidth, backHalfHeight - knobHalfHeight, 0d, 0d);
		}

		public void Joystick_MouseMove(object sender, MouseEventArgs e)
		{
			if (isDragging)
			{
				UpdateFromPoint(e.GetPosition(this));
			}
		}

		private void UpdateFromPoint(Point point)
		{
			// Sensitivity is a percentage of the half size, so lower enum values are more
			// sensitive: a control 200 wide at MediumHigh (25) gives thresholdX = 100 * 0.25 = 25.
			double thresholdX = ActualWidth / 2d * ((int)Sensitivity / 100d);
			double thresholdY = ActualHeight / 2d * ((int)Sensitivity / 100d);
			double offsetX = 0d;
			double offsetY = 0d;

			switch (mode)
			{
				case JoystickMode.Relational:
					offsetX = point.X - dragStart.X;
					offsetY = point.Y - dragStart.Y;
					break;
				case JoystickMode.Positional:
					// Positional offsets are measured from the control centre; with width 200, a
					// point at x = 140 gives offsetX 40, which is beyond 25, so right is true.
					offsetX = point.X - ActualWidth / 2d;
					offsetY = point.Y - ActualHeight / 2d;
					break;
			}

			// Each axis can set at most one of its two flags, so the nine combinations below
			// exclude each other and exactly one branch runs.
			bool left = offsetX < -thresholdX;
			bool right = offsetX > thresholdX;
			bool up = offsetY < -thresholdY;
			bool down = offsetY > thresholdY;

			if (up && !left && !right && !down)
			{
				MoveKnob(DirectionNorth);
			}
			if (up && left && !right && !down)
			{
				MoveKnob(DirectionNorthWest);
			}
			if (up && !left && right && !down)
			{
				MoveKnob(DirectionNorthEast);
			}
			if (!up && !left && !right && down)
			{
				MoveKnob(DirectionSouth);
			}
			if (!up && left && !right && down)
			{
				MoveKnob(DirectionSouthWest);
			}
			if (!up && !left && right && down)
			{
				MoveKnob(DirectionSouthEast);
			}
			if (!up && left && !right && !down)
			{
				MoveKnob(DirectionWest);
			}
			if (!up && !left && right && !down)
			{
				MoveKnob(DirectionEast);
			}
			if (!up && !left && !right && !down)
			{
				MoveKnob(DirectionCenter);
			}
		}

		private void MoveKnob(string direction)
		{
			double backHalfHeight = backSize.Height / 2d;
			double knobHalfHeight = knobSize.Height / 2d;
			double backHalfWidth = backSize.Width / 2d;
			double knobHalfWidth = knobSize.Width / 2d;
			double edgeMarginX = backHalfWidth * KnobToEdgeMarginPercentage / 100d;
			double edgeMarginY = backHalfHeight * KnobToEdgeMarginPercentage / 100d;

			switch (direction)
			{
				case DirectionNorth:
					if (CurrentDirection != JoystickDirection.North)
					{
						CurrentDirection = JoystickDirection.North;
						knob.Margin = new Thickness(backHalfWidth - knobHalfWidth, edgeMarginY, 0d, 0d);
					}
					break;
				case DirectionNorthEast:
					if (CurrentDirection != JoystickDirection.NorthEast)
					{
						CurrentDirection = JoystickDirection.NorthEast;
						knob.Margin = new Thickness(ActualWidth - edgeMarginX - knob.ActualWidth, edgeMarginY, 0d, 0d);
					}
					break;
				case DirectionEast:
					if (CurrentDirection != JoystickDirection.East)
					{
						CurrentDirection = JoystickDirection.East;
						knob.Margin = new Thickness(ActualWidth - edgeMarginX - knob.ActualWidth, backHalfHeight - knobHalfHeight, 0d, 0d);
					}
					break;
				case DirectionSouthEast:
					if (CurrentDirection != JoystickDirection.SouthEast)
					{
						CurrentDirection = JoystickDirection.SouthEast;
						knob.Margin = new Thickness(ActualWidth - edgeMarginX - knob.ActualWidth, ActualHeight - edgeMarginY - knob.ActualHeight, 0d, 0d);
					}
					break;
				case DirectionSouth:
					if (CurrentDirection != JoystickDirection.South)
					{
						CurrentDirection = JoystickDirection.South;
						knob.Margin = new Thickness(backHalfWidth - knobHalfWidth, ActualHeight - edgeMarginY - knob.ActualHeight, 0d, 0d);
					}
					break;
				case DirectionSouthWest:
					if (CurrentDirection != JoystickDirection.SouthWest)
					{
						CurrentDirection = JoystickDirection.SouthWest;
						knob.Margin = new Thickness(edgeMarginX, ActualHeight - edgeMarginY - knob.ActualHeight, 0d, 0d);
					}
					break;
				case DirectionWest:
					if (CurrentDirection != JoystickDirection.West)
					{
						CurrentDirection = JoystickDirection.West;
						knob.Margin = new Thickness(edgeMarginX, backHalfHeight - knobHalfHeight, 0d, 0d);
					}
					break;
				case DirectionNorthWest:
					if (CurrentDirection != JoystickDirection.NorthWest)
					{
						CurrentDirection = JoystickDirection.NorthWest;
						knob.Margin = new Thickness(edgeMarginX, edgeMarginY, 0d, 0d);
					}
					break;
				case DirectionCenter:
					if (CurrentDirection != JoystickDirection.Center)
					{
						CurrentDirection = JoystickDirection.Center;
						knob.Margin = new Thickness(backHalfWidth - knobHalfWidth, backHalfHeight - knobHalfHeight, 0d, 0d);
					}
					break;
			}
		}

		private void OnDirectionChanged()
		{
			// Copying the delegate to a local first means an unsubscribe between the null check
			// and the call cannot leave it null.
			ChangingHandler handler = DirectionChanged;
			if (handler != null)
			{
				handler(this, new EventArgs());
			}
		}

		private void OnDirectionCommitted()
		{
			ChangingHandler handler = DirectionCommitted;
			if (handler != null)
			{
				handler(this, new EventArgs());
			}
			// The knob is re-centred whether or not a handler is attached; the reset raises
			// DirectionChanged twice more before mouse-up sets Center.
			ResetJoystick();
		}
	}
}
