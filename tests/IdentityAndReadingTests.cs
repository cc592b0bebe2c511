/*
 * Checks how Comms reports identity, readings, limits and resolutions from what the controller
 * publishes. Each test sets fields on the inherited Controller, calls Connect, then reads back
 * through Stage. Between reads, SetStageGroup switches the stage group and Sync lets a changed
 * controller field reach the next read. Sent returns only the commands written since its previous
 * call, so a test can check one batch at a time. One test builds its own Comms with no address
 * set, to check the defaults before any report arrives.
 */
using System;
using System.Threading;

using Cyvovia.Comms;
using Cyvovia.SharedEnums;
using Xunit;

namespace DorveTec.Tests
{
	public class IdentityAndReadingTests : ControllerTest
	{
		[Fact]
		public void ReportsTheControllerAndStageIdentity()
		{
			Controller.ContInfo.cName = "T95 Controller";
			Controller.ContInfo.cSerial = "C-17";
			Controller.ContInfo.cFVer = "4.2.0";
			Controller.ContInfo.Cable.cName = "35mm Stage";
			Controller.ContInfo.Cable.cSerial = "S-99";
			// The config words are bitmasks indexed by enum position; the asserts below pin
			// u64ZMotorPresent at bit 51 and u64HumidityReady at bit 46.
			Controller.DllConfigs.u64StageConfig = 1UL << (int)eSTAGECONFIG.u64ZMotorPresent;
			Controller.DllConfigs.u64ControllerConfig = 1UL << (int)eCONTROLLERCONFIG.u64HumidityReady;
			Connect();

			Assert.Equal("T95 Controller", Stage.GetControllerName());
			Assert.Equal("C-17", Stage.GetControllerSerial());
			Assert.Equal("4.2.0", Stage.GetControllerFirmwareVersion());
			Assert.Equal("35mm Stage", Stage.GetStageName());
			Assert.Equal("S-99", Stage.GetStageSerial());
			Assert.Equal(1UL << 51, Stage.GetStageConfig());
			Assert.Equal(1UL << 46, Stage.GetControllerConfig());
			// No controller field sets the DLL version, so the expected string is fixed here.
			Assert.Equal("1.0.0.0", Stage.GetDllVersion());
		}

		[Fact]
		public void AfterTheLinkDropsItConnectsAgainAndLosesNoCommand()
		{
			Controller.ContInfo.cName = "First";
			Connect();
			// The name changes only after the first connect, so reading "Second" later proves
			// identity was requested again after the reconnect.
			Controller.ContInfo.cName = "Second";
			Controller.Drop();
			// The set is issued while the link is down and still returns true; the Sent check
			// below shows it was written exactly once.
			Assert.True(Stage.SetLnpSpeed(7));
			// SpinUntil polls for up to 5000 ms because the test does not wait on the reconnect
			// itself.
			Assert.True(SpinWait.SpinUntil(() => Stage.GetControllerName() == "Second", 5000));
			Assert.Equal(new[] { "CMDMULT CMDLNPSPEED=7" }, Sent());
		}

		[Fact]
		public void EveryReadAnswersItsDefaultBeforeTheControllerReports()
		{
			// Clearing CONTROLLER_ADDRESS makes sure this Comms is read before any controller
			// report.
			Environment.SetEnvironmentVariable("CONTROLLER_ADDRESS", null);
			Comms Alone = new Comms();
			// Every getter is called for every value type only to show that none throws on empty
			// state; the results are not compared.
			foreach(uint u32Type in Enum.GetValues(typeof(eVALUETYPE)))
			{
				Alone.GetValue(u32Type);
				Alone.GetMinValue(u32Type);
				Alone.GetMaxValue(u32Type);
				Alone.GetResolution(u32Type);
			}
			Assert.Null(Alone.GetControllerName());
			Assert.Equal(0u, Alone.GetControllerError());
			Assert.Equal(0UL, Alone.GetStatus());
			Assert.Equal(0f, Alone.GetValue((uint)eVALUETYPE.u32Heater1TempR));
		}

		[Fact]
		public void ReadsTheHeaterAndStatusThatTheControllerReports()
		{
			Controller.Running.fHeater1 = 37.5f;
			Controller.Running.fPwm = 42f;
			// The DLL status comes back as one 64-bit word: MOTORX_BIT and the ramp-setpoint bit
			// are expected as bits 1 and 43.
			Controller.Running.u64DllStatus = (ulong)TStatus.MOTORX_BIT | 1UL << (int)eSTATUS.u64Heater1RampSetpoint;
			Connect();

			Assert.Equal(37.5f, Stage.GetValue((uint)eVALUETYPE.u32Heater1TempR));
			Assert.Equal(42f, Stage.GetValue((uint)eVALUETYPE.u32Heater1PowerR));
			Assert.Equal((1UL << 43) | (1UL << 1), Stage.GetStatus());
		}

