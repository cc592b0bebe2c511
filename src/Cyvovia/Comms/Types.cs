#region Using Directives

using System.Runtime.InteropServices;

using Cyvovia.SharedEnums;
#endregion // Using Directives

namespace Cyvovia.Comms
{
	/// <summary>
	/// Command codes. The first group are whole messages; the rest are entries of a command set
	/// (u16CommandSetCmd), each paired with its value in TCommand.fValue.
	/// </summary>
	public enum TCommands : int
	{
		u16CommandSetCmd = (int)eCMDT95.CMDMULT,
		u16CommandStopCmd = (int)eCMDT95.CMDSTOP,
		u16SetLinkCommsModeCmd = (int)eCMDT95.CMDSETLINKMODE,
		u16WriteCalParamsEnabledCmd = (int)eCMDT95.CMDAPPLYSAMPLECAL,
		u16TestMotorCalibrateCmd = (int)eCMDT95.CMDTSTCALDISTANCE,
		u16CorLedLightLevel = (int)eCMDT95.CMDCORLIGHT,
		u16CorLed1WLevel = (int)eCMDT95.CMDCORHEATER,
		u16CorLed561NmLevel = (int)eCMDT95.CMDCORSOLENOID,
		u16CorCondenserLight = (int)eCMDT95.CMDCORCONDENSERLEDLEVEL,
		u16CorMotorTestMotion = (int)eCMDT95.CMDTESTMOTION,
		u16CorXYMotorFeedbackMode = (int)eCMDT95.CMDMOTORFEEDBACKMODE,

		u16WriteHeater1RateCmd = (int)eCMDT95MULTI.CMDRATE,
		u16WriteHeater1LimitCmd = (int)eCMDT95MULTI.CMDLIMIT,
		u16WriteHoldTimeCmd = (int)eCMDT95MULTI.CMDTIME,
		u16LnpModeCmd = (int)eCMDT95MULTI.CMDLNPSPEED,
		u16WriteXMotorLimitCmd = (int)eCMDT95MULTI.CMDXPOS,
		u16WriteYMotorLimitCmd = (int)eCMDT95MULTI.CMDYPOS,
		u16WriteXMotorVelCmd = (int)eCMDT95MULTI.CMDXVEL,
		u16WriteYMotorVelCmd = (int)eCMDT95MULTI.CMDYVEL,
		u16WriteXMotorStopCmd = (int)eCMDT95MULTI.CMDXSTOP,
		u16WriteYMotorStopCmd = (int)eCMDT95MULTI.CMDYSTOP,
		u16WriteVacLimitCmd = (int)eCMDT95MULTI.CMDVAC,
		u16WriteVacMotorLimitCmd = (int)eCMDT95MULTI.CMDVACPOSN,
		u16WriteVacMotorValveCmd = (int)eCMDT95MULTI.CMDVACSTARTSTOP,
		u16WriteRhSetPointCmd = (int)eCMDT95MULTI.CMDRH,
		u16WriteRhEnableCmd = (int)eCMDT95MULTI.CMDRHMANUALSTARTSTOP,
		u16WriteRhDesiccantCmd = (int)eCMDT95MULTI.CMDRHDRYTIME,
		u16SetThermocoupleCalParamsCmd = (int)eCMDT95MULTI.CMDSAMPLECALVALUES,
		u16WriteTstVelCmd = (int)eCMDT95MULTI.CMDTSTVEL,
		u16WriteTstDistanceCmd = (int)eCMDT95MULTI.CMDTSTPOS,
		u16WriteTstDirectionCmd = (int)eCMDT95MULTI.CMDTSTTABLEDIRN,
		u16WriteTstForceLimitCmd = (int)eCMDT95MULTI.CMDTSTFORCE,
		u16WriteTstPidKpCmd = (int)eCMDT95MULTI.CMDTSTPROP,
		u16WriteTstPidKiCmd = (int)eCMDT95MULTI.CMDTSTINT,
		u16WriteTstPidKdCmd = (int)eCMDT95MULTI.CMDTSTDERIV,
		u16WriteTstStopCmd = (int)eCMDT95MULTI.CMDTSTSTOP,
		u16TstForceModeStartCmd = (int)eCMDT95MULTI.CMDTSTFORCEMODE
	}

	/// <summary>
	/// Status bits. RUNNING_BIT is a bit of the controller's 32-bit status word, whose top byte
	/// is its error code. The motor masks test the "stopped" bits of u64DllStatus, so a motor is
	/// running when its masked bit equals MOTOR_RUNNING_BIT (0).
	/// </summary>
	public enum TStatus : ulong
	{
		RUNNING_BIT = 1UL << (int)eSTATUS.u64Heater1Started,
		MOTOR_RUNNING_BIT = 0,
		MOTORX_BIT = 1UL << (int)eSTATUS.u64XMotorStopped,
		MOTORY_BIT = 1UL << (int)eSTATUS.u64YMotorStopped,
		TEST_RUNNING_BIT = 1UL << (int)eSTATUS.u64TstMotorStopped
	}

	public enum TRhStatus : int
	{
		LIMIT_ACHIEVED_BIT = 1 << (int)eSTATUS.u64HumidityRampSetpoint
	}

