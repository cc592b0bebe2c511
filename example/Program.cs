/*
 * Sets up a TControllerStub with an identity, a stage cable limited to -196..350 C at up to 30
 * C/min, and an X motor in slot 2, then publishes its address through CONTROLLER_ADDRESS and opens
 * a Comms against it. The Comms finds the controller only through that setting, so the setting
 * must be in place before the Comms is constructed. The program then prints what the controller
 * reported, runs one heating start and stop, and prints each command the controller recorded.
 */
#region Using Directives

using System;
using System.Threading;

using Cyvovia.Comms;
using Cyvovia.SharedEnums;
using Stubs;
#endregion // Using Directives

namespace Example
{
	/// <summary>
	/// Drives a heating run through DorveTec.Comms against the controller stand-in in stubs/.
	/// </summary>
	public static class Program
	{
		public static void Main()
		{
			TControllerStub Controller = new TControllerStub();
			Controller.ContInfo.cName = "T95 Example Controller";
			Controller.ContInfo.cSerial = "C-0001";
			Controller.ContInfo.cFVer = "2.1";
			Controller.ContInfo.Cable.cName = "Example 35mm Stage";
			Controller.ContInfo.Cable.cSerial = "S-0042";
			Controller.ContInfo.Cable.fMinLimit = -196f;
			Controller.ContInfo.Cable.fMaxLimit = 350f;
			Controller.ContInfo.Cable.fMaxRate = 30f;
			Controller.MotSlot[2].Cable.fMaxDistance = 50f;
			// Slot 2's data is sent only because this maps the X axis to it; without this line no
			// motor slot is sent at all.
			Controller.u16AxisSlot[(int)TMOTORAXES.X_MOTOR] = 2;
			Controller.Running.fHeater1 = 24.5f;
			Environment.SetEnvironmentVariable("CONTROLLER_ADDRESS", Controller.Start());

			DorveTec.Comms Stage = new DorveTec.Comms();
			// The identity comes as the link opens, the temperature with the first status.
			SpinWait.SpinUntil(() => Stage.GetValue((uint)eVALUETYPE.u32Heater1TempR) != 0, 5000);
			Console.WriteLine("Controller: {0} (serial {1}, firmware {2})", Stage.GetControllerName(),
							  Stage.GetControllerSerial(), Stage.GetControllerFirmwareVersion());
			Console.WriteLine("Stage:      {0} (serial {1}), limit {2} to {3} C, X travel {4} mm",
							  Stage.GetStageName(), Stage.GetStageSerial(),
							  Stage.GetMinValue((uint)eVALUETYPE.u32Heater1LimitRW),
							  Stage.GetMaxValue((uint)eVALUETYPE.u32Heater1LimitRW),
							  Stage.GetMaxValue((uint)eVALUETYPE.u32XMotorLimitRW));

			// While heating is stopped, rate and limit are stored, not sent, so the start below
			// carries both in one command set and the count awaited is 1, not 3.
			Stage.SetValue((uint)eVALUETYPE.u32Heater1RateRW, 10f);
			Stage.SetValue((uint)eVALUETYPE.u32Heater1LimitRW, 120f);
			Stage.StartHeating(true);
			SpinWait.SpinUntil(() => Controller.GetReceived().Length == 1, 5000);
			Console.WriteLine("Controller received {0}", TControllerStub.Render(Controller.GetReceived()[0]));
			Console.WriteLine("Heater 1: {0} C", Stage.GetValue((uint)eVALUETYPE.u32Heater1TempR));

			Stage.StartHeating(false);
			SpinWait.SpinUntil(() => Controller.GetReceived().Length == 2, 5000);
			Console.WriteLine("Controller received {0}", TControllerStub.Render(Controller.GetReceived()[1]));
			Controller.Stop();
		}
	}
}
