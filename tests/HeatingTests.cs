/*
 * These tests check which command sets the Comms sends, and which values it refuses, for heating,
 * LNP, humidity, vacuum and sample calibration. Each test sets TControllerStub fields before
 * Connect, so the first status answer already carries them. Each test then compares Sent() with
 * the exact rendered commands, in order.
 */
using Cyvovia.Comms;
using Cyvovia.SharedEnums;
using Xunit;

namespace DorveTec.Tests
{
	/// <summary>
	/// Heating, LNP, humidity, vacuum and sample calibration.
	/// </summary>
	public class HeatingTests : ControllerTest
	{
		private void ConnectStage()
		{
			// Refused-value cases sit just outside these bounds: -197 and 351 for the limit, and
			// 30.5 for the rate.
			Controller.ContInfo.Cable.fMinLimit = -196f;
			Controller.ContInfo.Cable.fMaxLimit = 350f;
			Controller.ContInfo.Cable.fMaxRate = 30f;
			Connect();
		}

		[Fact]
		public void HeatingSendsTheStoredRateAndLimitWhenItStarts()
		{
			ConnectStage();
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32Heater1RateRW, 10f));
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32Heater1LimitRW, 120f));
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32HoldTimeRW, 90f));
			// The hold time goes at once, while rate and limit wait for the start.
			Assert.Equal(new[] { "CMDMULT CMDTIME=90" }, Sent());

			Assert.True(Stage.StartHeating(true));
			// The stored rate and limit go together with link mode 0; the getters still read the
			// stored values afterwards.
			Assert.Equal(new[] { "CMDMULT CMDRATE=10 CMDLIMIT=120 CMDSETLINKMODE=0" }, Sent());
			Assert.Equal(10f, Stage.GetValue((uint)eVALUETYPE.u32Heater1RateRW));
			Assert.Equal(120f, Stage.GetValue((uint)eVALUETYPE.u32Heater1LimitRW));
			Assert.Equal(90f, Stage.GetValue((uint)eVALUETYPE.u32HoldTimeRW));

			Assert.True(Stage.StartHeating(false));
			Assert.Equal(new[] { "CMDSTOP 0 0" }, Sent());
		}

		[Fact]
		public void WhileRunningRateAndLimitGoAtOnceAndAStartSendsNothing()
		{
			// Running is reported from the first status, so rate and limit each go at once in a
			// set of their own, a start sends nothing, and desiccant conditioning is refused.
			Controller.Running.uStatus.u32All = (uint)TStatus.RUNNING_BIT;
			ConnectStage();
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32Heater1RateRW, 5f));
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32Heater1LimitRW, -50f));
			Assert.True(Stage.StartHeating(true));
			Assert.False(Stage.StartHumidityDesiccantConditioning(true));
			Assert.Equal(new[] { "CMDMULT CMDRATE=5", "CMDMULT CMDLIMIT=-50" }, Sent());
		}

		[Fact]
		public void RefusedValuesAnswerFalseAndSendNothing()
		{
			ConnectStage();
			// Each row pairs a value type with a value that must be refused. 0.005 is below the
			// smallest rate, and 3600000 is one second past the longest hold time. No motor or
			// vacuum slot is fitted here, and the hold time left is only read.
			float[,] fRefused = {
				{ (float)eVALUETYPE.u32Heater1RateRW, float.NaN },
				{ (float)eVALUETYPE.u32TstMotorLimitRW, float.PositiveInfinity },
				{ (float)eVALUETYPE.u32Heater1RateRW, 0.005f },
				{ (float)eVALUETYPE.u32Heater1RateRW, 30.5f },
				{ (float)eVALUETYPE.u32Heater1LimitRW, -197f },
				{ (float)eVALUETYPE.u32Heater1LimitRW, 351f },
				{ (float)eVALUETYPE.u32HoldTimeRW, -1f },
				{ (float)eVALUETYPE.u32HoldTimeRW, 3600000f },
				{ (float)eVALUETYPE.u32HumidityLimitRW, -0.5f },
				{ (float)eVALUETYPE.u32HumidityLimitRW, 100.5f },
				{ (float)eVALUETYPE.u32XMotorLimitRW, 1f },
				{ (float)eVALUETYPE.u32XMotorVelRW, 1f },
				{ (float)eVALUETYPE.u32VacuumLimitRW, 10f },
				{ (float)eVALUETYPE.u32VacMotorLimitRW, 1f },
				{ (float)eVALUETYPE.u32HoldTimeLeftR, 1f } };
			for(int i = 0; i < fRefused.GetLength(0); i++)
			{
				Assert.False(Stage.SetValue((uint)fRefused[i, 0], fRefused[i, 1]), "case " + i);
			}
			Assert.Empty(Sent());
			// A refused value is not stored either: the rate still reads its default 0.
			Assert.Equal(0f, Stage.GetValue((uint)eVALUETYPE.u32Heater1RateRW));
		}

		[Fact]
		public void TheLongestHoldTimeReportedCanBeSet()
		{
			ConnectStage();
			float fMax = Stage.GetMaxValue((uint)eVALUETYPE.u32HoldTimeRW);
			// 999 h 59 min 59 s in seconds is 3599999.
			Assert.Equal(999 * 3600 + 59 * 60 + 59, fMax);
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32HoldTimeRW, fMax));
			Assert.Equal(new[] { "CMDMULT CMDTIME=3599999" }, Sent());
		}

		[Fact]
		public void LnpModeAndSpeed()
		{
			Controller.Running.fLnpSpeed = 35f;
			Connect();
			Assert.True(Stage.SetLnpMode(true));
			Assert.True(Stage.SetLnpMode(false));
			Assert.True(Stage.SetLnpSpeed(60));
			// Mode on goes as speed 255 and off as 0; the speed read back is the controller's 35,
			// not the 60 sent.
			Assert.Equal(new[] { "CMDMULT CMDLNPSPEED=255", "CMDMULT CMDLNPSPEED=0", "CMDMULT CMDLNPSPEED=60" }, Sent());
			Assert.Equal(35f, Stage.GetValue((uint)eVALUETYPE.u32Heater1LnpSpeedR));
		}

		[Fact]
		public void HumidityLimitOverlayAndDesiccant()
		{
			Controller.RhUnit.fRh = 45f;
			Controller.RhUnit.fRhSetpoint = 50f;
			Controller.RhUnit.fRhTemp = 31f;
			Connect();
			Assert.True(Stage.StartHeating(true));
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32HumidityLimitRW, 50f));
			Assert.True(Stage.StartHumidity(true));
			Assert.True(Stage.StartHumidity(false));
			Assert.True(Stage.StartHumidityDesiccantConditioning(true));
			Assert.False(Stage.StartHumidityDesiccantConditioning(false));
			// Starting heating with nothing stored sends rate and limit 0, and desiccant
			// conditioning sends a dry time of 3600.
			Assert.Equal(new[] { "CMDMULT CMDRATE=0 CMDLIMIT=0 CMDSETLINKMODE=0", "CMDMULT CMDRH=50", "CMDMULT CMDRHMANUALSTARTSTOP=1", "CMDMULT CMDRHMANUALSTARTSTOP=0",
								 "CMDMULT CMDRHDRYTIME=3600" }, Sent());
			Assert.Equal(45f, Stage.GetValue((uint)eVALUETYPE.u32HumidityR));
			Assert.Equal(50f, Stage.GetValue((uint)eVALUETYPE.u32HumidityLimitRW));
			Assert.Equal(31f, Stage.GetValue((uint)eVALUETYPE.u32HumidityTempR));
		}

		[Fact]
		public void OnceTheHumidityLimitIsAchievedOnlyStopsAreSent()
		{
			// Once the controller reports the limit achieved, both starts are refused and only the
			// stops are sent.
			Controller.RhUnit.uStatus.u32All = (uint)TRhStatus.LIMIT_ACHIEVED_BIT;
			Connect();
			Assert.False(Stage.StartHumidity(true));
			Assert.False(Stage.StartHumidityDesiccantConditioning(true));
			Assert.True(Stage.StartHumidityDesiccantConditioning(false));
			Assert.True(Stage.StartHumidity(false));
			Assert.Equal(new[] { "CMDMULT CMDRHDRYTIME=0", "CMDMULT CMDRHMANUALSTARTSTOP=0" }, Sent());
		}

		[Fact]
		public void VacuumSendsItsStoredLimitWithTheValve()
		{
			Controller.u16VacSlot = 1;
			// Fitting vacuum slot 1 and the vacuum motor in slot 4 lets both limits be accepted.
			Controller.u16AxisSlot[(int)TMOTORAXES.VAC_MOTOR] = 4;
			Connect();
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32VacuumLimitRW, 10f));
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32VacMotorLimitRW, 3f));
			Assert.True(Stage.StartVacuum(true));
			Assert.True(Stage.StartVacuum(false));
			// The motor limit goes at once; the vacuum limit is stored and sent with each valve
			// command.
			Assert.Equal(new[] { "CMDMULT CMDVACPOSN=3", "CMDMULT CMDVAC=10 CMDVACSTARTSTOP=1",
								 "CMDMULT CMDVAC=10 CMDVACSTARTSTOP=0" }, Sent());
			Assert.Equal(10f, Stage.GetValue((uint)eVALUETYPE.u32VacuumLimitRW));
		}

		[Fact]
		public void VacuumLimitAtTheBoundsIsSentButNotStored()
		{
			Controller.u16VacSlot = 1;
			Connect();
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32VacuumLimitRW, 10f));
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32VacuumLimitRW, 2000f));
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32VacuumLimitRW, 0.0005f));
			// 2000 and 0.0005 are sent but leave the stored limit at 10.
			Assert.Equal(new[] { "CMDMULT CMDVAC=2000", "CMDMULT CMDVAC=0.0005" }, Sent());
			Assert.Equal(10f, Stage.GetValue((uint)eVALUETYPE.u32VacuumLimitRW));

			Controller.VacStage.uStatus.u32All = (uint)TVacStatus.VENT_FIXED_BIT;
			// Sync makes the vent bit visible to Stage before the next value is set, and only then
			// is 5 stored.
			Sync();
			Assert.True(Stage.SetValue((uint)eVALUETYPE.u32VacuumLimitRW, 5f));
			Assert.Equal(new[] { "CMDMULT CMDVAC=5" }, Sent());
			Assert.Equal(5f, Stage.GetValue((uint)eVALUETYPE.u32VacuumLimitRW));
		}

		private void StageSampleCals(float[] fRefs, float[] fActs)
		{
			for(int i = 0; i < 5; i++)
			{
				// Reference and actual value types each step by 2: the fifth actual is
				// u32SampleActOneRW + 8.
				Assert.True(Stage.SetValue((uint)eVALUETYPE.u32SampleRefOneRW + 2 * (uint)i, fRefs[i]));
				Assert.True(Stage.SetValue((uint)eVALUETYPE.u32SampleActOneRW + 2 * (uint)i, fActs[i]));
			}
		}

		[Fact]
		public void SampleCalibrationsAreSavedAppliedAndReadBack()
		{
			Connect();
			StageSampleCals(new[] { 25f, 50f, 75f, 100f, 125f }, new[] { 27f, 49f, 76f, 99f, 145f });
			Assert.True(Stage.SaveSampleCals());
			Assert.True(Stage.ApplySampleCals(true));
			string cEntries = "";
			// Fourteen entries go in one set: a 0, the five references, two 0s, the five actuals
			// and a 0.
			foreach(float fCal in new[] { 0f, 25f, 50f, 75f, 100f, 125f, 0f, 0f, 27f, 49f, 76f, 99f, 145f, 0f })
			{
				cEntries += " CMDSAMPLECALVALUES=" + fCal;
			}
			Assert.Equal(new[] { "CMDMULT" + cEntries, "CMDAPPLYSAMPLECAL 1 0" }, Sent());
			Assert.Equal(25f, Stage.GetValue((uint)eVALUETYPE.u32SampleRefOneRW));
			Assert.Equal(145f, Stage.GetValue((uint)eVALUETYPE.u32SampleActFiveRW));
		}

		[Fact]
		public void SampleCalibrationPairsOutOfOrderOrTooFarApartAreRefused()
		{
			Connect();
			// The pair 75 and 96 is 21 apart, one more than the 125 and 145 accepted above.
			StageSampleCals(new[] { 25f, 50f, 75f, 100f, 125f }, new[] { 27f, 49f, 96f, 99f, 126f });
			Assert.False(Stage.SaveSampleCals());
			// The references 25 and 25 do not rise.
			StageSampleCals(new[] { 25f, 25f, 75f, 100f, 125f }, new[] { 24f, 40f, 76f, 99f, 126f });
			Assert.False(Stage.SaveSampleCals());
			Assert.Empty(Sent());
			// Staged values read back only after a save is accepted, so the first reference still
			// reads 0.
			Assert.Equal(0f, Stage.GetValue((uint)eVALUETYPE.u32SampleRefOneRW));
		}
	}
}
