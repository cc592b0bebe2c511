using System;
using System.Linq;
using System.Threading;

using Cyvovia.SharedEnums;
using Stubs;
using Xunit;

// CONTROLLER_ADDRESS is one setting for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DorveTec.Tests
{
	/// <summary>
	/// Joins a DorveTec.Comms to the controller stand-in through CONTROLLER_ADDRESS, as a calling
	/// program would. Set Controller's fields, then Connect.
	/// </summary>
	public abstract class ControllerTest : IDisposable
	{
		protected readonly TControllerStub Controller = new TControllerStub();
		protected DorveTec.Comms Stage;
		private int iSeen = 0;
		private uint u32Mark = 100000;

		protected void Connect()
		{
			Environment.SetEnvironmentVariable("CONTROLLER_ADDRESS", Controller.Start());
			Stage = new DorveTec.Comms();
			Sync();
		}

		public void Dispose()
		{
			Controller.Stop();
		}

		/// <summary>
		/// Waits until Stage holds what Controller's fields hold now: two whole answers to status
		/// requests, the second begun after the first was taken.
		/// </summary>
		protected void Sync()
		{
			for(int i = 0; i < 2; i++)
			{
				float fMark = Controller.Running.fTimeLeft + 1;
				Controller.Running.fTimeLeft = fMark;
				Assert.True(SpinWait.SpinUntil(() => Stage.GetValue((uint)eVALUETYPE.u32HoldTimeLeftR) == fMark, 5000));
			}
		}

		/// <summary>
		/// What the controller received since the last call, one string a message. The link keeps
		/// order, so an LNP speed that no test uses, sent last, marks the end.
		/// </summary>
		protected string[] Sent()
		{
			Stage.SetLnpSpeed(++u32Mark);
			string cMark = "CMDMULT CMDLNPSPEED=" + u32Mark;
			string[] cSent = null;
			Assert.True(SpinWait.SpinUntil(() => (cSent = Controller.GetReceived().Select(TControllerStub.Render).ToArray()).Contains(cMark), 5000));
			int iMark = Array.IndexOf(cSent, cMark);
			cSent = cSent.Skip(iSeen).Take(iMark - iSeen).ToArray();
			iSeen = iMark + 1;
			return cSent;
		}

		internal void SetStageGroup(eSTAGEGROUP eGroup)
		{
			Controller.u16StageGroup = (ushort)eGroup;
			Sync();
		}
	}
}