		[Fact]
		public void ReadsFollowTheStageGroup()
		{
			Controller.Running.fHeater1 = 20f;
			Controller.CorStage.fBridgeTemp = -150f;
			Controller.CorStage.fChamberTemp = -120f;
			Controller.CorStage.fDewarTemp = -190f;
			Controller.CorStage.fXPosn = 1.5f;
			Controller.CorStage.u32CorStatus = 0x300;
			Controller.MdsStage.fXPosn = 7f;
			Controller.VacStage.fVac = 0.02f;
			Controller.VacStage.fMotorPosn = 3f;
			Controller.TcVacStage.fVac = 900f;
			Controller.TcVacStage.fMotorPosn = 4f;
			Controller.PeStage.fWaterTemp = 18f;
			Controller.DscStage.fDscCounts = 1234f;
			Connect();

			// A standard stage reads the heater, the TC vacuum and the cooling water; what it
			// lacks reads 1.0.
			Assert.Equal(20f, Stage.GetValue((uint)eVALUETYPE.u32Heater1TempR));
			// While the group is standard, vacuum and the vacuum motor come from TcVacStage, not
			// VacStage.
			Assert.Equal(900f, Stage.GetValue((uint)eVALUETYPE.u32VacuumR));
			Assert.Equal(4f, Stage.GetValue((uint)eVALUETYPE.u32VacMotorLimitRW));
			Assert.Equal(18f, Stage.GetValue((uint)eVALUETYPE.u32CoolingWaterTempR));
			Assert.Equal(1f, Stage.GetValue((uint)eVALUETYPE.u32Heater2TempR));
			Assert.Equal(1f, Stage.GetValue((uint)eVALUETYPE.u32XMotorPosnR));
			Assert.Equal(1f, Stage.GetValue((uint)eVALUETYPE.u32DscR));
			Assert.Equal(1f, Stage.GetValue((uint)eVALUETYPE.u32CMS196Status));

			// In the correlative group, heaters 1 to 3 read the bridge, chamber and dewar
			// temperatures, and heater 4 reads NaN rather than the 1.0 default.
			SetStageGroup(eSTAGEGROUP.CORSTAGE);
			Assert.Equal(-150f, Stage.GetValue((uint)eVALUETYPE.u32Heater1TempR));
			Assert.Equal(-120f, Stage.GetValue((uint)eVALUETYPE.u32Heater2TempR));
			Assert.Equal(-190f, Stage.GetValue((uint)eVALUETYPE.u32Heater3TempR));
			Assert.True(float.IsNaN(Stage.GetValue((uint)eVALUETYPE.u32Heater4TempR)));
			Assert.Equal(1.5f, Stage.GetValue((uint)eVALUETYPE.u32XMotorPosnR));
			Assert.Equal(0x300, Stage.GetValue((uint)eVALUETYPE.u32CMS196Status));
			Assert.Equal(3f, Stage.GetValue((uint)eVALUETYPE.u32CMS196Light));

			SetStageGroup(eSTAGEGROUP.MDSSTAGE);
			// The MDS group takes X position from MdsStage (7) instead of CorStage (1.5).
			Assert.Equal(7f, Stage.GetValue((uint)eVALUETYPE.u32XMotorPosnR));

			SetStageGroup(eSTAGEGROUP.VACSTAGE);
			Assert.Equal(0.02f, Stage.GetValue((uint)eVALUETYPE.u32VacuumR));
			Assert.Equal(3f, Stage.GetValue((uint)eVALUETYPE.u32VacMotorLimitRW));

			SetStageGroup(eSTAGEGROUP.DSCSTAGE);
			Assert.Equal(1234f, Stage.GetValue((uint)eVALUETYPE.u32DscR));
		}

		[Fact]
		public void SimulationModeNamesTheStageInTheStatusRequests()
		{
			Controller.CorStage.fBridgeTemp = -100f;
			Controller.Running.fHeater1 = 25f;
			Connect();
			// Until a simulation request is made, the status requests name no stage group.
			Assert.Equal((ushort)eSTAGEGROUP.NONE, Controller.u16SimStage);

			Assert.True(Stage.SetSimulationMode((uint)eSTAGEGROUP.CORSTAGE));
			// Sync lets a status exchange complete so the controller has recorded the named group.
			Sync();
			Assert.Equal((ushort)eSTAGEGROUP.CORSTAGE, Controller.u16SimStage);
			// With CORSTAGE simulated, Heater1 reads the bridge temperature (-100), not
			// Running.fHeater1 (25).
			Assert.Equal(-100f, Stage.GetValue((uint)eVALUETYPE.u32Heater1TempR));
		}

