/*
 * Checks the commands Comms sends for the X/Y motors, the tensile stage and the correlative stage,
 * and which values it accepts. The connect helpers put motor cables in slots and map axes to those
 * slots before Connect, because velocity and distance maxima come from the slot an axis is mapped
 * to. Motor lines are CMDMULT commands that repeat the velocity and limit already held, so each
 * line carries the current pair. Out-of-range values return false and are not sent.
 */
using Cyvovia.Comms;
using Cyvovia.Sensors;
using Cyvovia.SharedEnums;
using Xunit;

namespace DorveTec.Tests
{
	/// <summary>
	/// X/Y motors, the tensile stage and the correlative (EPO3) stage.
	/// </summary>
	public class MotorTests : ControllerTest
	{
		/// <summary>
		/// Slot 1 drives X and slot 2 drives Y. Both cables allow velocity 10 and distance 50, and
		/// their default speeds differ, so a reading shows which slot it came from.
		/// </summary>
		private void ConnectXY(ulong u64DllStatus)
		{
			Controller.MotSlot[1].Cable = new TMotCable { fMaxVel = 10f, fMaxDistance = 50f, fDefSpeed = 2f };
			Controller.MotSlot[2].Cable = new TMotCable { fMaxVel = 10f, fMaxDistance = 50f, fDefSpeed = 3f };
			Controller.u16AxisSlot[(int)TMOTORAXES.X_MOTOR] = 1;
			Controller.u16AxisSlot[(int)TMOTORAXES.Y_MOTOR] = 2;
			Controller.Running.u64DllStatus = u64DllStatus;
			Connect();
		}

