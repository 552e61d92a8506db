/// <summary>
/// Defines injury severity levels and injury kinds as plain integers.
/// </summary>
public class ConstInjury
{
	/// <summary>
	/// Severity rises from light to critical but is spaced 0, 4, 7, 9, so the values order
	/// correctly yet are not consecutive indexes.
	/// </summary>
	public const int STATE_LIGHT					= 0;
	public const int STATE_MEDIUM					= 4;
	public const int STATE_SEVERE					= 7;
	public const int STATE_CRITICAL				= 9;
	
	/// <summary>
	/// Kinds run 0 to 9 without gaps and overlap the severity numbers, so an int alone does not say
	/// which set it belongs to.
	/// </summary>
	public const int TYPE_FATIGUE					= 0;
	public const int TYPE_CUTS					= 1;
	public const int TYPE_BRUISES					= 2;
	public const int TYPE_DEHYDRATION				= 3;
	public const int TYPE_SHIN					= 4;
	public const int TYPE_SPRAINS				= 5;
	public const int TYPE_HAMSTRING				= 6;
	public const int TYPE_HERNIA					= 7;
	public const int TYPE_BONE					= 8;
	public const int TYPE_LIGAMENT				= 9;
}