		[Fact]
		public void ControllerErrorIsTheStatusTopByteOrTheCorrelativeStageError()
		{
			// The top byte 0x07 gives error 7 outside the correlative group; RUNNING_BIT in the
			// low bits leaves it unchanged.
			Controller.Running.uStatus.u32All = 0x07000000 | (uint)TStatus.RUNNING_BIT;
			Controller.CorStage.uErrors.u32All = 0x100;
			Connect();
			Assert.Equal(7u, Stage.GetControllerError());

			SetStageGroup(eSTAGEGROUP.CORSTAGE);
			// In the correlative group the error comes from CorStage.uErrors instead; 0x100 is
			// expected to give 27.
			Assert.Equal(27u, Stage.GetControllerError());
			// Each pattern is pushed and synced before reading. 0x3, with two bits set, is
			// expected to give 0.
			uint[] u32Codes = { 21, 28, 0 };
			uint[] u32Bits = { 0x1, 0x40, 0x3 };
			for(int i = 0; i < u32Bits.Length; i++)
			{
				Controller.CorStage.uErrors.u32All = u32Bits[i];
				Sync();
				Assert.Equal(u32Codes[i], Stage.GetControllerError());
			}
		}

		[Fact]
		public void ReportsTheLimitsOfEachValue()
		{
			Controller.ContInfo.Cable.fMinLimit = -196f;
			Controller.ContInfo.Cable.fMaxLimit = 600f;
			Controller.ContInfo.Cable.fMaxRate = 150f;
			Controller.MotSlot[2].Cable = new TMotCable { fMinVel = 0.1f, fMaxVel = 8f, fMaxDistance = 40f };
			// X maps to motor slot 2, so X velocity and distance limits come from that slot's
			// cable. Y is not mapped, and its maximum limit reads 0.
			Controller.u16AxisSlot[(int)TMOTORAXES.X_MOTOR] = 2;
			Connect();

			// The minimum rate is a fixed 0.01, not taken from the cable.
			Assert.Equal(0.01f, Stage.GetMinValue((uint)eVALUETYPE.u32Heater1RateRW));
			Assert.Equal(150f, Stage.GetMaxValue((uint)eVALUETYPE.u32Heater1RateRW));
			Assert.Equal(-196f, Stage.GetMinValue((uint)eVALUETYPE.u32Heater1LimitRW));
			Assert.Equal(600f, Stage.GetMaxValue((uint)eVALUETYPE.u32Heater1LimitRW));
			Assert.Equal(0.1f, Stage.GetMinValue((uint)eVALUETYPE.u32XMotorVelRW));
			Assert.Equal(8f, Stage.GetMaxValue((uint)eVALUETYPE.u32XMotorVelRW));
			Assert.Equal(40f, Stage.GetMaxValue((uint)eVALUETYPE.u32XMotorLimitRW));
			Assert.Equal(0f, Stage.GetMaxValue((uint)eVALUETYPE.u32YMotorLimitRW));
			Assert.Equal(0.001f, Stage.GetMinValue((uint)eVALUETYPE.u32VacuumLimitRW));
			Assert.Equal(100f, Stage.GetMaxValue((uint)eVALUETYPE.u32VacuumLimitRW));
			Assert.Equal(500f, Stage.GetMaxValue((uint)eVALUETYPE.u32TstPidKpRW));
		}

		[Fact]
		public void ResolutionOfTemperatureFollowsTheStageThenTheTable()
		{
			Connect();
			// With no stage group set, temperature resolution reads 2; other types give table
			// values such as 0.001, 0 and 1.
			Assert.Equal(2f, Stage.GetResolution((uint)eVALUETYPE.u32Heater2TempR));
			Assert.Equal(0.001f, Stage.GetResolution((uint)eVALUETYPE.u32VacuumLimitRW));
			Assert.Equal(0f, Stage.GetResolution((uint)eVALUETYPE.u32Heater1PowerR));
			Assert.Equal(1f, Stage.GetResolution((uint)eVALUETYPE.u32HoldTimeRW));

			// A DSCV2 stage changes the temperature resolution to 1.
			SetStageGroup(eSTAGEGROUP.DSCV2STAGE);
			Assert.Equal(1f, Stage.GetResolution((uint)eVALUETYPE.u32Heater1TempR));
		}
	}
}