		[Fact]
		public void XAndYMotorsMoveToTheirLimitsAndStop()
		{
			ConnectXY((ulong)(TStatus.MOTORX_BIT | TStatus.MOTORY_BIT));
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32XMotorVelRW, 4f));
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32XMotorLimitRW, 20f));
			Assert.True(Stage.StartMotors(true, (uint)TMOTORAXES.X_MOTOR));
			Assert.True(Stage.StartMotors(false, (uint)TMOTORAXES.Y_MOTOR));
			// Velocity is sent at once, and the limit and the start each send the pair; the Y stop
			// line carries 4.
			Assert.Equal(new[] { "CMDMULT CMDXVEL=4", "CMDMULT CMDXVEL=4 CMDXPOS=20", "CMDMULT CMDXVEL=4 CMDXPOS=20",
								 "CMDMULT CMDYSTOP=4" }, Sent());
			// 11 exceeds the cable maximum velocity of 10 and 51 exceeds the distance limit of 50,
			// so both are refused.
			Assert.False(Stage.SetValue((uint)eVALUETYPE.u32XMotorVelRW, 11f));
			Assert.False(Stage.SetValue((uint)eVALUETYPE.u32YMotorLimitRW, 51f));
		}

		[Fact]
		public void LimitGoesAtOnceOnlyToAStoppedMotorAndVelocityStartsAtTheCableSpeed()
		{
			ConnectXY((ulong)TStatus.MOTORX_BIT);
			// X velocity starts at slot 1's default speed of 2.
			Assert.Equal(2f, Stage.GetValue((uint)eVALUETYPE.u32XMotorVelRW));
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32XMotorLimitRW, 20f));
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32YMotorLimitRW, 30f));
			// The X limit goes out at once with the cable speed, while the Y limit is held back
			// and sends nothing.
			Assert.Equal(new[] { "CMDMULT CMDXVEL=2 CMDXPOS=20" }, Sent());

			Assert.True(Stage.StartMotors(true, (uint)TMOTORAXES.Y_MOTOR));
			// Starting Y sends the held limit with velocity 0, not slot 2's default of 3.
			Assert.Equal(new[] { "CMDMULT CMDYVEL=0 CMDYPOS=30" }, Sent());
		}

		[Fact]
		public void ZSendsNothingAndAnUnknownAxisIsRefused()
		{
			ConnectXY(0);
			// Z returns true but sends nothing; the tensile axis passed to StartMotors is refused.
			Assert.True(Stage.StartMotors(true, (uint)TMOTORAXES.Z_MOTOR));
			Assert.False(Stage.StartMotors(true, (uint)TMOTORAXES.TST_MOTOR));
			Assert.Empty(Sent());
		}

		private void ConnectTensile(TTSENSOR_IDENT eGauge)
		{
			Controller.TstSlot[0].Cable.u32Ident = (uint)eGauge;
			Controller.u16TstSlot = 0;
			Controller.MotSlot[3].Cable = new TMotCable { fMaxVel = 5f, fMaxDistance = 30f };
			Controller.u16AxisSlot[(int)TMOTORAXES.TST_MOTOR] = 3;
			Controller.Running.u64DllStatus = (ulong)TStatus.TEST_RUNNING_BIT;
			Controller.TstStage.fDistance = 1.25f;
			Controller.TstStage.fForce = 12f;
			Connect();
		}

		[Fact]
		public void TensileStageMovesInPositionModeThenForceMode()
		{
			ConnectTensile(TTSENSOR_IDENT.TENSION_STAGE_200N_FORCE_GUAGE_ID);
			// The gauge reading follows the sensor ident: 200 for the 200N gauge.
			Assert.Equal(200f, Stage.GetValue((uint)eVALUETYPE.u32TstForceGaugeR));
			Assert.Equal(1.25f, Stage.GetValue((uint)eVALUETYPE.u32TstMotorPosnR));
			Assert.Equal(12f, Stage.GetValue((uint)eVALUETYPE.u32TstForceR));
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32TstMotorVelRW, 1.5f));
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32TstMotorLimitRW, -3.5f));
			// In this setup, starting the X axis drives the tensile motor: the limit -3.5 goes out
			// as position 3.5 with table direction 0.
			Assert.True(Stage.StartMotors(true, (uint)TMOTORAXES.X_MOTOR));
			Assert.Equal(new[] { "CMDMULT CMDTSTVEL=1.5", "CMDMULT CMDXVEL=1.5 CMDXPOS=-3.5",
								 "CMDMULT CMDTSTVEL=1.5 CMDTSTPOS=3.5 CMDTSTTABLEDIRN=0" }, Sent());

			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32TstForceLimitRW, 150f));
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32TstPidKpRW, 100f));
			// After SetTstMode(true), start and stop send force-mode commands that carry the force
			// limit 150 instead of a position.
			Assert.True(Stage.SetTstMode(true));
			Assert.True(Stage.StartMotors(true, (uint)TMOTORAXES.X_MOTOR));
			Assert.True(Stage.StartMotors(false, (uint)TMOTORAXES.X_MOTOR));
			Assert.True(Stage.CalibrateTstDistance());
			Assert.Equal(new[] { "CMDMULT CMDTSTFORCE=150", "CMDMULT CMDTSTPROP=100", "CMDMULT CMDTSTFORCEMODE=150",
								 "CMDMULT CMDTSTSTOP=150", "CMDTSTCALDISTANCE 0 0" }, Sent());
			// Kp reads back the stored 100.
			Assert.Equal(100f, Stage.GetValue((uint)eVALUETYPE.u32TstPidKpRW));
		}

		[Fact]
		public void ForceLimitIsBoundedByTheGaugeAndGainsByZero()
		{
			ConnectTensile(TTSENSOR_IDENT.TENSION_STAGE_20N_FORCE_GUAGE_ID);
			// The maximum force equals the 20N gauge capacity: 20 is accepted and 20.5 is refused.
			Assert.Equal(20f, Stage.GetMaxValue((uint)eVALUETYPE.u32TstForceLimitRW));
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32TstForceLimitRW, 20f));
			Assert.False(Stage.SetValue((uint)eVALUETYPE.u32TstForceLimitRW, 20.5f));
			// Negative PID gains are refused, so Kd still reads its initial 0.
			Assert.False(Stage.SetValue((uint)eVALUETYPE.u32TstPidKpRW, -1f));
			Assert.False(Stage.SetValue((uint)eVALUETYPE.u32TstPidKiRW, -1f));
			Assert.False(Stage.SetValue((uint)eVALUETYPE.u32TstPidKdRW, -1f));
			Assert.Equal(new[] { "CMDMULT CMDTSTFORCE=20" }, Sent());
			Assert.Equal(0f, Stage.GetValue((uint)eVALUETYPE.u32TstPidKdRW));
		}

		[Fact]
		public void WithNoTensileSlotTheGaugeIsUnknown()
		{
			// Without the tensile setup the gauge reads 0 and any force limit is refused.
			Connect();
			Assert.Equal(0f, Stage.GetValue((uint)eVALUETYPE.u32TstForceGaugeR));
			Assert.False(Stage.SetValue((uint)eVALUETYPE.u32TstForceLimitRW, 1f));
		}

		[Fact]
		public void CorrelativeStageLightsCondenserTestMotionAndFeedback()
		{
			// The group is set on the controller before Connect rather than through SetStageGroup.
			Controller.u16StageGroup = (ushort)eSTAGEGROUP.CORSTAGE;
			Connect();
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32CMS196Light, 80f));
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32CMS196Heater, 30f));
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32CMS196Solenoid, 1f));
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32CMS196CondensorLedLevel, 55f));
			// 101 returns true yet sends nothing, and the level stays at 55.
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32CMS196CondensorLedLevel, 101f));
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32TestMotion, 1f));
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32XYMotorFeedbackMode, 0f));
			// Feedback mode 2 is likewise accepted but not sent, so the mode stays 0.
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32XYMotorFeedbackMode, 2f));
			// Correlative settings go out as single commands, each with a trailing 0 argument.
			Assert.Equal(new[] { "CMDCORLIGHT 80 0", "CMDCORHEATER 30 0", "CMDCORSOLENOID 1 0", "CMDCORCONDENSERLEDLEVEL 55 0",
								 "CMDTESTMOTION 1 0", "CMDMOTORFEEDBACKMODE 0 0" }, Sent());
			Assert.Equal(55f, Stage.GetValue((uint)eVALUETYPE.u32CMS196CondensorLedLevel));
			Assert.Equal(1f, Stage.GetValue((uint)eVALUETYPE.u32TestMotion));
			Assert.Equal(0f, Stage.GetValue((uint)eVALUETYPE.u32XYMotorFeedbackMode));

			SetStageGroup(eSTAGEGROUP.STDSTAGE);
			// Outside the correlative group the light setting still returns true but sends
			// nothing.
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32CMS196Light, 80f));
			Assert.Empty(Sent());
		}
	}
}