	/// <summary>
	/// Bits of the vacuum unit's own status word.
	/// </summary>
	public enum TVacStatus : int
	{
		VENT_FIXED_BIT = 1 << 0
	}

	/// <summary>
	/// Remote units, by the stage group that the controller reports for them.
	/// </summary>
	public enum TUnits : int
	{
		REMOTE_UNIT_EPO3_STAGE = (int)eSTAGEGROUP.CORSTAGE,
		REMOTE_UNIT_HYDRA = (int)eSTAGEGROUP.MDSSTAGE,
		REMOTE_UNIT_VACUUM_PUMP = (int)eSTAGEGROUP.VACSTAGE,
		REMOTE_UNIT_DSC = (int)eSTAGEGROUP.DSCSTAGE,
		REMOTE_UNIT_DSC_AMBIENT_STAGE = (int)eSTAGEGROUP.DSCV2STAGE
	}

	/// <summary>
	/// The axis that the controller names with each motor slot.
	/// </summary>
	public enum TMOTORAXES : int
	{
		X_MOTOR = 0,
		Y_MOTOR,
		Z_MOTOR,
		TST_MOTOR,
		VAC_MOTOR,
		GS_MOTOR
	}

	public enum TLimit : int
	{
		CAL_HEATER1_TEMP_REF_ONE = 6,	// first sample calibration entry in TCable.fSampleCal
		PARALLAX_CHANNELS = 14			// sample calibration entries in one command set
	}

	public enum TValueTypesCorrectionRange : int
	{
		CAL_HEATER1_TEMP_REF_ONE = (int)TLimit.CAL_HEATER1_TEMP_REF_ONE
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct TStatusWord
	{
		public uint u32All;
	}

	/// <summary>
	/// A command set: u16Cmd[n] is paired with fValue[n], and a 0 in u16Cmd ends it.
	/// </summary>
	[StructLayout(LayoutKind.Sequential)]
	public class TCommand
	{
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)TLimit.PARALLAX_CHANNELS + 1)]
		public ushort[] u16Cmd = new ushort[(int)TLimit.PARALLAX_CHANNELS + 1];
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = (int)TLimit.PARALLAX_CHANNELS + 1)]
		public float[] fValue = new float[(int)TLimit.PARALLAX_CHANNELS + 1];
	}

	[StructLayout(LayoutKind.Sequential)]
	public class TRunning
	{
		public TStatusWord uStatus;
		public ulong u64DllStatus;		// eSTATUS bits
		public float fHeater1;
		public float fTimeLeft;
		public float fPwm;
		public float fLnpSpeed;
	}

	/// <summary>
	/// The stage cable's data. fSampleCal holds the sample calibrations from
	/// CAL_HEATER1_TEMP_REF_ONE onward.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public struct TCable
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string cName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string cSerial;
		public float fMinLimit;
		public float fMaxLimit;
		public float fMaxRate;
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
		public float[] fSampleCal;
	}

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	public class TContInfo
	{
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string cName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string cSerial;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
		public string cFVer;
		public TCable Cable = new TCable { fSampleCal = new float[20] };
	}

	[StructLayout(LayoutKind.Sequential)]
	public class TDllConfigs
	{
		public ulong u64StageConfig;		// eSTAGECONFIG bits
		public ulong u64ControllerConfig;	// eCONTROLLERCONFIG bits
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct TMotCable
	{
		public float fMinVel;
		public float fMaxVel;
		public float fMaxDistance;
		public float fDefSpeed;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct TMotSlot
	{
		public TMotCable Cable;
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct TTstCable
	{
		public uint u32Ident;		// TTSENSOR_IDENT of the fitted force gauge
	}

	[StructLayout(LayoutKind.Sequential)]
	public struct TTstSlot
	{
		public TTstCable Cable;
	}

	[StructLayout(LayoutKind.Sequential)]
	public class TCorStage
	{
		public float fBridgeTemp;
		public float fChamberTemp;
		public float fDewarTemp;
		public float fXPosn;
		public float fYPosn;
		public uint u32CorStatus;
		public TStatusWord uErrors;
	}

	[StructLayout(LayoutKind.Sequential)]
	public class TRhUnit
	{
		public TStatusWord uStatus;
		public float fRh;
		public float fRhSetpoint;
		public float fRhTemp;
	}

	[StructLayout(LayoutKind.Sequential)]
	public class TVacStage
	{
		public TStatusWord uStatus;
		public float fVac;
		public float fMotorPosn;
	}

	[StructLayout(LayoutKind.Sequential)]
	public class TTcVacStage
	{
		public float fVac;
		public float fMotorPosn;
	}

	[StructLayout(LayoutKind.Sequential)]
	public class TPeStage
	{
		public float fWaterTemp;
	}

	[StructLayout(LayoutKind.Sequential)]
	public class TDscStage
	{
		public float fDscCounts;
	}

	[StructLayout(LayoutKind.Sequential)]
	public class TTstStage
	{
		public float fDistance;
		public float fForce;
		public float fVel;
	}

	[StructLayout(LayoutKind.Sequential)]
	public class TMdsStage
	{
		public float fXPosn;
		public float fYPosn;
	}
}
