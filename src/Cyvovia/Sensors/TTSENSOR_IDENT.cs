namespace Cyvovia.Sensors
{
	/// <summary>
	/// Identity that a tensile slot's cable reports for its force gauge. 0 is no known gauge.
	/// </summary>
	public enum TTSENSOR_IDENT : uint
	{
		TENSION_STAGE_20N_FORCE_GUAGE_ID = 1,
		TENSION_STAGE_200N_FORCE_GUAGE_ID = 2
	}
}
