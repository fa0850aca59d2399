namespace PMNumDataPrep
{
	// Public constants of the main window: the mouse modes (equal to MOUSE_MODE)
	// and the unit-title index used to show lengths.
	public class CPublic
	{
		/// <summary>
		/// Enum casts are compile-time constants, so these can serve as case labels in an int
		/// switch.
		/// </summary>
		public const int Mouse_Zoom = (int)MOUSE_MODE.ZOOM;
		public const int Mouse_Select = (int)MOUSE_MODE.SELECT;
		public const int Mouse_Draw = (int)MOUSE_MODE.DRAW;
		public const int Mouse_Move = (int)MOUSE_MODE.MOVE;
		public const int Mouse_Pan = (int)MOUSE_MODE.PAN;

		public enum UnitIndex
		{
			denWidth = 5
		}
	}
}
